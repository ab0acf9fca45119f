/*
 * Sets the UILabel text, then over the given seconds fades it out and shrinks it to 0.2 scale,
 * destroying the object when the shrink ends.
 */
using UnityEngine;
using Holoville.HOTween;


public class LabelToast : MonoBehaviour
{
   public void StartToast(string labelText, float timing)
   {
      UILabel myLab = GetComponent<UILabel>();
      myLab.text = labelText;
      HOTween.To(myLab, timing, new TweenParms().Prop("alpha", 0f));
      HOTween.To(transform, timing, new TweenParms()
         .Prop("localScale", Vector3.one * 0.2f)
         .Ease(EaseType.EaseInSine)
         .OnComplete(()=>
            {
               Destroy(gameObject);
            })
         );
   }
}
