/*
 * Plays the game through the Play helpers and checks what a player would meet. Each test starts a
 * fresh run with Play.NewGame, ToMenu or ToMap, then sends typed commands such as tap, wait, drag,
 * show and key through Play.Run. It asserts on the printed output, on the panel at the top of the
 * PanelManager stack, and on static state such as GameGlobalVar, PlayerPrefs and AudioListener.
 * That state is static and the console is redirected while commands run, so the assembly turns off
 * parallel tests. Every test resets that state first, so none depends on another. Timed steps are
 * checked on both sides of their threshold, for example 5.9 and then 6.1 seconds for the splash.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The game as a player meets it, on the example's scenes.</summary>
public class SceneTests
{
    /// <summary>
    /// The first active object in the GameManager's dino list; First throws if none is active,
    /// which fails the test.
    /// </summary>
    static GameObject Dino { get { return Play.Game.dino.First(d => d.activeSelf); } }

    [Fact]
    public void SplashRecordsItselfAndLoadsGamePlaySixSecondsLater()
    {
        // Set to false first, so the later assert shows that the splash itself sets it to true.
        Globals.isProductionBuild = false;
        Play.NewGame();
        // At 5.9 seconds the flag is already stored but GameManager is not loaded yet; the next
        // 0.2 seconds crosses the six-second mark.
        Play.Run("wait 5.9");
        Assert.True(PlayerPrefsX.GetBool("LogoScenePlayed"));
        Assert.True(Globals.isProductionBuild);
        Assert.Null(GameObject.Find("GameManager"));

        Play.Run("wait 0.2");
        Assert.NotNull(GameObject.Find("GameManager"));
        Assert.Null(GameObject.Find("Logo"));
    }

    [Fact]
    public void MenuShowsWithMusicAndThePromotion()
    {
        Play.ToMenu();
        string shown = Play.Run("show");
        Assert.Contains("panel: Menu", shown);
        Assert.Contains("sound: SoundManager plays MenuMusic", shown);
        Assert.Contains("promo: shown, picture puzzle_robots.png", shown);
    }

    [Fact]
    public void PlayOpensTheIntroFirstAndTheMapOnceTheTutorialIsSeen()
    {
        Play.ToMenu();
        Play.Run("tap Play");
        Assert.Equal("Intro", Play.Panel);
        // The splash stored LogoScenePlayed as true; after Play is tapped it reads false.
        Assert.False(PlayerPrefsX.GetBool("LogoScenePlayed"));

        // ToMenu starts over, and ShowIntro is then set by hand as if the tutorial had been seen.
        Play.ToMenu();
        PlayerPrefsX.SetBool("ShowIntro", true);
        Play.Run("tap Play");
        Assert.Equal("Map", Play.Panel);
    }

    [Fact]
    public void IntroNextOpensTheMap()
    {
        Play.ToMenu();
        Play.Run("tap Play", "tap IntroNext");
        Assert.Equal("Map", Play.Panel);
    }

    [Fact]
    public void MapStartsTheCurrentStageWithTheBannerAndBackReturnsToMenu()
    {
        // With no levels won, stage 1 is the current stage and the later stages are locked.
        string shown = Play.ToMap(0) + Play.Run("show");
        Assert.Contains("button: Stage1 Highlighted", shown);
        Assert.Contains("button: Stage2 Disabled", shown);
        Assert.Contains("button: Stage6 Disabled", shown);

        Play.Run("tap MapBack");
        Assert.Equal("Menu", Play.Panel);

        Play.Run("tap Play");
        // Starting a stage shows the banner ad, whose printed line names its id.
        Assert.Contains("banner YOUR_ADMOB_BANNER_ID shown", Play.Run("tap Stage1"));
        Assert.Equal(1, GameGlobalVar.PlayingLevel);
        Assert.Equal("Grid", Play.Panel);
        Assert.Equal(GAME_STATES.INGAME, GameGlobalVar.gameState);
    }

    [Fact]
    public void StageButtonsFollowTheUnlockedLevel()
    {
        string shown = Play.ToMap(10) + Play.Run("show");
        Assert.Contains("button: Stage1 Normal", shown);
        Assert.Contains("button: Stage2 Normal", shown);
        Assert.Contains("button: Stage3 Highlighted", shown);
        Assert.Contains("button: Stage4 Disabled", shown);

        // A locked stage does nothing, a done one starts its first level.
        Play.Run("tap Stage4");
        Assert.Equal("Map", Play.Panel);
        Play.Run("tap Stage2");
        Assert.Equal(5, GameGlobalVar.PlayingLevel);
        Assert.Equal("Grid", Play.Panel);

        // The current stage starts the level after the last one won.
        Play.ToMap(10);
        Play.Run("tap Stage3");
        Assert.Equal(11, GameGlobalVar.PlayingLevel);

        // Winning a stage's last level leads back to the map, with the next stage current.
        Play.ToMap(3);
        Play.Run("tap Stage1");
        Play.Solve();
        // With 3 levels won, Stage1 started level 4. The wait lets the result panel come up before
        // WonNext is tapped.
        Play.Run("wait 1.5", "tap WonNext");
        Assert.Equal("Map", Play.Panel);
        Assert.Contains("button: Stage2 Highlighted", Play.Run("show"));
    }

    [Fact]
    public void TutorialStartsPlayAfterFourSeconds()
    {
        Play.ToMenu();
        // The 3.9-second wait stops just short of four seconds, so the tutorial is still up and
        // play has not begun; 0.2 more crosses it.
        Play.Run("tap Play", "tap IntroNext", "tap Stage1", "wait 3.9");
        Assert.Equal("Tutorial", Play.Panel);
        Assert.NotEqual(GAME_STATES.INGAME, GameGlobalVar.gameState);

        Play.Run("wait 0.2");
        Assert.Equal("Grid", Play.Panel);
        Assert.True(PlayerPrefsX.GetBool("ShowIntro"));
        Assert.Equal(GAME_STATES.INGAME, GameGlobalVar.gameState);
    }

    [Fact]
    public void LevelDealsItsPiecesAndSnapsOnlyNearDrops()
    {
        Play.ToMap(0);
        Play.Run("tap Stage1");
        JigsawPiece[] loose = Play.Loose;
        // Level 1 deals two loose pieces, each set in a band near the bottom with y between -4.5
        // and -3.75.
        Assert.Equal(2, loose.Length);
        Assert.All(loose, p => Assert.InRange(p.transform.position.y, -4.5f, -3.75f));
        Assert.All(Play.Game.jigsawPieces, p => Assert.Equal("Level1", p.GetComponent<Renderer>().material.mainTexture.name));

        string shown = Play.Run("wait 5", "show");
        Assert.Contains("sound: SoundManager plays 20Sec_Puzzle", shown);
        Assert.Contains("sound: SoundManager plays DinoSteps", shown);
        // After five seconds of play the dino's x scale lies between 0.35 and 0.4.
        Assert.InRange(Dino.transform.localScale.x, 0.35f, 0.4f);

        JigsawPiece piece = loose[0];
        // A drop at (2.5, -4) leaves the piece loose. The next drop is 0.5 off its spot on each
        // axis and snaps it exactly onto CorrectPosition, with the correct-answer effect moved
        // there too.
        Play.Run("drag " + piece.gameObject.name + " 2.5 -4");
        Assert.False(piece.Placed);
        // InvariantCulture keeps the decimal point as '.', so the command parses the same under
        // any locale.
        Play.Run(string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag {0} {1} {2}", piece.gameObject.name, piece.CorrectPosition.x + 0.5f, piece.CorrectPosition.y - 0.5f));
        Assert.True(piece.Placed);
        Assert.Equal(piece.CorrectPosition, piece.transform.position);
        Assert.Equal(piece.CorrectPosition, piece.CorrectAnswerVfx.transform.position);
    }

    [Fact]
    public void WinShowsTheWonPanelAndNextStartsTheNextLevel()
    {
        Play.ToMap(0);
        Play.Run("tap Stage1", "wait 2");
        Play.Solve();
        VfxPanel vfx = Play.Game.vfxObj;
        Assert.Equal(GAME_STATES.LEVEL_WON, GameGlobalVar.gameState);
        Assert.True(vfx.MuzzleFlashVfx.isPlaying);
        Assert.Same(vfx.gunClip, vfx.soundSfx.lastOneShot);
        // The two-second wait before solving puts the stored Time between 2 and 3 seconds.
        Assert.InRange(PlayerPrefs.GetFloat("Time"), 2f, 3f);

        // At 1.4 seconds after the win the grid is still shown. By 1.6 seconds the Won panel is up
        // and the design events have printed, so only that last wait's output is searched for
        // them.
        Play.Run("wait 1.4");
        Assert.Equal("Grid", Play.Panel);
        string events = Play.Run("wait 0.2");
        string shown = Play.Run("show");
        Assert.Equal("Won", Play.Panel);
        // One level won out of the thirty.
        Assert.Contains("text: 1 / 30", shown);
        Assert.Contains("secs", shown);
        Assert.Contains("design event: PlayerProgressByStage:Stage_1:Level_1 = 1", events);
        Assert.Contains("design event: PlayerProgressByLevel:All_Levels:Level_1 = 1", events);

        Play.Run("tap WonNext");
        Assert.Equal("Grid", Play.Panel);
        Assert.Equal(2, GameGlobalVar.PlayingLevel);
        Assert.Equal(GAME_STATES.INGAME, GameGlobalVar.gameState);
        Assert.Equal(2, Play.Loose.Length);

        // Levels 10-15 win with the tyre trails and the car's sound.
        Play.ToMap(9);
        Play.Run("tap Stage3", "wait 2");
        Play.Solve();
        vfx = Play.Game.vfxObj;
        Assert.True(vfx.TyreTrailsVfx.isPlaying);
        Assert.False(vfx.heliCopterVfx.isPlaying);
        Assert.Same(vfx.carClip, vfx.soundSfx.lastOneShot);
    }

    [Fact]
    public void LossShakesShowsTheLostPanelAndItsButtonsWork()
    {
        Play.ToMap(0);
        Play.Run("tap Stage1");
        // Level 1 is lost after 20 seconds of waiting: the camera shakes, the dino grows to 2.25
        // and moves to z -5, and the screen-crack effect shows.
        Assert.Contains("camera shakes", Play.Run("wait 20"));
        VfxPanel vfx = Play.Game.vfxObj;
        Assert.Equal(GAME_STATES.LEVEL_LOST, GameGlobalVar.gameState);
        Assert.Equal(2.25f, Dino.transform.localScale.x);
        Assert.Equal(-5f, Dino.transform.position.z);
        Assert.True(vfx.ScreenCrakVfx.activeSelf);
        Assert.Same(vfx.levelLossClip, vfx.soundSfx.lastOneShot);

        // 1.5 seconds later the Lost panel shows 0 of 30 won and the screen-crack effect is hidden
        // again.
        string shown = Play.Run("wait 1.5", "show");
        Assert.Equal("Lost", Play.Panel);
        Assert.Contains("text: 0 / 30", shown);
        Assert.False(vfx.ScreenCrakVfx.activeSelf);
        Assert.Contains("share: ", Play.Run("tap Share"));

        Play.Run("tap Restart");
        Assert.Equal("Grid", Play.Panel);
        Assert.Equal(GAME_STATES.INGAME, GameGlobalVar.gameState);
        // Restart replays the same level with the timer back at zero.
        Assert.Equal(0f, Play.Game.timer);
        Assert.Equal(1, GameGlobalVar.PlayingLevel);

        // 21.5 seconds is the 20 that loses the restarted level plus the 1.5 before the Lost panel
        // shows. Its Home button then hides the banner and opens the map.
        Assert.Contains("banner YOUR_ADMOB_BANNER_ID hidden", Play.Run("wait 21.5", "tap Home"));
        Assert.Equal("Map", Play.Panel);
    }

    [Fact]
    public void LastLevelCompletesTheGameAndTheMapShowsEveryStageDone()
    {
        // With 29 levels won, Stage6 starts level 30, the last one; winning it gives GAME_COMPLETE
        // instead of LEVEL_WON.
        Play.ToMap(29);
        Play.Run("tap Stage6");
        Assert.Equal(30, GameGlobalVar.PlayingLevel);
        Play.Solve();
        Assert.Equal(GAME_STATES.GAME_COMPLETE, GameGlobalVar.gameState);
        Play.Run("wait 1.5");
        Assert.Equal("GameComplete", Play.Panel);
        Assert.True(PlayerPrefs.GetFloat("BestTime") > 0);

        string shown = Play.Run("tap CompleteHome", "show");
        Assert.Equal("Map", Play.Panel);
        for (int stage = 1; stage <= 6; stage++)
            Assert.Contains("button: Stage" + stage + " Normal", shown);
    }

    [Fact]
    public void EveryFifthResultShowsAVideoWithTheSoundOff()
    {
        Play.ToMap(0);
        Play.Run("tap Stage1");
        // With three results counted, the first loss makes four and shows no video. After Restart,
        // the second loss makes five and plays the video. At 22.2 seconds the panel is up with the
        // volume back at 1.
        GameGlobalVar.resultScreenCount = 3;
        Assert.DoesNotContain("AdColony", Play.Run("wait 21.5", "tap Restart"));
        Assert.Contains("AdColony video in zone YOUR_ADCOLONY_ZONE_ID plays (sound 0)", Play.Run("wait 22.2"));
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("Lost", Play.Panel);
    }

    [Fact]
    public void NoAdsFlagStopsTheAdsAndWinsNoLongerCount()
    {
        Play.ToMap(0);
        PlayerPrefsX.SetBool("dorletor_dino_noads", true);
        Play.Run("tap Stage1");
        // Set to 4 so the win would be the fifth result. With the flag set it plays no video and
        // is not counted; the later loss still raises the count from 4 to 5 and shows no video
        // either.
        GameGlobalVar.resultScreenCount = 4;
        Play.Solve();
        Assert.DoesNotContain("AdColony", Play.Run("wait 2.2"));
        Assert.Equal(4, GameGlobalVar.resultScreenCount);

        Assert.DoesNotContain("AdColony", Play.Run("tap WonNext", "wait 22.2"));
        Assert.Equal(5, GameGlobalVar.resultScreenCount);
    }

    [Fact]
    public void NoAdsPurchaseUnpaidSetsNothingAndAPaidOneSetsTheFlag()
    {
        Play.ToMenu();
        // Tapping NoAds ends unpaid and leaves the flag unset; PurchasePaidForTest completes a
        // paid purchase, which sets the flag.
        Assert.Contains("not paid", Play.Run("tap NoAds"));
        Assert.False(PlayerPrefsX.GetBool("dorletor_dino_noads", false));

        SA_Singleton<AndroidInAppPurchaseManager>.instance.PurchasePaidForTest("dorletor_dino_noads");
        Assert.True(PlayerPrefsX.GetBool("dorletor_dino_noads", false));
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        Play.ToMenu();
        Assert.Contains("open URL: market://details?id=com.privalor.dino", Play.Run("tap Rate"));
    }

    [Fact]
    public void PromotionOpensItsLinkAndCloses()
    {
        Play.ToMenu();
        string opened = Play.Run("tap PromoImage", "show");
        Assert.Contains("open URL: market://details?id=com.privalor.puzzlerobots", opened);
        Assert.Contains("promo: hidden", opened);

        // ShowPromotion(1) brings the promotion back so that its close button can be checked.
        CrossPromotion.Instance.ShowPromotion(1);
        Assert.Contains("promo: shown", Play.Run("show"));
        Assert.Contains("promo: hidden", Play.Run("tap PromoClose", "show"));
    }

    [Fact]
    public void KeyZWritesNumberedScreenshots()
    {
        Play.ToMenu();
        // Each Z press writes the next numbered file, Screen0.png and then Screen1.png, in the
        // working directory; the test deletes both afterwards.
        Play.Run("key Z", "key Z");
        Assert.True(File.Exists("Screen0.png"));
        Assert.True(File.Exists("Screen1.png"));
        File.Delete("Screen0.png");
        File.Delete("Screen1.png");
    }

    [Fact]
    public void MuteSilencesEverySourceAndTheEffectsUntilTappedAgain()
    {
        Play.ToMenu();
        VfxPanel vfx = Play.Game.vfxObj;
        // Mute sets mute on every AudioSource in the scene and stops the effects panel from
        // playing its one-shot clip. lastOneShot stays null because nothing has played one since
        // the menu opened.
        Play.Run("tap Mute");
        AudioSource[] sources = (AudioSource[])Object.FindObjectsOfType(typeof(AudioSource));
        Assert.All(sources, s => Assert.True(s.mute));
        vfx.PlayMuzzleFlashVfx();
        Assert.Null(vfx.soundSfx.lastOneShot);

        Play.Run("tap Mute");
        Assert.All(sources, s => Assert.False(s.mute));
        vfx.PlayMuzzleFlashVfx();
        Assert.Same(vfx.gunClip, vfx.soundSfx.lastOneShot);
    }

    [Fact]
    public void PauseShowsThePanelAndStopsTheClockAndInput()
    {
        Play.ToMap(0);
        // After one second of play Pause opens PausePanel. The timer then stays frozen through two
        // more seconds, and a drag leaves the piece loose.
        Play.Run("tap Stage1", "wait 1", "tap Pause");
        Assert.Equal("PausePanel", Play.Panel);
        float timer = Play.Game.timer;
        JigsawPiece piece = Play.Loose[0];
        Play.Run("wait 2", "drag " + piece.gameObject.name);
        Assert.Equal(timer, Play.Game.timer);
        Assert.False(piece.Placed);
    }
}
