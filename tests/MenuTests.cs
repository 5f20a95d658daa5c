/*
 * Loads the menu scene and drives its buttons by sent messages: hover pulses and settles the play
 * button's scale, options only logs, exit sets the engine's quit flag, and play loads the game
 * scene.
 */
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
    [Fact]
    public void HoverPulsesAButtonThatSettlesNearItsBaseScaleOnceThePointerLeaves()
    {
        Application.LoadLevel("menu");
        GameObject play = GameObject.Find("play");
        // A short run is made before hovering so the scene's first update has taken place.
        Engine.Run(0.02f);

        play.SendMessage("OnMouseEnter");
        Engine.Run(0.2f);
        Assert.InRange(play.transform.localScale.x, 1.1f, 1.2f);
        play.SendMessage("OnMouseExit");
        Engine.Run(2f);
        Assert.False(play.GetComponent<playScript>().playAnimation);
        // Two seconds after the pointer leaves, the animation flag is off and the scale is within
        // 0.01 of 1.
        Assert.InRange(play.transform.localScale.x, 0.99f, 1.01f);
    }

    [Fact]
    public void OptionsOnlyLogsExitQuitsAndPlayOpensTheGame()
    {
        Application.LoadLevel("menu");

        GameObject.Find("options").SendMessage("OnMouseDown");
        Assert.Contains("Starting up Options Dialog", log.ToString());
        Assert.Equal("menu", Application.loadedLevelName);
        GameObject.Find("exit").SendMessage("OnMouseDown");
        Assert.True(Engine.quit);
        GameObject.Find("play").SendMessage("OnMouseDown");
        Assert.Equal("game", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("GameScript"));
    }
}
