/*
 * Drives the solitaire game scene through the engine clock, checking the deal, the timer and score
 * display, one-card and three-card draws, moves onto suit piles, auto-complete and what gets saved
 * to PlayerPrefs. Each test loads the scene through NewGame, which sets the static draw count
 * before loading. Put rearranges cards directly between piles to build a position, bypassing the
 * game's own move rules. Cards are identified by id, where suit * 13 + rank gives each id and rank
 * 0 is the ace.
 */
using System.Collections.Generic;
using System.Linq;
using Rooster;
using UnityEngine;
using Xunit;

public class GameTests : EngineTest
{
    /// <summary>
    /// cardsToDraw is static, so it must be set before the load for the new scene to read it. Every
    /// test then advances two seconds of engine time before reading positions.
    /// </summary>
    static GameScript NewGame(int cardsToDraw = 1)
    {
        GameScript.cardsToDraw = cardsToDraw;
        Application.LoadLevel("game");
        Engine.Run(2f);
        return GameScript.Instance;
    }

    /// <summary>
    /// Lists the deck, waste, seven table piles and suit piles in that order. Put searches them to
    /// find a card wherever it lies, and the deal test counts distinct ids across them.
    /// </summary>
    static IEnumerable<Pile> Piles(GameScript game) => new Pile[] { game.deckPile, game.wastePile }.Concat(game.tablePile).Concat(game.suitPile);

    // The test's own setup: takes the card from whichever pile holds it onto the top of pile.
    static Card Put(GameScript game, int id, Pile pile, bool faceUp = true)
    {
        Pile from = Piles(game).First(p => p.cards.Exists(c => c.id == id));
        Card card = from.cards.Find(c => c.id == id);
        from.removeCard(card);
        pile.addCard(card);
        // flip is applied only when the face differs, so faceUp gives the final side whatever the
        // card showed before.
        if (card.isVisible() != faceUp) card.flip();
        return card;
    }

    /// <summary>
    /// Positions are rounded to two decimals so float arrays can be compared exactly.
    /// </summary>
    static float[] X(Pile pile) => pile.cards.Select(c => (float)System.Math.Round(c.gameobject.transform.position.x, 2)).ToArray();

    [Fact]
    public void NewDealLaysOneToSevenCardsTopFaceUpInACascadeAndTheRestInTheDeck()
    {
        GameScript game = NewGame();

        Assert.Equal(52, Piles(game).SelectMany(p => p.cards).Select(c => c.id).Distinct().Count());
        Assert.Equal(24, game.deckPile.count());
        Assert.DoesNotContain(game.deckPile.cards, c => c.isVisible());
        for (int i = 0; i < 7; i++)
        {
            List<Card> cards = game.tablePile[i].cards;
            Assert.Equal(i + 1, cards.Count);
            for (int j = 0; j <= i; j++)
            {
                Assert.Equal(j == i, cards[j].isVisible());
                // Each card in a cascade sits 0.15 below the one before it, starting at 0.5. For
                // example, j = 3 gives 0.05.
                Assert.Equal(0.5f - 0.15f * j, cards[j].gameobject.transform.position.y, 3);
            }
        }
    }

    [Fact]
    public void HudTimesFromTwoSecondsAndScoresNeverBelowZeroEachAMove()
    {
        NewGame();
        GameManager manager = GameManager.Instance;
        // After the two seconds in NewGame the clock still reads zero. A further 1.1 seconds shows
        // 00:01, and another 61 seconds, 62.1 in all, shows 01:02.
        Assert.Equal("00:00", manager.txtTimer.text);
        Engine.Run(1.1f);
        Assert.Equal("00:01", manager.txtTimer.text);
        Engine.Run(61f);
        Assert.Equal("01:02", manager.txtTimer.text);

        // +10 and then -30 would be -20, but the score stays at 0. Each call still counts as a
        // move, giving 2.
        manager.UpdateScore(10);
        manager.UpdateScore(-30);
        Assert.Equal("0", manager.txtScore.text);
        Assert.Equal("2", manager.txtMove.text);
    }

    [Fact]
    public void OneCardDrawStacksTheWasteOnItsFirstPointAndSavesIt()
    {
        GameScript game = NewGame();
        Card top = game.deckPile.lastCard();

        top.gameobject.SendMessage("OnMouseDown");
        game.deckPile.lastCard().gameobject.SendMessage("OnMouseDown");
        Engine.Run(0.5f);

        Assert.Equal(22, game.deckPile.count());
        Assert.Same(top, game.wastePile.firstCard());
        Assert.True(game.wastePile.cards.TrueForAll(c => c.isVisible()));
        // With one-card draw, every waste card stacks on the same x.
        Assert.Equal(new[] { -2.4f, -2.4f }, X(game.wastePile));
        Assert.Equal(151, game.wastePile.lastCard().gameobject.GetComponent<tk2dSprite>().SortingOrder);
        Assert.Equal("2", GameManager.Instance.txtMove.text);
        // The waste is saved as a JSON array of ids in pile order, bottom first.
        Assert.Equal("[" + string.Join(",", game.wastePile.cards.Select(c => c.id)) + "]", PlayerPrefs.GetString("waste"));
    }

