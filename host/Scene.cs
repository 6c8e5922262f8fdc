// The start program's part of the host: it creates in code what a Unity scene would hold, the objects that the
// scripts look up, with the fields a scene sets. Each game's own objects are built in its Scene.<Game>.cs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Scene
{
    public GameObject ManageGame, ObjectPooled, Prefabs, Canvas;
    public ManageAllGame Menu;
    public ManagePlayer Player;
    public Control_ButtonGame Buttons;
    public Control_txt Hud;
    public ObjectPool Pool;
    public chupscreen Shots;
    public GameObject RacingCars, TankGame, SnakeHunterGame, CrossTheRoad, BrickShot, FireFliesGame, Tetris;
    public GameObject PanelLife, AdsPanel, PausePanel, BtnControl, DeathEffect, BtnReSet;
    /// <summary>Each game root's name and the world box its picture shows: left, bottom, right, top.</summary>
    public readonly Dictionary<GameObject, (string title, float x0, float y0, float x1, float y1)> Views =
        new Dictionary<GameObject, (string, float, float, float, float)>();
    /// <summary>ManagePlayer.ArrPos, the start points that games add: ArrPos[0] is where Cross The Road starts a new player.</summary>
    public readonly List<Transform> ArrPos = new List<Transform>();

    partial void BuildRacing();
    partial void BuildTank();
    partial void BuildSnake();
    partial void BuildCrossTheRoad();
    partial void BuildBrickShot();
    partial void BuildFireFlies();
    partial void BuildTetris();

    public static Scene Build()
    {
        var s = new Scene();
        s.BuildCore();
        s.BuildRacing();
        s.BuildTank();
        s.BuildSnake();
        s.BuildCrossTheRoad();
        s.BuildBrickShot();
        s.BuildFireFlies();
        s.BuildTetris();
        s.Player.ArrPos = s.ArrPos.ToArray();
        return s;
    }

    void BuildCore()
    {
        EngineRunner.SetScreen(1080, 1920);
        Prefabs = Make("Prefabs", null);
        Prefabs.SetActive(false);
        ObjectPooled = Make("ObjectPooled", null);
        Pool = ObjectPooled.AddComponent<ObjectPool>();

        Canvas = Make("Canvas", null);
        var texts = new Dictionary<string, Text>();
        foreach (string t in new[] { "HighScore", "Score", "Speed", "txtVolume", "lbltime" })
            texts[t] = Make(t, Canvas).AddComponent<Text>();
        PanelLife = Make("PanelLife", Canvas);
        for (int i = 1; i <= 5; i++) Make("Life" + i, PanelLife);
        BtnControl = Make("ButtonPanel", Canvas);
        BtnReSet = Make("ResetButton", Canvas);
        AdsPanel = Make("AdsPanel", Canvas);
        Text txtAds = Make("txtAds", AdsPanel).AddComponent<Text>();
        AdsPanel.SetActive(false);
        PausePanel = Make("PausePanel", Canvas);
        PausePanel.SetActive(false);
        GameObject updatePopUp = Make("UpdatePopUp", Canvas);
        updatePopUp.SetActive(false);

        // The screenshot script, on the camera; at 50 frames a second a frame keeps the stand-in's 0.02 s of game time.
        Shots = Make("Main Camera", null).AddComponent<chupscreen>();
        Shots.frameRate = 50;

        DeathEffect = Make("EffectDeath", null);
        DeathEffect.SetActive(false);
        DeathEffect.AddComponent<SoundEffectDeathScript>();
        DeathEffect.AddComponent<EffectDeath>().btnReset = BtnReSet;

        RacingCars = Root("RacingCars", "Racing Cars");
        TankGame = Root("TankGame", "Tank");
        SnakeHunterGame = Root("SnakeHunterGame", "Snake Hunter");
        CrossTheRoad = Root("CrossTheRoad", "Cross The Road");
        BrickShot = Root("BrickShot", "Brick Shot");
        FireFliesGame = Root("FireFliesGame", "FireFlies");
        Tetris = Root("Tetris", "Tetris");

        ManageGame = Make("ManageGame", null);
        Menu = ManageGame.AddComponent<ManageAllGame>();
        Menu.TankGame = TankGame;
        Menu.FireFliesGame = FireFliesGame;
        Menu.SnakeHunterGame = SnakeHunterGame;
        Menu.RacingCars = RacingCars;
        Menu.CrossTheRoad = CrossTheRoad;
        Menu.BrickShot = BrickShot;
        Menu.Tetris = Tetris;
        Menu.Eff10in1 = Make("Title10in1", Canvas);
        Menu.EffStart = Make("EffStart", Canvas);
        Menu.Enviroment = Make("Enviroment", null);
        Menu.EffRacingCars = Make("Preview Racing Cars", Canvas);
        Menu.EffTank = Make("Preview Tank", Canvas);
        Menu.EffSnakeHunter = Make("Preview Snake Hunter", Canvas);
        Menu.EffCTR = Make("Preview Cross The Road", Canvas);
        Menu.EffBrickShot = Make("Preview Brick Shot", Canvas);
        Menu.EffFireFlies = Make("Preview FireFlies", Canvas);
        Menu.EffTetrisEffect = Make("Preview Tetris", Canvas);
        Menu.BtnControl = BtnControl;

        Player = ManageGame.AddComponent<ManagePlayer>();
        Player.Eff = DeathEffect;
        Player.BtnReSet = BtnReSet;
        Player.AdsPanel = AdsPanel;

        Buttons = ManageGame.AddComponent<Control_ButtonGame>();
        Buttons._PauseGame = PausePanel;
        Buttons._BtnControl = BtnControl;

        Hud = ManageGame.AddComponent<Control_txt>();
        Hud.HighScore = texts["HighScore"];
        Hud.Score = texts["Score"];
        Hud.Speed = texts["Speed"];
        Hud.txtVolume = texts["txtVolume"];
        Hud.lbltime = texts["lbltime"];
        Hud.txtAds = txtAds;
        Hud.PanelLife = PanelLife;
        Hud.SystemControlScoreCanvas = Rect(Make("SystemControlScoreCanvas", Canvas));
        Hud.panelLife1 = Make("panelLife1", Canvas);
        Hud.PanelLife2 = Make("PanelLife2", Canvas);
        Rect(Hud.panelLife1);
        Rect(Hud.PanelLife2);
        Hud.btnReset = Rect(BtnReSet);
        Hud.BlackPanelLeft = Make("BlackPanelLeft", Canvas);
        Hud.BlackPanelRight = Make("BlackPanelRight", Canvas);
        Hud.UpdatePopUp = Rect(updatePopUp);
        Hud.Ads = Rect(AdsPanel);
    }

    static RectTransform Rect(GameObject g) => g.AddComponent<RectTransform>();

    GameObject Root(string name, string title)
    {
        GameObject root = Make(name, null);
        root.SetActive(false);
        Views[root] = (title, 0, 0, 10, 20);
        return root;
    }

    /// <summary>A new object at (x, y), under parent when one is given: add components after, so that an object under
    /// an inactive parent wakes when it is activated.</summary>
    public static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, string tag = null, string layer = null)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.position = new Vector3(x, y, 0);
        if (tag != null) g.tag = tag;
        if (layer != null) g.layer = LayerMask.NameToLayer(layer);
        return g;
    }

    /// <summary>An object drawn by a blank placeholder sprite; its picture shows the first letter of its name.</summary>
    public static GameObject Sprite(string name, GameObject parent, float x = 0, float y = 0, string tag = null, string layer = null)
    {
        GameObject g = Make(name, parent, x, y, tag, layer);
        g.AddComponent<SpriteRenderer>();
        return g;
    }

    /// <summary>Adds a box collider of the given size.</summary>
    public static GameObject Box(GameObject g, float width = 1, float height = 1)
    {
        g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return g;
    }

    /// <summary>A prefab: an active object kept under the inactive Prefabs holder, so it never runs.</summary>
    public GameObject Prefab(string name, string tag = null, string layer = null) => Make(name, Prefabs, 0, 0, tag, layer);

    /// <summary>Gives ObjectPool count copies of prefab, found by the prefab's name.</summary>
    public void Pooled(GameObject prefab, int count) =>
        Pool.ListObjects.Add(new ObjectPooled { ObjectPrefbs = prefab, Count = count, ListGameObjectPooleds = new List<GameObject>() });
}
