/*
 * Fills one row of the level-end score table from entry deckHandIdx of the current player's
 * DeckScores. The player is captured once in Awake, and Update rewrites every label each frame, so
 * the row follows later changes to that entry.
 */
using UnityEngine;

public class LevelEndScoreRow : MonoBehaviour
{
    public int deckHandIdx;
    PlayerData currentPlayer;

    // Use this for initialization
    void Awake()
    {
        // Captured once, so if the current user changes later, this row keeps reading the earlier
        // player's scores.
        currentPlayer = GameObject.Find("Databases").GetComponent<Databases>().playerManager.CurrentUser;
    }

    // Update is called once per frame
    void Update()
    {
        if (currentPlayer.DeckScores[deckHandIdx].set)
        {
            GoldLabel.text = currentPlayer.DeckScores[deckHandIdx].gold.ToString();
            ScoreLabel.text = currentPlayer.DeckScores[deckHandIdx].score.ToString();
            LongestRunLabel.text = currentPlayer.DeckScores[deckHandIdx].longestRun.ToString();
            int cardsRemain = currentPlayer.DeckScores[deckHandIdx].cardsRemaining;
            // A positive count shows the number and hides the star; zero or less hides the number
            // and shows the star in its place.
            if(cardsRemain > 0)
            {
                CardsRemainLabel.text = cardsRemain.ToString();
                star.alpha = 0;
                CardsRemainLabel.alpha = 1f;
            }
            else
            {
                CardsRemainLabel.text = cardsRemain.ToString();
                star.alpha = 1f;
                CardsRemainLabel.alpha = 0;
            }
        }
        else
        {
            // An entry not yet set shows dashes on every label and no star.
            GoldLabel.text = "-";
            ScoreLabel.text = "-";
            LongestRunLabel.text = "-";
            CardsRemainLabel.text = "-";
            star.alpha = 0;
            CardsRemainLabel.alpha = 1f;
        }
        
    }

    public UILabel GoldLabel;
    public UILabel LongestRunLabel;
    public UILabel ScoreLabel;
    public UILabel CardsRemainLabel;
    public UISprite star;
}