    [Fact]
    public void ThreeCardDrawFansTheLastThreeAndTakesWhatIsLeft()
    {
        GameScript game = NewGame(3);

        game.deckPile.firstCard().gameobject.SendMessage("OnMouseDown");
        Engine.Run(0.5f);
        // Three-card draw fans the newest three at 0.3 spacing. The second draw collapses the
        // earlier three onto the first point.
        Assert.Equal(new[] { -2.4f, -2.1f, -1.8f }, X(game.wastePile));

        game.deckPile.firstCard().gameobject.SendMessage("OnMouseDown");
        Engine.Run(0.5f);
        Assert.Equal(new[] { -2.4f, -2.4f, -2.4f, -2.4f, -2.1f, -1.8f }, X(game.wastePile));

        // Two draws of three leave 18 of 24 cards. Removing 16 leaves 2, so the third draw takes
        // both: the deck ends at 0, the waste at 6 + 2 = 8, and moves at 3.
        game.deckPile.cards.RemoveRange(0, 16);
        game.deckPile.firstCard().gameobject.SendMessage("OnMouseDown");
        Assert.Equal(0, game.deckPile.count());
        Assert.Equal(8, game.wastePile.count());
        Assert.Equal("3", GameManager.Instance.txtMove.text);
    }

    [Fact]
    public void TappingAPlayableTopCardSendsItToItsSuitPile()
    {
        GameScript game = NewGame();
        SoundManager.Instance.SoundOn();
        pileTable pile = game.tablePile[1];
        // Id 4 is the five of suit 0. With that suit pile empty, tapping it leaves it in place.
        Card five = Put(game, 4, game.tablePile[3]);
        Card two = Put(game, 1, pile, false);
        Card ace = Put(game, 0, pile);
        // Pile 1 is cut down to the face-down two under the ace, so moving the ace must turn the
        // two face up.
        pile.cards.RemoveAll(c => c != two && c != ace);

        five.gameobject.SendMessage("OnMouseDown");
        Assert.Same(five, game.tablePile[3].lastCard());

        ace.gameobject.SendMessage("OnMouseDown");
        Assert.Same(ace, game.GetPileSuit(0).lastCard());
        Assert.True(two.isVisible());
        Assert.Equal("20", GameManager.Instance.txtScore.text);
        Assert.Equal("1", GameManager.Instance.txtMove.text);
        Assert.Contains("[audio] score1", log.ToString());
        // Table pile 1 is saved with only the two, now face up.
        Assert.Equal("{\"tableId\":1,\"ids\":[1],\"fronts\":[true]}", PlayerPrefs.GetString("table1"));
        Assert.False(ToolBarManager.Instance.btnComplete.activeSelf);
    }

    [Fact]
    public void AutoCompleteIsOfferedOnceAllIsFaceUpAndItsButtonClearsTheTableInWaves()
    {
        GameScript game = NewGame();
        // Each suit goes onto its own table pile from king (rank 12) down, so the ace ends on top.
        // All 52 cards are face up and the deck, waste and other piles are empty.
        for (int suit = 0; suit < 4; suit++)
        {
            for (int rank = 12; rank >= 0; rank--)
            {
                Put(game, suit * 13 + rank, game.tablePile[suit]);
            }
        }
        ToolBarManager toolBar = ToolBarManager.Instance;

        game.tablePile[0].lastCard().gameobject.SendMessage("OnMouseDown");
        Assert.True(toolBar.toolBar.activeSelf);
        Assert.True(toolBar.btnComplete.activeSelf);

        GameObject.Find("ToolBarManager").SendMessage("OnClickComplete");
        Assert.False(toolBar.btnComplete.activeSelf);
        Engine.Run(1f);
        // After one second the table is not yet cleared, because cards leave in waves. By eight
        // seconds all four suit piles hold 13 cards and the score is 52 * 20.
        Assert.NotEqual(0, game.tablePile[0].count());
        Engine.Run(7f);
        Assert.All(game.tablePile, p => Assert.Equal(0, p.count()));
        Assert.All(game.suitPile, p => Assert.Equal(13, p.count()));
        Assert.Equal(52 * 20, GameManager.Instance.totalScore);
    }

    [Fact]
    public void EachCardScoresOnceOnItsSuitPile()
    {
        GameScript game = NewGame();
        GameManager manager = GameManager.Instance;
        // Ids 13 and 14 are the ace and two of suit 1. Each placement scores 20, giving 40.
        Card ace = Put(game, 13, game.tablePile[0]);
        Card two = Put(game, 14, game.tablePile[1]);

        manager.AutoAddCardToSuit(ace, game.tablePile[0]);
        manager.AutoAddCardToSuit(two, game.tablePile[1]);
        Assert.Equal(40, manager.totalScore);
        Assert.Equal(2, manager.totalMove);

        // Taking the two back to the table and re-adding it moves it again but earns no second 20.
        game.GetPileSuit(1).removeCard(two);
        game.tablePile[1].addCard(two);
        manager.AutoAddCardToSuit(two, game.tablePile[1]);
        Assert.Same(two, game.GetPileSuit(1).lastCard());
        Assert.Equal(40, manager.totalScore);
    }

    [Fact]
    public void GameSceneHidesTheBannerAndRequestsAnInterstitialWhenItWakes()
    {
        // No engine time is run, so both ad calls come from the scene waking during the load.
        Application.LoadLevel("game");

        Assert.Contains("[Admob] HideBanner", log.ToString());
        Assert.Contains("[Admob] RequestInterstitial", log.ToString());
    }
}
