// Does Unity's part for the game's two scenes: builds in code the objects that the scripts look
// up, with the fields that the scenes' inspectors set and the buttons wired as the scenes wire
// them, and registers each scene with the engine under its name.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Logo", BuildLogo);
        Engine.RegisterScene("GamePlay", BuildGamePlay);
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static void MakeButton(string name, Transform parent, UnityAction onClick)
    {
        Make(name, parent).AddComponent<Button>().onClick.AddListener(onClick);
    }

    static Text MakeText(string name, Transform parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static T MakeWith<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    static void BuildLogo()
    {
        MakeWith<Logoscenescript>("Logo");
        CrossPromotion promotion = MakeWith<CrossPromotion>("CrossPromotion");
        GameObject canvas = Make("Canvas", promotion.transform);
        canvas.AddComponent<Canvas>();
        GameObject panel = Make("Panel", canvas.transform);
        MakeWith<Image>("PromoImage", panel.transform).gameObject.AddComponent<Button>().onClick.AddListener(promotion.OpenURL);
        MakeButton("PromoClose", panel.transform, promotion.ClosePromo);
        MakeWith<CustomAdColonyManager>("CustomAdColonyManager");
        MakeWith<CustomChartboost>("CustomChartboost");
        MakeWith<DoNotDestroy>("DoNotDestroy");
        MakeWith<ProductionSettings>("ProductionSettings").isProductionBuild = true;
    }

    static void BuildGamePlay()
    {
        Camera camera = MakeWith<Camera>("Main Camera");
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);

        SoundManager soundManager = MakeWith<SoundManager>("SoundManager");
        soundManager.MenuSound = new AudioClip("MenuMusic");
        soundManager.LevelSound = new[] { new AudioClip("10Sec_Puzzle"), new AudioClip("15Sec_Puzzle"), new AudioClip("20Sec_Puzzle") };
        soundManager.DinoSteps = new AudioClip("DinoSteps");
        soundManager.DinoRoar = new AudioClip("DinoRoar");
        soundManager.gameObject.AddComponent<AudioSource>();
        soundManager.gameObject.AddComponent<AudioSource>();

        AudioManager audioManager = MakeWith<AudioManager>("AudioManager");
        MakeWith<CustomAdmob>("CustomAdmob");
        InAppPurchasesScript purchases = MakeWith<InAppPurchasesScript>("InAppPurchases");
        MakeWith<EventSystem>("EventSystem");

        GameManager gameManager = MakeWith<GameManager>("GameManager");
        gameManager.dino = new[] { MakeDino("Dino1", gameManager.transform), MakeDino("Dino2", gameManager.transform) };
        gameManager.vfxObj = BuildVfx();
        gameManager.m_levelManager = MakeWith<LevelManager>("LevelManager");
        gameManager.m_levelManager.LevelDatabase = new TextAsset(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Levels.xml")));
        ParticleSystem correctAnswerVfx = MakeWith<ParticleSystem>("CorrectAnswerVfx");
        gameManager.jigsawPieces = new List<JigsawPiece>();
        for (int i = 0; i < GameManager.TOTAL_PIECES; i++)
        {
            GameObject go = Make("Piece" + (i + 1), gameManager.transform);
            go.tag = "Pieces";
            go.AddComponent<Renderer>();
            go.AddComponent<BoxCollider2D>().size = new Vector2(GameGlobalVar.pieceWidth, GameGlobalVar.pieceHeight);
            JigsawPiece piece = go.AddComponent<JigsawPiece>();
            piece.CorrectAnswerVfx = correctAnswerVfx;
            // Row by row from the top left of a 3x3 board centred on the camera.
            piece.CorrectPosition = new Vector3((i % 3 - 1) * GameGlobalVar.pieceWidth, (1 - i / 3) * GameGlobalVar.pieceHeight, 0);
            go.transform.position = piece.CorrectPosition;
            gameManager.jigsawPieces.Add(piece);
        }

        PanelManager panelManager = MakeWith<PanelManager>("PanelManager");
        panelManager.m_DefaultTopPanel = "Menu";
        List<GameObject> panels = new List<GameObject>();
        GameObject Panel(string name)
        {
            GameObject panel = Make(name, panelManager.transform, false);
            panels.Add(panel);
            return panel;
        }

        MainMenu mainMenu = Panel("Menu").AddComponent<MainMenu>();
        RateMe rateMe = mainMenu.gameObject.AddComponent<RateMe>();
        MakeText("Title", mainMenu.transform, "Finish the picture before the dinosaur gets you!");
        MakeButton("Play", mainMenu.transform, mainMenu.OnPlay);
        mainMenu.muteAllRef = MakeWith<Toggle>("Mute", mainMenu.transform);
        mainMenu.muteAllRef.onValueChanged.AddListener(isOn => mainMenu.MuteMain());
        mainMenu.audioMagRef = audioManager;
        mainMenu.soundManager = soundManager;
        MakeButton("Rate", mainMenu.transform, rateMe.RateGame);
        MakeButton("NoAds", mainMenu.transform, () => purchases.purchase("dorletor_dino_noads"));

        Intro intro = Panel("Intro").AddComponent<Intro>();
        MakeText("IntroText", intro.transform, "A dinosaur is coming. Fix each picture before it reaches you.");
        MakeButton("IntroNext", intro.transform, intro.OnNext);

        MapPanel map = Panel("Map").AddComponent<MapPanel>();
        map.gameManager = gameManager;
        map.StageBtns = new Button[GameGlobalVar.StageMaxLevelIndex.Length];
        for (int i = 0; i < map.StageBtns.Length; i++)
        {
            Button stage = MakeWith<Button>("Stage" + (i + 1), map.transform);
            stage.onClick.AddListener(map.SelectLevelCheck);
            stage.gameObject.AddComponent<Animator>();
            MapButton levels = stage.gameObject.AddComponent<MapButton>();
            levels.MinLevel = i == 0 ? 1 : GameGlobalVar.StageMaxLevelIndex[i - 1] + 1;
            levels.MaxLevel = GameGlobalVar.StageMaxLevelIndex[i];
            map.StageBtns[i] = stage;
        }
        MakeButton("MapBack", map.transform, map.OnBack);

        Tutorial tutorial = Panel("Tutorial").AddComponent<Tutorial>();
        tutorial.gameManager = gameManager;
        MakeText("TutorialText", tutorial.transform, "Drag each loose piece to its place on the board.");

        Transform grid = Panel("Grid").transform;
        MakeButton("Pause", grid, panelManager.OnPause);

        WonPanel won = Panel("Won").AddComponent<WonPanel>();
        won.m_gameManager = gameManager;
        won.winText = MakeText("WinText", won.transform);
        won.levelUnlockedText = MakeText("Unlocked", won.transform);
        won.timeText = MakeText("Time", won.transform);
        won.winingText = new[] { "Well done!", "Nice work!", "Picture fixed!", "Too quick for the dinosaur!", "Great escape!", "You made it!", "Brilliant!", "The dinosaur is still hungry!", "Master puzzler!" };
        MakeButton("WonNext", won.transform, won.OnNext);

        LostPanel lost = Panel("Lost").AddComponent<LostPanel>();
        lost.m_gameManager = gameManager;
        lost.lostTxt = MakeText("LossText", lost.transform);
        lost.completedLevelTxt = MakeText("Unlocked", lost.transform);
        lost.lossTextString = new[] { "The dinosaur got you!", "Too slow this time.", "Out of time!" };
        MakeButton("Restart", lost.transform, lost.Restart);
        MakeButton("Home", lost.transform, lost.OnHome);
        MakeButton("Share", lost.transform, lost.OnShare);

        Transform complete = Panel("GameComplete").transform;
        MakeText("CompleteText", complete, "Every picture is fixed. You escaped!");
        MakeButton("CompleteHome", complete, lost.OnHome);

        Transform pause = Panel("PausePanel").transform;
        MakeText("PauseText", pause, "Paused");

        panelManager.m_Panels = panels.ToArray();
    }

    static GameObject MakeDino(string name, Transform parent)
    {
        GameObject dino = Make(name, parent);
        dino.AddComponent<Animator>();
        dino.transform.position = new Vector3(0, 3, 0);
        dino.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        return dino;
    }

    static VfxPanel BuildVfx()
    {
        VfxPanel vfx = MakeWith<VfxPanel>("VfxPanel");
        vfx.heliCopterVfx = MakeWith<ParticleSystem>("HelicopterVfx", vfx.transform);
        vfx.MuzzleFlashVfx = MakeWith<ParticleSystem>("MuzzleFlashVfx", vfx.transform);
        vfx.FenceSparkVfx = MakeWith<ParticleSystem>("FenceSparkVfx", vfx.transform);
        vfx.TyreTrailsVfx = MakeWith<ParticleSystem>("TyreTrailsVfx", vfx.transform);
        vfx.soundSfx = vfx.gameObject.AddComponent<AudioSource>();
        vfx.ScreenCrackClip = new AudioClip("ScreenCrack");
        vfx.doorClip = new AudioClip("Door");
        vfx.carClip = new AudioClip("Car");
        vfx.gunClip = new AudioClip("Gun");
        vfx.helicopterClip = new AudioClip("Helicopter");
        vfx.cageClip = new AudioClip("Cage");
        vfx.levelLossClip = new AudioClip("LevelLoss");
        vfx.ScreenCrakVfx = Make("ScreenCrack", vfx.transform, false);
        vfx.DoorAnimationSetUp = MakeWith<Animator>("DoorFalling", vfx.transform, false).gameObject;
        vfx.DoorLockImage = MakeWith<Animator>("DoorLock", vfx.transform, false).gameObject;
        return vfx;
    }
}
