/*
 * Plays a one-shot flip of a card between the deck and the top-card spot, then destroys itself.
 * Each direction chains HOTween tweens on the spinner. The first tween turns it in 0.2 s to 90
 * degrees about Y, where the card is edge-on and the sprite is swapped between back and face with
 * its x scale mirrored. A second 0.2 s eased tween turns it to the end angle, after which
 * onReachedTarget gets the card ID. Listeners attached right after the Do call are still in time,
 * because the event only fires when the tweens finish.
 */
using UnityEngine;

namespace CyroTix{
	public class DeckCardTurnover : MonoBehaviour
	{
	
		public delegate void ReachedTarget(CardData.Cards cardID);
		public event ReachedTarget onReachedTarget;
		
		public tk2dSprite mySprite;
		public Transform spinner;
	
		bool isFacing = false;
		CardData.Cards keCardID = CardData.Cards.c4;
			
		/// <summary>
		/// Shows the face for keCardID when isFacing is set, otherwise the current card-back
		/// sprite. The callers set isFacing and the scale before calling this.
		/// </summary>
		void updateSprite() {
			
			if(isFacing) {
				mySprite.SetSprite( CardData.SpritenameForCardID(keCardID) );
			}
			else {
				mySprite.SetSprite( CardData.CurrentBackSprite() );
			}
		}
		
		/// <summary>
		/// Starts face down with no rotation, turns to 180 degrees about Y, and reveals the face
		/// halfway through.
		/// </summary>
		public void DoDeckToTop(CardData.Cards cardID) {
			
			keCardID = cardID;
			isFacing = false;
			
			mySprite.scale = new Vector3(1,1,1);
			updateSprite();
			spinner.transform.localRotation = Quaternion.identity;
			
			Quaternion cardSpin = Quaternion.AngleAxis(90,new Vector3(0,1,0));
			Quaternion cardSpinP2 = Quaternion.AngleAxis(180,new Vector3(0,1,0));
			
			Holoville.HOTween.HOTween.To(spinner.transform,
				0.2f,
				new Holoville.HOTween.TweenParms()
				.Prop("localRotation",cardSpin)
				.OnComplete(delegate(Holoville.HOTween.TweenEvent p_callbackData){
					
					// At 90 degrees the sprite has no visible width, so the swap and the x mirror
					// cannot be seen. The mirror cancels the left-right flip that the last 90
					// degrees of turn adds.
					isFacing = true;
					mySprite.scale = new Vector3(-1,1,1);
					updateSprite();
					
					Holoville.HOTween.HOTween.To(spinner.transform,
						0.2f,
						new Holoville.HOTween.TweenParms()
						.Prop("localRotation",cardSpinP2)
						.Ease(Holoville.HOTween.EaseType.EaseOutQuad)
						.OnComplete(delegate(Holoville.HOTween.TweenEvent ip_callbackData){
						
						// The listener runs before the fade, so the top card can show the face
						// while this copy fades out.
						if(onReachedTarget != null) {
							onReachedTarget(keCardID);
						}
						
						// A 0.05 s alpha fade to zero runs before the object is destroyed.
						Holoville.HOTween.HOTween.To(mySprite,
							0.05f,
							new Holoville.HOTween.TweenParms()
							.Prop("color",new Color(1,1,1,0.0f))
							.Ease(Holoville.HOTween.EaseType.EaseOutQuad)
							.OnComplete(delegate(Holoville.HOTween.TweenEvent cf_callbackData){
								
								Destroy(this.gameObject);
								
						}));
						
					}));
				}));
		}
		
		/// <summary>
		/// Does the reverse flip: it starts face up and mirrored at 180 degrees, turns back to 0,
		/// and switches to the back at the edge-on point.
		/// </summary>
		public void DoTopToDeck(CardData.Cards cardID) {
			
			keCardID = cardID;
			isFacing = true;
			
			mySprite.scale = new Vector3(-1,1,1);
			updateSprite();
			spinner.transform.localRotation = Quaternion.AngleAxis(180,new Vector3(0,1,0));
			
			Quaternion cardSpin = Quaternion.AngleAxis(90,new Vector3(0,1,0));
			Quaternion cardSpinP2 = Quaternion.AngleAxis(0,new Vector3(0,1,0));
			
			Holoville.HOTween.HOTween.To(spinner.transform,
				0.2f,
				new Holoville.HOTween.TweenParms()
				.Prop("localRotation",cardSpin)
				.OnComplete(delegate(Holoville.HOTween.TweenEvent p_callbackData){
					
					isFacing = false;
					mySprite.scale = new Vector3(1,1,1);
					updateSprite();
					
					Holoville.HOTween.HOTween.To(spinner.transform,
						0.2f,
						new Holoville.HOTween.TweenParms()
						.Prop("localRotation",cardSpinP2)
						.Ease(Holoville.HOTween.EaseType.EaseOutQuad)
						.OnComplete(delegate(Holoville.HOTween.TweenEvent ip_callbackData){
						
						if(onReachedTarget != null) {
							onReachedTarget(keCardID);
						}
						
						// This direction has no fade; the object is removed as soon as the
						// listener has run.
						Destroy(this.gameObject);
						
					}));
				}));
		}
	}
}
