/*
 * Shows the controller's deck count with a count-up effect. The label climbs toward the real value
 * one step at a time and snaps down at once when the value drops.
 */
using UnityEngine;

public class DeckCountLabel : MonoBehaviour
{
	public CyroTix.SolitaireLevelController controller;

	private UILabel myLabel;
	private int myCurrentVal;
	private float nextUpdate;

	private void Start()
	{
		myLabel = GetComponent<UILabel>();
	}

	private void Update()
	{
		nextUpdate -= Time.deltaTime;
		// The timer is reset to 0.03 s after each step, so rising from 0 to 30 takes about 0.9 s.
		if (nextUpdate <= 0)
		{
			if (myCurrentVal < controller.DeckCount)
				myCurrentVal += 1;
			else
				if (myCurrentVal > controller.DeckCount)
					myCurrentVal = controller.DeckCount;

			myLabel.text = myCurrentVal.ToString();
			nextUpdate = 0.03f;
		}
	}
}
