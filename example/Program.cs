// The host's part: builds the game's scenes as the Unity scenes hold them, then reads commands on
// standard input and hands clicks and time to the scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using Rooster;
using UnityEngine;

/// <summary>
/// Each builder makes the root objects of one scene and sets the fields its scripts read; LoadLevel
/// runs the builder for a scene after clearing the old objects.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("menu", Menu);
        Engine.RegisterScene("game", Game);
        Engine.RegisterScene("moregame", MoreGame);
    }

    /// <summary>
    /// Positions are world coordinates: setting the parent does not move the object, so a child
    /// made at (-1, 0) sits at x = -1 wherever its parent is. A null parent leaves the object at
    /// the root.
    /// </summary>
    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        go.transform.parent = parent?.transform;
        return go;
    }

    static void Menu()
    {
        Make("play", 0, 1).AddComponent<playScript>();
        Make("options", 0, 0).AddComponent<optionScript>();
        Make("exit", 0, -1).AddComponent<exitScript>();
    }

    /// <summary>
    /// Every label sits on the top row, y = 3, and only x varies: score at -3, timer at 0, moves at
    /// 3.
    /// </summary>
    static tk2dTextMesh Text(string name, float x, string text)
    {
        tk2dTextMesh mesh = Make(name, x, 3).AddComponent<tk2dTextMesh>();
        mesh.text = text;
        return mesh;
    }

    static void Game()
    {
        GameManager manager = Make("GameManager", 0, 0).AddComponent<GameManager>();
        manager.txtScore = Text("score", -3, "0");
        manager.txtTimer = Text("timer", 0, "00:00");
        manager.txtMove = Text("moves", 3, "0");
        // Three waste slots 0.3 apart, starting at the waste pile's x of -2.4.
        manager.wastePointList = new List<Transform> { Make("waste0", -2.4f, 2).transform, Make("waste1", -2.1f, 2).transform, Make("waste2", -1.8f, 2).transform };
        // The card prefab needs its tk2dSprite before Prefab runs, since each Card copies it and
        // reads that component. Prefab then takes the prefab out of the scene, so only the copies
        // are listed or updated.
        manager.cardPref = Make("card", 0, 0);
        manager.cardPref.AddComponent<tk2dSprite>();
        Engine.Prefab(manager.cardPref);

        // Its Start, which deals, runs on the first frame, so the table stays empty until the
        // first send or wait.
        Make("GameScript", 0, 0).AddComponent<GameScript>();

        SoundManager sound = Make("SoundManager", 0, 0).AddComponent<SoundManager>();
        sound.musics = new List<AudioClip>();
        // Eleven clips that carry only names: newdeal, then score1 to score10.
        sound.sounds = new[] { "newdeal" }.Concat(Enumerable.Range(1, 10).Select(i => "score" + i)).Select(clip => new AudioClip { name = clip }).ToList();

        ToolBarManager toolBar = Make("ToolBarManager", 0, 0).AddComponent<ToolBarManager>();
        toolBar.toolBar = Make("toolbar", 0, -3);
        toolBar.btnComplete = Make("complete", 2, -3);
        // Inactive objects drop out of Engine.objects, so the toolbar and the button are neither
        // shown nor reachable by send until ToolBarManager activates them.
        toolBar.toolBar.SetActive(false);
        toolBar.btnComplete.SetActive(false);
    }

    /// <summary>
    /// The item and its two children form a prefab: Prefab removes all three from the scene, and
    /// Instantiate copies them with the item's fields pointing at the copies' children.
    /// </summary>
    static MoreGameItem Item(string name)
    {
        GameObject go = Make(name, 0, 0);
        MoreGameItem item = go.AddComponent<MoreGameItem>();
        item.txtName = Make("name", 0, 0, go).AddComponent<UILabel>();
        item.image = Make("icon", -1, 0, go).AddComponent<UITexture>();
        Engine.Prefab(go);
        return item;
    }

    static void MoreGame()
    {
        // The server address comes from the MOREGAME_URL environment variable when it is set, else
        // a local default.
        Make("HTTPClientMain", 0, 0).AddComponent<HTTPClientMain>().url = Environment.GetEnvironmentVariable("MOREGAME_URL") ?? "http://localhost:8000/";
        MoreGameManager moreGame = Make("MoreGameManager", 0, 0).AddComponent<MoreGameManager>();
        moreGame.url = "moregame.json";
        moreGame.item = Item("item");
        moreGame.itemP = Item("itemP");
        moreGame.grid = Make("grid", 0, 2).AddComponent<UIGrid>();
        moreGame.sceneBack = "menu";
    }
}

public static class Program
{
    static void Main(string[] args)
    {
        Scenes.Register();
        // A first argument picks the starting scene, e.g. game; its scripts' Start waits for the
        // first frame.
        Application.LoadLevel(args.Length > 0 ? args[0] : "menu");
        string line;
        // Reading stops at the end of input or once Application.Quit has set Engine.quit.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length >= 3 && words[0] == "send")
            {
                // Input arrives within a frame, after a new scene's Start. An optional fourth word
                // picks the n-th object of that name, e.g. a row of a list.
                Engine.Run(Time.deltaTime);
                // N counts from 1: send item OnClick 2 takes the second active object named item.
                // A missing name, or an N out of range, gives null.
                GameObject target = Engine.objects.Where(go => go.name == words[1]).ElementAtOrDefault(words.Length > 3 ? int.Parse(words[3]) - 1 : 0);
                if (target == null)
                {
                    Console.WriteLine("no active object named " + words[1]);
                }
                else
                {
                    target.SendMessage(words[2]);
                }
            }
            else if (words.Length == 2 && words[0] == "wait")
            {
                // The invariant culture reads 0.5 the same on any locale; Run turns seconds into
                // frames of 0.02 s, so wait 1 runs 50 frames.
                Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
            }
            else if (words.Length == 1 && words[0] == "show")
            {
                Show();
            }
            else if (words.Length > 0)
            {
                Console.WriteLine("commands: send OBJECT MESSAGE [N] | wait SECONDS | show");
            }
        }
        // PlayerPrefs reach the file only here, when the loop ends.
        PlayerPrefs.Save();
    }

    static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevelName + " at " + Time.time.ToString("0.00") + " s");
        foreach (GameObject go in Engine.objects)
        {
            // Text comes from a tk2dTextMesh, else from a UILabel. The scale shows only when the x
            // scale is not 1, and an icon shows as its byte length.
            string text = go.GetComponent<tk2dTextMesh>()?.text ?? go.GetComponent<UILabel>()?.text;
            tk2dSprite sprite = go.GetComponent<tk2dSprite>();
            Texture2D icon = go.GetComponent<UITexture>()?.mainTexture as Texture2D;
            Console.WriteLine("  " + go.name + " " + go.transform.position
                + (go.transform.localScale.x != 1 ? " scale=" + go.transform.localScale.x.ToString("0.00") : "")
                + (text != null ? " text=\"" + text + "\"" : "")
                + (sprite != null ? " sprite=" + sprite.spriteName + " order=" + sprite.SortingOrder : "")
                + (icon != null ? " icon=" + icon.GetRawTextureData().Length + " bytes" : ""));
        }
    }
}
