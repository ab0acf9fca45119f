using UnityEngine;

public class JokerCounterLabel : MonoBehaviour
{
	UILabel text;

	private void Start()
	{
		text = GetComponent<UILabel>();
	}

	private void Update()
	{
		text.text = CyroTix.HudPowerups.GetJokerRemaining().ToString();
	}
}
