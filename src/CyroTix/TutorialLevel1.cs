/*
 * Runs the level-one tutorial as a small state machine driven by card and level events.
 * OnStartLevel hooks handlers onto every card's OnCollected and the level's OnNextCard and
 * OnUserpowerup, then resets to the first arrow. Each collected card moves the state forward, and
 * the wrong card ends the tutorial. Any draw or powerup ends it at once. SwitchState is the one
 * place that shows or hides the three arrows and the character hints, and it records the new
 * state.
 */
using UnityEngine;

namespace CyroTix
{
	public class TutorialLevel1 : BaseTutorial
	{
		public GameObject tutorialItems;
		public UISprite[] bobArrows;
		public GameObject firstArrow;
		public GameObject reverseArrow;
		public GameObject aceArrow;

		/// <summary>
		/// The "pre" states show no arrow. They only mark that the previous step was done and that
		/// the tutorial is waiting for the card that reveals the next arrow.
		/// </summary>
		private enum TutorialState
		{
			firstArrow = 0,
			preReverseArrow=1,
			reverseArrow = 2,
			preAceArrow  = 3,
			aceArrow = 4,
			tutComplete=5
		};

		private TutorialState cState;

		#region Internal

		/// <summary>
		/// Only firstArrow, reverseArrow and aceArrow match a branch. preReverseArrow, preAceArrow
		/// and tutComplete all fall through to the final else and hide every arrow, but cState
		/// still records which one was requested.
		/// </summary>
		void SwitchState(TutorialState nState)
		{
			if (nState == TutorialState.firstArrow)
			{
				firstArrow.SetActive(true);
				reverseArrow.SetActive(false);
				aceArrow.SetActive(false);
			}
			else if (nState == TutorialState.reverseArrow)
			{
				CharacterDialog.Show("Remember, you can move DOWN as well as up.");
				firstArrow.SetActive(false);
				reverseArrow.SetActive(true);
				aceArrow.SetActive(false);
			}
			else if (nState == TutorialState.aceArrow)
			{
				CharacterDialog.Show("Ace cards match with either a 2 OR a King.");
				firstArrow.SetActive(false);
				reverseArrow.SetActive(false);
				aceArrow.SetActive(true);
			}
			else //Tutorial complete
			{
				firstArrow.SetActive(false);
				reverseArrow.SetActive(false);
				aceArrow.SetActive(false);
			}
			cState = nState;
		}

		/// <summary>
		/// Walks the expected sequence: s5 in firstArrow, then s9 to reveal the reverse arrow, then
		/// h8, then any card whose CardNo is 14 to reveal the ace arrow. A wrong card in firstArrow
		/// or reverseArrow ends the tutorial. A wrong card in a pre state is ignored.
		/// </summary>
		void OnCardClicked(Card cCard)
		{
			if (cState == TutorialState.firstArrow)
			{
                if (cCard.keCardID == CardData.Cards.s5)
                {
				    SwitchState(TutorialState.preReverseArrow);
                }
                else
                {
                    SwitchState(TutorialState.tutComplete);
                }
			}
			else
			{
				if (cState == TutorialState.preReverseArrow)
				{
                    if (cCard.keCardID == CardData.Cards.s9)
                    {
						SwitchState(TutorialState.reverseArrow);
                    }
				}
				else
				{
					if (cState == TutorialState.reverseArrow)
					{
                        if (cCard.keCardID == CardData.Cards.h8)
                        {
							SwitchState(TutorialState.preAceArrow);
                        }
                        else
                        {
                            SwitchState(TutorialState.tutComplete);
                        }
					}
					else
					{
						if (cState == TutorialState.preAceArrow)
						{
                            // This step checks the card's number rather than a specific card ID,
                            // so any card with CardNo 14 advances the tutorial.
                            if (CardData.CardNo(cCard.keCardID) == 14)
                            {
								SwitchState(TutorialState.aceArrow);
                            }
						}
						else
						{ //Tutorial must be nearly over
							// Reached from aceArrow or tutComplete, so any click after the ace
							// arrow appears closes the tutorial.
							SwitchState(TutorialState.tutComplete);
						}
					}
				}
			}
		}

		/// <summary>
		/// The parameter is not read. Any OnNextCard or OnUserpowerup event ends the tutorial,
		/// whatever state it is in.
		/// </summary>
		void OnLevelAction(SolitaireLevelModel cData)
		{ //Level Action means it isn't worth explaining any more
			SwitchState(TutorialState.tutComplete);
		}
		#endregion Internal

		#region Implementation

		/// <summary>
		/// On levels other than 1 the tutorial items stay hidden, but the handlers are still hooked
		/// and the state is still reset to firstArrow. The state changes then affect only child
		/// objects of the hidden root.
		/// </summary>
		public override void OnStartLevel(SolitaireLevel cLevel, int levelNumber)
		{
			//Only do all this bothersome code if we are on level one
			if (levelNumber == 1)
			{
				tutorialItems.SetActive(true);
				CharacterDialog.Show("Click cards which are either 1 higher OR 1 lower than the top of your deck.");
			}
			else
			{
				tutorialItems.SetActive(false);
			}
			//Hook up events in each case
			foreach (Card cCard in cLevel.cData.m_CardSet.Cards)
			{
				cCard.OnCollected += OnCardClicked;
				cLevel.OnNextCard += OnLevelAction;
				cLevel.OnUserpowerup += OnLevelAction;
			}

			SwitchState(TutorialState.firstArrow);
		}

		public override void OnLevelEnd()
		{
			tutorialItems.SetActive(false);
		}

		/// <summary>
		/// Starts an endless yoyo tween on each bob arrow: 20 units up from its starting local
		/// position over 2.4 s, then back again. The root is hidden until OnStartLevel shows it.
		/// </summary>
		protected override void DoStart()
		{
			foreach (UISprite cSprite in bobArrows)
			{
				Vector3 fromPos = cSprite.transform.localPosition;
				Holoville.HOTween.HOTween.To(cSprite.transform, 2.4f, new Holoville.HOTween.TweenParms().Prop("localPosition", fromPos + new Vector3(0f, 20.0f, 0f))
					.Ease(Holoville.HOTween.EaseType.EaseOutSine)
					.Loops(-1, Holoville.HOTween.LoopType.Yoyo));
			}

			tutorialItems.SetActive(false);
		}

		protected override void DoUpdate()
		{
		}
		#endregion Implementation
	}
}
