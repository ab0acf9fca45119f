/*
 * Offers static access to building-based unlock levels and to the player's HUD power-up charges
 * and collectable cards. A feature's level is the highest number from 4 down to 1 for which the
 * building name plus that number is bought, or 0 if none is. Charges and collectable cards are
 * kept in static fields. ResetHudPowerups rebuilds them from the unlock levels and saves them to
 * the current user, and ReloadHUDPowerups reads them back. The Consume methods change only the
 * static copies, and StoreHUDPowerups writes them to the user. The static methods depend on an
 * instance's Awake having set self.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CyroTix
{
    public class HudPowerups : MonoBehaviour
    {
        /// <summary>
        /// When true, every Awake resets the power-ups and regenerates the collectable cards.
        /// </summary>
        private static bool debug = false;
        private PlayerManager playerMgr;
        private NewBuildings buildings;
        private static HudPowerups self;
        private bool initialized;
        /// <summary>
        /// Indexed by the HUDBonusLevels values cast to int. chargeLevel holds the uses left.
        /// </summary>
        static PlayerData.HUDBonusInfo[] m_CurrentPowers;
        static IList<CardData.Cards> m_CollectableCards;

        static string increasedGoldBuildingName = "sweetShop";
        static string reducedRunBuildingName = "reindeerBarn";
        static string jokerBuildingName = "elfHouses";
        static string clearTopCardBuildingName = "bakery";
        static string turnToFaceBuildingName = "santaHouse";
        static string undoCardBuildingName = "mainTree";
        static string collectableCardsBuildingName = "workshop";
        static string cardBackgroundBuilding = "snowFamily";


        /// <summary>
        /// Returns true at once only when initialized is set. Otherwise it finds the scene object
        /// named "Databases" and copies its player manager and building database into self. It logs
        /// an error and returns false when self or that component is missing.
        /// </summary>
        static bool Init()
        {
            if ((self) && (self.initialized))
                return true;

            Databases _db = GameObject.Find("Databases").GetComponent<Databases>();
            if ((self != null) && (_db != null))
            {
                self.playerMgr = _db.playerManager;
                self.buildings = _db.buildingsDatabase;
            }
            else
            {
                Debug.LogError("ERROR: HUB Powerup Controller - Database does not exist.");
                return false;
            }

            return (_db != null);
        }

        private void Awake()
        {
            self = this;

            if (debug)
                ResetHudPowerups();
        }

        /// <summary>
        /// Builds the building ID by appending the level, e.g. "bakery" and 2 give "bakery2".
        /// </summary>
        static bool IsPurchasedForLevel(string building,int level)
        {
            if (!Init())
                return false;

            return self.buildings.IsPurchased(self.buildings.GetBuilding(building + level));
        }


        /// <summary>
        /// Counts down so the highest bought level wins. For example, with levels 1 and 3 bought it
        /// returns 3; with none bought it returns 0.
        /// </summary>
        static int GetBuildingUnlock(string buildingId)
        {
            if (Init())
            {
                for (int i = 4; i > 0; i--)
                {
                    if (IsPurchasedForLevel(buildingId, i))
                    {
                        return i;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// The peek feature is a single check of the fourth "paths" building, not a level.
        /// </summary>
        public static bool GetPeekCard()
        {
            return IsPurchasedForLevel("paths", 4);
        }

        public static int IncreasedGoldUnlockLevel()
        {
            return GetBuildingUnlock(increasedGoldBuildingName);
        }

        public static int ReducedRunUnlockLevel()
        {
            return GetBuildingUnlock(reducedRunBuildingName);
        }

        public static int CardBackgroundUnlockLevel()
        {
            return GetBuildingUnlock(cardBackgroundBuilding);
        }

        public static int JokerUnlockLevel()
        {
            return GetBuildingUnlock(jokerBuildingName);
        }

        public static int ClearTopCardsUnlockLevel()
        {
            return GetBuildingUnlock(clearTopCardBuildingName);
        }

        static int UndoCardUnlockLevel()
        {
            return GetBuildingUnlock(undoCardBuildingName);
        }

        static int CollectableCardsUnlockLevel()
        {
            return GetBuildingUnlock(collectableCardsBuildingName);
        }

        public static int TurnToFaceUnlockLevel()
        {
            return GetBuildingUnlock(turnToFaceBuildingName);
        }

        /// <summary>
        /// Does not call Init, so self and m_CurrentPowers must already be set by an earlier Reset
        /// or Reload. The user gets a new array and a new list rather than the static ones.
        /// </summary>
        public static void StoreHUDPowerups()
        {
            //  Copy current to player data
            PlayerData.HUDBonusInfo[] _bonusInfo = new PlayerData.HUDBonusInfo[m_CurrentPowers.Length];
            Array.Copy(m_CurrentPowers, _bonusInfo, m_CurrentPowers.Length);
            self.playerMgr.CurrentUser.SetHUDPowers(_bonusInfo);
            self.playerMgr.CurrentUser.cards = new List<CardData.Cards>(m_CollectableCards);
        }

        public static void ReloadHUDPowerups()
        {
            if (Init())
            {
                PlayerData.HUDBonusInfo[] _bonusInfo = self.playerMgr.CurrentUser.GetHUDPowers();
                m_CurrentPowers = new PlayerData.HUDBonusInfo[_bonusInfo.Length];
                Array.Copy(_bonusInfo, m_CurrentPowers, _bonusInfo.Length);
                m_CollectableCards = new List<CardData.Cards>(self.playerMgr.CurrentUser.cards);
            }
        }

        public static void ResetHudPowerups()
        {
            if (Init())
            {
                PlayerData.HUDBonusInfo[] _bonusInfo = self.playerMgr.CurrentUser.GetHUDPowers();
                // Both the level and the charges are set to the unlock level, so a power bought to
                // level 3 starts with 3 uses.
                _bonusInfo[(int)PlayerData.HUDBonusLevels.keJoker].bonusLevel = JokerUnlockLevel();
                _bonusInfo[(int)PlayerData.HUDBonusLevels.keTopClear].bonusLevel = ClearTopCardsUnlockLevel();
                _bonusInfo[(int)PlayerData.HUDBonusLevels.keUndo].bonusLevel = UndoCardUnlockLevel();
                _bonusInfo[(int)PlayerData.HUDBonusLevels.keTurnToFace].bonusLevel = TurnToFaceUnlockLevel();

                _bonusInfo[(int)PlayerData.HUDBonusLevels.keJoker].chargeLevel = JokerUnlockLevel();
                _bonusInfo[(int)PlayerData.HUDBonusLevels.keTopClear].chargeLevel = ClearTopCardsUnlockLevel();
                _bonusInfo[(int)PlayerData.HUDBonusLevels.keUndo].chargeLevel = UndoCardUnlockLevel();
                _bonusInfo[(int)PlayerData.HUDBonusLevels.keTurnToFace].chargeLevel = TurnToFaceUnlockLevel();

                self.playerMgr.CurrentUser.SetHUDPowers(_bonusInfo);
                // The static copy is a separate array from the one handed to the user, so later
                // consumption does not touch the saved array until StoreHUDPowerups runs.
                m_CurrentPowers = new PlayerData.HUDBonusInfo[_bonusInfo.Length];
                Array.Copy(_bonusInfo, m_CurrentPowers, _bonusInfo.Length);

                // This bit of codes reinits the collectible cards.
                //  These are stored in user save files.

                

                // Generate a random list of cards
                Array _allCardIDs = System.Enum.GetValues(typeof(CardData.Cards));
                IList<CardData.Cards> _randomCollectables = new List<CardData.Cards>();
                IList<int> _usedCardNos = new List<int>();

                // Generate keys cards, no repeated cards allowed
                for (int i = 0; i < (CollectableCardsUnlockLevel()*2); i++)
                {
                    CardData.Cards _cardID = CardData.Cards.no_card;
                    int _cardNo = 0;

                    do
                    {
                        // Random.Range with ints excludes 52, so enum positions 1 to 51 are drawn.
                        // Draws repeat until the CardNo of the card has not been used, so no two
                        // collectables share a number.
                        _cardID = (CardData.Cards)_allCardIDs.GetValue((UnityEngine.Random.Range(1, 52)));
                        _cardNo = CardData.CardNo(_cardID);
                    }
                    while (_usedCardNos.IndexOf(_cardNo) != -1);

                    _usedCardNos.Add(_cardNo);
                    _randomCollectables.Add(_cardID);
                }

                // Sorted by CardNo, saved on the user, then copied into the static list.
                self.playerMgr.CurrentUser.cards = _randomCollectables.OrderBy(c => CardData.CardNo(c)).ToList();
                m_CollectableCards = new List<CardData.Cards>(self.playerMgr.CurrentUser.cards);
            }
        }

        /// <summary>
        /// Each Remaining getter reads chargeLevel from the static array, or returns 0 if Init
        /// fails.
        /// </summary>
        public static int GetJokerRemaining()
        {
            if (Init())
                return m_CurrentPowers[(int)PlayerData.HUDBonusLevels.keJoker].chargeLevel;

            return 0;
        }

        public static int GetClearTopCardsRemaining()
        {
            if (Init())
                return m_CurrentPowers[(int)PlayerData.HUDBonusLevels.keTopClear].chargeLevel;

            return 0;
        }

        public static int GetUndoRemaining()
        {
            if (Init())
                return m_CurrentPowers[(int)PlayerData.HUDBonusLevels.keUndo].chargeLevel;

            return 0;
        }

        public static int GetTurnToFaceRemaining()
        {
            if (Init())
                return m_CurrentPowers[(int)PlayerData.HUDBonusLevels.keTurnToFace].chargeLevel;

            return 0;
        }

        /// <summary>
        /// Returns the static list itself, so changes made by callers change the collectables.
        /// </summary>
        public static IList<CardData.Cards> GetCollectedCards()
        {
            if (Init())
                return (m_CollectableCards);

            return new List<CardData.Cards>();
        }

        /// <summary>
        /// Decrements with no lower bound. The SolitaireLevel callers check for more than zero
        /// remaining first.
        /// </summary>
        void consume(PlayerData.HUDBonusLevels hudPowerID)
        {
            //  Only modifies active.
            m_CurrentPowers[(int)hudPowerID].chargeLevel -= 1;
        }

        public static void ConsumePowerupJoker()
        {
            if (Init())
                self.consume(PlayerData.HUDBonusLevels.keJoker);
        }

        public static void ConsumePowerupClearTop()
        {
            if (Init())
                self.consume(PlayerData.HUDBonusLevels.keTopClear);
        }

        public static void ConsumePowerupUndo()
        {
            if (Init())
                self.consume(PlayerData.HUDBonusLevels.keUndo);
        }

        public static void ConsumePowerupTurnToFace()
        {
            if (Init())
                self.consume(PlayerData.HUDBonusLevels.keTurnToFace);
        }

        /// <summary>
        /// The card must be in the list: RemoveAt is given the result of IndexOf, and only the
        /// first match is removed.
        /// </summary>
        public static void ConsumeCollectableCard(CardData.Cards cardId)
        {
            if (Init())
                m_CollectableCards.RemoveAt(m_CollectableCards.IndexOf(cardId));
        }

        /// <summary>
        /// Stores a new list, so later changes to the argument do not affect the collectables.
        /// </summary>
        public static void SetCollectableCards(List<CardData.Cards> newCollectables)
        {
            if (Init())
                m_CollectableCards = new List<CardData.Cards>(newCollectables);
        }
    }

}
