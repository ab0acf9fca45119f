/*
 * Drives the deck visuals. A row of card-back sprites shows by opacity how many cards remain. A
 * spy sprite shows the next card, and a highlight marks the end of the deck. ShowTopCard and
 * ShowEndCard must be called every frame while the player holds them. Each call drains a timer at
 * twice the frame time while Update refills it at the frame time, so the timer drops by one second
 * per second. Update fades the spy or end sprite in once its timer reaches zero, and out again
 * once the timer rises.
 */
using UnityEngine;

namespace CyroTix{
	public class DeckManager : MonoBehaviour {
	
		public tk2dSprite[] cardSprites;
		public tk2dSprite spySprite;
		public tk2dSprite endCardHighlight;

		bool endVisible = false;
		float endGameTimer = 1.0f;

		bool visible = false;
		float showTimer = 1.0f;
		
		public void UpdateSpriteBacks() {
			foreach(tk2dSprite mySprite in cardSprites ) {
				mySprite.SetSprite( CardData.CurrentBackSprite() );
			}
		}
		
		/// <summary>
		/// The first count sprites become opaque and the rest transparent. With 10 sprites and
		/// count 3, sprites 0–2 show. A count of zero or less hides them all.
		/// </summary>
		public void SetCardCount(int count, bool doFade) {
			for(int i = 0; i < cardSprites.Length;i++) {
				float alpha = i < count ? 1.0f : 0.0f;
				if(doFade == true ) {
					
					Holoville.HOTween.HOTween.To(cardSprites[i],
						0.5f,
						new Holoville.HOTween.TweenParms()
						.Prop("color",new Color(1,1,1,alpha))
						.Ease(Holoville.HOTween.EaseType.EaseOutQuad));
				}
				else {
					cardSprites[i].color = new Color(1,1,1,alpha);
				}
			}
		}

		public void ShowTopCard(CardData.Cards cCard) {
			spySprite.SetSprite( CardData.SpritenameForCardID(cCard) );
			// Starting from 1.0, the timer hits zero after about one second of calls made every
			// frame. Stopping the calls lets Update refill it, which hides the spy sprite again.
			showTimer = Mathf.Clamp(showTimer-(Time.deltaTime*2.0f),0.0f,1.0f);
		}

		public void ShowEndCard() {
			// The 0.2 cap means the highlight shows after about 0.2 s of holding, and hides about
			// as quickly after release.
			endGameTimer = Mathf.Clamp(endGameTimer-(Time.deltaTime*2.0f),0.0f,0.2f);
		}

		/// <summary>
		/// Sets the alpha directly rather than by tween, and restores the full one-second delay, so
		/// a new card must be peeked at afresh.
		/// </summary>
		public void ResetSpyCard() {
			showTimer = 1.0f;
			spySprite.color = new Color(1,1,1,0.0f);
		}


		/// <summary>
		/// Returns early so a fade tween starts only when the visibility changes, not every frame.
		/// </summary>
		void setVisibility(bool _visible) {
			if(visible == _visible) {
				return;
			}
			visible = _visible;

			float endAlpha = visible ? 0.7f : 0.0f;
			Holoville.HOTween.HOTween.To(spySprite,
				0.5f,
				new Holoville.HOTween.TweenParms()
				.Prop("color",new Color(1,1,1,endAlpha))
				.Ease(Holoville.HOTween.EaseType.EaseOutQuad));
		}

		void setEndCardVisibility(bool _visible) {
			if(endVisible == _visible) {
				return;
			}
			endVisible = _visible;
			
			float endAlpha = endVisible ? 1.0f : 0.0f;
			Holoville.HOTween.HOTween.To(endCardHighlight,
			                             0.2f,
			                             new Holoville.HOTween.TweenParms()
			                             .Prop("color",new Color(1,1,1,endAlpha))
			                             .Ease(Holoville.HOTween.EaseType.EaseOutQuad));
		}

		void Start () {
			UpdateSpriteBacks();
		}
		
		// Update is called once per frame
		void Update () {
			setVisibility( showTimer <= 0.0f );
			setEndCardVisibility( endGameTimer <= 0.0f );

			// Both timers drift back toward their caps each frame. The clamps keep them between 0
			// and 1, and between 0 and 0.2.
			showTimer = Mathf.Clamp(showTimer+Time.deltaTime,0.0f,1.0f);
			endGameTimer = Mathf.Clamp(endGameTimer+Time.deltaTime,0.0f,0.2f);
		}
	}
}
