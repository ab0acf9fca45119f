using CyroTix;
using UnityEngine;

public class UndoCounterLabel : MonoBehaviour
{
	private void Start()
	{
		this.text = base.GetComponent<UILabel>();
	}

	private void Update()
	{
		this.text.text = HudPowerups.GetUndoRemaining().ToString();
	}

	private UILabel text;
}
