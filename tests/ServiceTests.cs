/*
 * Checks the in-app store against the billing library, whose static paysForTest switch decides
 * whether a purchase succeeds. It also checks that the sound manager plays sounds and music only
 * after being switched on. Store builds the store and runs one short engine step so its startup
 * has run before any purchase.
 */
using System.Collections.Generic;
using OnePF;
using Rooster;
using UnityEngine;
using Xunit;

public class ServiceTests : EngineTest
{
    InAppManager Store()
    {
        InAppManager store = new GameObject("InAppManager").AddComponent<InAppManager>();
        store.skuListAndroid = new List<string> { "coins" };
        Engine.Run(0.02f);
        return store;
    }

    [Fact]
    public void PurchaseAnswersUnpaidAndANullCallbackKeepsTheEarlierOne()
    {
        InAppManager store = Store();
        var answers = new List<bool>();

        store.PurchaseProduct("coins", answer => answers.Add(answer.success));
        // A null callback leaves the earlier one registered, so the first lambda records both
        // unpaid answers.
        store.PurchaseProduct("coins", null);

        Assert.Contains("billingSupportedEvent", log.ToString());
        Assert.Equal(new[] { false, false }, answers);
    }

    [Fact]
    public void PaidPurchaseSucceedsAndIsConsumedOnce()
    {
        InAppManager store = Store();
        var answers = new List<bool>();

        OpenIAB.paysForTest = true;
        try
        {
            store.PurchaseProduct("coins", answer => answers.Add(answer.success));
        }
        finally
        {
            // The switch is static, so it is reset in finally to keep later tests unpaid even if
            // the purchase throws.
            OpenIAB.paysForTest = false;
        }
        store.ConsumeProduct("coins");
        store.QueryInventory(new[] { "coins" });

        Assert.Equal(new[] { true }, answers);
        Assert.Contains("consumePurchaseSucceededEvent: Purchase coins", log.ToString());
        // Consuming the single paid purchase logs a success, and the log is also expected to
        // contain a consume failure event.
        Assert.Contains("consumePurchaseFailedEvent", log.ToString());
        Assert.Contains("queryInventorySucceededEvent", log.ToString());
    }

    [Fact]
    public void SoundAndMusicPlayOnlyOnceSwitchedOn()
    {
        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.sounds = new List<AudioClip> { new AudioClip { name = "hit" } };
        sound.musics = new List<AudioClip> { new AudioClip { name = "theme" }, new AudioClip { name = "menu" } };
        sound.PlaySound("hit");
        sound.PlayMusic("theme");
        // Nothing is logged before SoundOn and MusicOn.
        Assert.Equal("", log.ToString());

        sound.SoundOn();
        sound.MusicOn();
        sound.PlaySound("hit");
        sound.PlayMusic("theme");
        // Starting another track stops the one playing, so only menu is left playing, and it
        // loops.
        sound.PlayMusic("menu");
        AudioSource theme = GameObject.Find("theme").GetComponent<AudioSource>();
        AudioSource menu = GameObject.Find("menu").GetComponent<AudioSource>();
        Assert.Contains("[audio] hit", log.ToString());
        Assert.True(menu.isPlaying && menu.loop);
        Assert.False(theme.isPlaying);

        // Passing true starts theme without stopping menu. MusicOff then stops both and clears
        // IsMusicOn.
        sound.PlayMusic("theme", true);
        Assert.True(theme.isPlaying && menu.isPlaying);
        sound.MusicOff();
        Assert.False(theme.isPlaying || menu.isPlaying || sound.IsMusicOn);
    }
}
