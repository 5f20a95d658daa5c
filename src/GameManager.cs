/*
 * Drives a solitaire-style game's HUD and its automatic moves to the foundations. Score, elapsed
 * seconds and move count live in three properties and are pushed to their text meshes on each
 * change, and every score change also counts a move. Moves to a foundation go through
 * AutoAddCardToSuit or AutoComplete. Both read the piles held by GameScript.Instance and apply the
 * same rule: an ace starts an empty foundation, and any other card goes on its suit's foundation
 * when the top card is one rank lower. IsAutoAddSuit tests that rule without moving anything.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Rooster;

public class GameManager : Singleton<GameManager>
{

    //prefabs
    public GameObject content;
    public GameObject deckPref;
    public GameObject cardPref;
    public GameObject deckPutPref;

    public List<Transform> wastePointList;

    public tk2dTextMesh txtScore;
    public tk2dTextMesh txtTimer;
    public tk2dTextMesh txtMove;

    public int totalScore { get; set; }
    public int totalTimer { get; set; }
    public int totalMove { get; set; }

    /// <summary>
    /// The timer starts two seconds after Awake, and it is started by name, so StopCoroutine with
    /// the same string can stop it.
    /// </summary>
    void Awake(){
        Rooster.AdmobManager.Instance.HideBanner();
        Rooster.AdmobManager.Instance.RequestInterstitial();

		DOTween.Sequence().AppendInterval(2).AppendCallback(()=>{
			StartCoroutine("StartTimer");
        });
    }

    /// <summary>
    /// Loops until the coroutine is stopped, adding one second per tick; e.g. after 75 ticks
    /// totalTimer is 75, formatted by StringUtils.
    /// </summary>
    private IEnumerator StartTimer(){
        while (true)
        {
            yield return new WaitForSeconds(1f);
            totalTimer+=1;

            txtTimer.text = StringUtils.ConvertSecondToTimer(totalTimer);
        }
    }

    /// <summary>
    /// Negative amounts are accepted, but the total is floored at 0: from 10, a call with -30
    /// leaves 0. Each call also counts one move.
    /// </summary>
    public void UpdateScore(int score){
        totalScore+=score;
        if(totalScore <= 0){
            totalScore =0;
        }
        txtScore.text = totalScore.ToString();

        UpdateMove();
    }

    public void UpdateMove(){
        totalMove+=1;
        txtMove.text = totalMove.ToString();
    }

    /// <summary>
    /// True only when the stock and waste are both empty and no tableau pile holds a face-down
    /// card, so every remaining card is visible.
    /// </summary>
    public bool CheckIfAutoComplete()
    {
        pileDeck deckPile = GameScript.Instance.deckPile;
        if (deckPile.count() > 0)
        {
            return false;
        }

        pileTable[] tablePile = GameScript.Instance.tablePile;
        for (int j = 0; j < tablePile.Length; j++)
        {
            if (tablePile[j].ExistCardInvisible())
            {
                return false;
            }
        }

        pileWaste wastePile = GameScript.Instance.wastePile;
        if (wastePile.count() > 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Shows the complete button and the toolbar when the board qualifies, and does nothing
    /// otherwise.
    /// </summary>
    public void CheckShowAutoComplete(){
        if(CheckIfAutoComplete()){
            ToolBarManager.Instance.ShowButtonComplete();
            ToolBarManager.Instance.ShowToolBar();
        }
    }

    //auto complete all card
    public void AutoComplete()
    {
        // Repeats the CheckIfAutoComplete gate, so a call on a board that doesn't qualify returns
        // without moving anything.
        pileDeck deckPile = GameScript.Instance.deckPile;
        if (deckPile.count() > 0)
        {
            return;
        }

        pileTable[] tablePile = GameScript.Instance.tablePile;
        for (int j = 0; j < tablePile.Length; j++)
        {
            if (tablePile[j].ExistCardInvisible())
            {
                return;
            }
        }

        pileWaste wastePile = GameScript.Instance.wastePile;
        if (wastePile.count() > 0)
        {
            return;
        }

        for (int j = 0; j < tablePile.Length; j++)
        {
            pileTable item = tablePile[j];
            if (item.count() == 0)
            {
                continue;
            }
           
            //List card delete at End
            List<Card> listCardEnd = new List<Card>();
            // Cards are tested in list order, so one pass can chain moves: if an ace comes earlier
            // in the list than the two of its suit, both move in the same pass.
            List<Card> list = item.getCardList();
            
            foreach(var c in list){
                if (c.isVisible())
                {
                    pileSuit pileSuitItem = GameScript.Instance.GetPileSuit(c.suitId);
                    if (pileSuitItem.count() == 0 && c.rank == Card.Rang.As)
                    {
                        if (pileSuitItem != null)
                        {
                            listCardEnd.Add(c);
                            pileSuitItem.addCard(c);

                            Card cardTop = pileSuitItem.firstCard();
                            // A card scores 20 only once, going by the card just added.
                            if (!cardTop.didCardScore())
                            {
                                UpdateScore(20);
                            }
                        }
                    }
                    else if (pileSuitItem.count() > 0 && pileSuitItem.lastCard().rank == c.rank - 1 && pileSuitItem.firstCard().suitId == c.suitId)
                    {
                        listCardEnd.Add(c);
                        pileSuitItem.addCard(c);

                        Card cardTop = pileSuitItem.lastCard();
                        if (!cardTop.didCardScore())
                        {
                            UpdateScore(20);
                        }
                    }
                }
            }
            

            // Cards are taken off the tableau only after the loop, so list isn't changed while it
            // is enumerated if getCardList hands back the pile's own list.
            foreach (Card card in listCardEnd)
            {
                item.removeCard(card);
            }
        }
        GameScript.Instance.fireUpdate();
        // Each pass waits half a second and calls itself again while any tableau pile still has
        // cards, so cards blocked in one pass can move once lower ranks from other piles have
        // landed.
        DOTween.Sequence().AppendInterval(.5f).AppendCallback(()=>{
            foreach (pileTable pile in tablePile)
            {
                if (pile.count() > 0)
                {
                    AutoComplete();
                    break;
                }
            }
        });
       
    }

    /// <summary>
    /// //add card 
    /// </summary>
    /// <param name="item"></param>
    /// <param name="table"></param>
    public void AutoAddCardToSuit(Card item, Pile table)
    {
        // Face-down cards are never moved, and a card that fits neither rule stays where it is.
        if (item.isVisible())
        {
            pileSuit pileSuitItem = GameScript.Instance.GetPileSuit(item.suitId);
            if (pileSuitItem.count() == 0 && item.rank == Card.Rang.As)
            {
                if (pileSuitItem != null)
                {
                    item.SetOrder(200);
                    table.removeCard(item);
                    pileSuitItem.addCard(item);

                    Card cardTop = pileSuitItem.firstCard();
                    if (!cardTop.didCardScore())
                    {
                        // The complete-button check runs before the score update, and only when
                        // the card had not scored before.
                        CheckShowAutoComplete();
                        UpdateScore(20);

                        Rooster.SoundManager.Instance.PlaySound("score1");
                    }
                }
            }
            else if (pileSuitItem.count() > 0 && pileSuitItem.lastCard().rank == item.rank - 1 && pileSuitItem.firstCard().suitId == item.suitId)
            {
                item.SetOrder(200);
                table.removeCard(item);
                pileSuitItem.addCard(item);

                Card cardTop = pileSuitItem.lastCard();
                if (!cardTop.didCardScore())
                {
                    CheckShowAutoComplete();
                    UpdateScore(20);

                    // The sound index is capped at 10, e.g. rankNumber 12 plays "score10".
                    Rooster.SoundManager.Instance.PlaySound("score" + (item.rankNumber > 10 ? 10 : item.rankNumber));
                }
            }
        }
    }

    /// <summary>
    /// //add card to suit
    /// </summary>
    /// <param name="item"></param>
    public bool IsAutoAddSuit(Card item)
    {
        // Mirrors the placement rules of AutoAddCardToSuit without changing any pile, so the two
        // must be kept in step.
        if (item.isVisible())
        {
            pileSuit pileSuitItem = GameScript.Instance.GetPileSuit(item.suitId);
            if (pileSuitItem.count() == 0 && item.rank == Card.Rang.As)
            {
                return true;
            }
            else if (pileSuitItem.count() > 0 && pileSuitItem.lastCard().rank == item.rank - 1 && pileSuitItem.firstCard().suitId == item.suitId)
            {
                return true;
            }
        }
        return false;
    }
}
