using CyroTix;
using UnityEngine;

public class UndoCounterLabel : MonoBehaviour
{
	private void Start()
	{
		this.label = base.GetComponent<UILabel>();
	}

	private void Update()
	{
		this.label.text = HudPowerups.GetUndoRemaining().ToString();
	}

	private UILabel label;
}
