using CyroTix;
using UnityEngine;

public class RemoveTopCardsRemainingLabel : MonoBehaviour
{
	private void Start()
	{
		this.text = base.GetComponent<UILabel>();
	}

	private void Update()
	{
		this.text.text = HudPowerups.GetClearTopCardsRemaining().ToString();
	}

	private UILabel text;
}
