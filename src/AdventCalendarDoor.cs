/*
 * Drives one door of an advent calendar in which each door is a day of eight consecutive levels,
 * so current level L belongs to door (L - 1) / 8. Start reads the player's data, shows the door
 * open or shut from the stored advent level and routes clicks to DoorSelected. The parent panel
 * reaches CheckStars and DoOpenSequence by broadcast message. Opening fades in the open sprite
 * while holding the panel's lockCounter raised. Clicking offers, through the panel's dialog, a
 * jump to this day's first level, and the current day's door pulses while it stays current.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class AdventCalendarDoor : MonoBehaviour {

	public GameObject leftStar;
	public GameObject rightStar;
	public UISprite numberImg;
	public int doorNumber;

	public UISprite ClosedDoor;
	public UISprite OpenDoor;
	public UISprite DoorImage;
	
	public ParticleSystem particles;

	private string starImg = "medalStar";
	private string circleImg = "medalRound";

	bool currentlyOpen = false;

	PlayerData my_playerData;

	/// <summary>
	/// A fully completed day shows the star sprite with both stars. Otherwise the round sprite
	/// shows, and each star follows its own set: left for set 1, right for set 2.
	/// </summary>
	public void CheckStars() {
		if(my_playerData.IsFullyCompletedDay(doorNumber)) {
			numberImg.spriteName = starImg;
			leftStar.SetActive(true);
			rightStar.SetActive(true);

		}
		else {
			numberImg.spriteName = circleImg;

			if(my_playerData.IsFullyCompletedSet(doorNumber, 1)) {
				leftStar.SetActive(true);
			}
			else {
				leftStar.SetActive(false);
			}

			if(my_playerData.IsFullyCompletedSet(doorNumber, 2)) {
				rightStar.SetActive(true);
			}
			else {
				rightStar.SetActive(false);
			}
		}
	}

	IEnumerator DoPulsate() {

		// Loops only while this door is the current day. For example, level 17 gives (17 - 1) / 8
		// = 2, so door 2 pulses until the level leaves 17 to 24. Each wait is slightly longer than
		// its 0.5 s tween, so each tween finishes before the next starts.
		while((my_playerData.GetCurrentLevel() - 1) / 8 == doorNumber) {
			TweenScale.Begin(numberImg.gameObject, 0.5f, new Vector3(1.1f, 1.1f, 1.1f));
			yield return new WaitForSeconds(0.52f);
			TweenScale.Begin(numberImg.gameObject, 0.5f, Vector3.one);
			yield return new WaitForSeconds(0.52f);
		}

		yield return null;
	}

	void DoorSelected(GameObject go) {
		string message = string.Empty;
		
		// An open door other than the current day offers a replay. The current day offers a
		// restart only past its first level, since (level - 1) % 8 is 0 on levels such as 17. A
		// shut door that isn't current leaves the message empty, so the click does nothing.
		if(currentlyOpen && (my_playerData.GetCurrentLevel() - 1) / 8 != doorNumber) {
			message = "Would you like to play day " + (doorNumber + 1) +"? You will lose all progress on your current day. \n\nNote: You wil NOT earn gold when replaying days.";
		}
		else if((my_playerData.GetCurrentLevel() - 1) / 8 == doorNumber && (my_playerData.GetCurrentLevel() - 1) % 8 != 0) {
			message = "Would you like to restart day " + (doorNumber + 1) +"? You will lose all progress on your current day. \n\nNote: You will NOT earn gold when replaying days.";	
		}
		
		if(message != string.Empty) {
			AdventCalendarPanel mPanel = NGUITools.FindInParents<AdventCalendarPanel>(gameObject);
			mPanel.mDialog.Show(message, null, null, 
			                    delegate { 
				// Jumps to the day's first level and saves; door 2 gives 2 * 8 + 1 = 17.
				my_playerData.SetCurrentLevel((doorNumber * 8) + 1);
				Databases.instance.playerManager.Save(false);
				SoundManager.PlaySFX("undo");
				mPanel.gController.UpdateSnowParticles();
				StartCoroutine(DoPulsate());
				mPanel.DoHide();
			});
		}
	}


	void DoParticles() {
		if(particles == null) { return; }

		particles.Play();
	}

	void DoOpenSequence(AdventCalendarPanel parent) {
		int adventLevel = (my_playerData.GetCurrentLevel() - 1) / 8;
		
		// Only shut doors up to the current day open. The panel counter stays raised until the
		// fade completes, so the panel refuses to show or hide mid-animation.
		if(doorNumber <= adventLevel && !currentlyOpen) {
			my_playerData.SetAdventLevel(doorNumber);
			Databases.instance.playerManager.Save(false);
			
			parent.lockCounter ++;
			Debug.LogError(my_playerData.GetAdventLevel());
				
			HOTween.To (OpenDoor, 2.0f, new TweenParms ().Prop ("color", Color.white).Ease (EaseType.EaseInSine)
			           .UpdateType (UpdateType.TimeScaleIndependentUpdate)
			           .OnComplete (delegate(TweenEvent ip_callbackData) { parent.lockCounter --; currentlyOpen = true; } ));
			
			
			DoParticles();
			SoundManager.PlaySFX(SoundManager.LoadFromGroup("AdventCalendar"));
			
		}
		
		CheckDoorPulsate ();
	}
	/// <summary>
	/// my_playerData stays null until Start assigns it, hence the guard.
	/// </summary>
	void CheckDoorPulsate() {
		if(my_playerData != null && (my_playerData.GetCurrentLevel() - 1) / 8  == doorNumber) {
			StartCoroutine(DoPulsate());
		}
	}

	void Start() {

		my_playerData = GameObject.Find("Databases").GetComponent<Databases>().playerManager.CurrentUser;
		// Doors up to the stored advent level start fully visible as open. The rest start with the
		// open sprite transparent so DoOpenSequence can fade it in.
		currentlyOpen = (doorNumber <= my_playerData.GetAdventLevel());
		OpenDoor.alpha = currentlyOpen ? 1.0f : 0.0f;

	
		UIButtonScale scale = DoorImage.gameObject.AddComponent<UIButtonScale>();
		scale.duration = 0.1f;
		scale.tweenTarget = DoorImage.transform;

		UIEventListener.Get(DoorImage.gameObject).onClick += DoorSelected;
		CheckDoorPulsate ();
	}

	void Update() {
	}

	
}
