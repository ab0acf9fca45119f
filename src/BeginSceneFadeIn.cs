/*
 * Fades this object's UITexture alpha up to 1 over one second with HOTween, then on completion
 * shows the real card, hides the fake one and turns on the pyzaz object.
 */
using UnityEngine;
using Holoville.HOTween;

public class BeginSceneFadeIn : MonoBehaviour
{
    [SerializeField] private GameObject fakeCard;
    [SerializeField] private GameObject realCard;
    [SerializeField] private GameObject pyzaz;

    void Start ()
    {
        HOTween.To(GetComponent<UITexture>(), 1.0f, new TweenParms().Prop("alpha", 1.0f).Ease(EaseType.EaseInOutSine).OnComplete(Final));
        
        
	}

    void Final()
    {
        realCard.SetActive(true);
        fakeCard.SetActive(false);
        pyzaz.SetActive(true);
    }
}
