/*
 * Unit tests that build each game script on a fresh GameObject through a shared helper and then
 * drive it with simulated time or direct calls. Each test resets the engine first, so state from
 * one test does not carry into the next. Components that a script needs are added before the
 * script itself, and the script's fields are filled in while the scene is still being built.
 */
using System;
using System.IO;
using System.Linq;
using RALVIBEX.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game's scripts that work on their own, each built as a scene would hold it.</summary>
public class ScriptTests
{
    /// <summary>
    /// Resets the engine, then builds one object named after the script type. The `before` callback
    /// runs ahead of AddComponent so that components such as Image or AudioSource already exist
    /// when the script is attached. The `setUp` callback runs after AddComponent, still inside the
    /// Build callback.
    /// </summary>
    static T Build<T>(Action<GameObject> before = null, Action<T> setUp = null) where T : MonoBehaviour, new()
    {
        T script = null;
        Engine.Reset();
        Engine.Build(() =>
        {
            GameObject go = new GameObject(typeof(T).Name);
            before?.Invoke(go);
            script = go.AddComponent<T>();
            setUp?.Invoke(script);
        });
        return script;
    }

    [Fact]
    public void TimerCountsDownFromMaxAndStopsAtZero()
    {
        Timer timer = Build<Timer>();
        // The limit is set after Build, so the countdown starts from 2 seconds once
        // StartStopTimer(true) is called.
        timer.maxTimeinSecs = 2;
        timer.StartStopTimer(true);
        Play.Run("wait 1");
        Assert.InRange(timer.resultTime, 0.9, 1.1);
        Assert.True(timer.isDownTimerRunning);

        // The total wait is now 2.5 seconds, past the 2-second limit, so the remaining time should
        // be clamped at 0. accumulatedTime is still expected to be near 2.5.
        Play.Run("wait 1.5");
        Assert.Equal(0.0, timer.resultTime);
        Assert.False(timer.isDownTimerRunning);
        Assert.InRange(timer.accumulatedTime, 2.4f, 2.6f);
    }

    [Fact]
    public void KnuthShuffleReordersTheSameItemsInPlace()
    {
        int[] items = Enumerable.Range(1, 30).ToArray();
        int[] shuffled = MathUtils.KnuthShuffle(items);
        Assert.Same(items, shuffled);
        Assert.Equal(Enumerable.Range(1, 30), shuffled.OrderBy(i => i));
        // With 30 items, the chance that a shuffle leaves them in their original order is
        // negligible.
        Assert.NotEqual(Enumerable.Range(1, 30), shuffled);
    }

    [Fact]
    public void RegenerationButtonDrainsEachSecondAndStopRefills()
    {
        RegenerationBtn button = Build<RegenerationBtn>(go => go.AddComponent<Image>(), b =>
        {
            b.fillRate = 4;
            b.colorGrad = new Gradient { colorKeys = new[] { new GradientColorKey(new Color(1, 0, 0), 0), new GradientColorKey(new Color(0, 1, 0), 1) } };
        });
        Image image = button.GetComponent<Image>();
        // Lets the scene run briefly before regeneration starts, so the first check compares
        // against a full bar.
        Play.Run("wait 0.02");
        button.StartRegenration();
        Assert.Equal(1f, image.fillAmount);

        // With fillRate 4, each second removes 1/4 of the bar: 1 becomes 0.75, then 0.5. The
        // colour follows the red-to-green gradient at the same point, so at 0.75 green is 0.75 and
        // red is 0.25.
        Play.Run("wait 1");
        Assert.Equal(0.75f, image.fillAmount, 3);
        Assert.Equal(0.75f, image.color.g, 3);
        Assert.Equal(0.25f, image.color.r, 3);
        Play.Run("wait 1");
        Assert.Equal(0.5f, image.fillAmount, 3);

        button.StopRegeneration();
        Assert.Equal(1f, image.fillAmount);
        Assert.False(button.isRegenrating);
    }

    [Fact]
    public void SoundTrackPlaysOneOfTheFirstThreeThenGameOver()
    {
        AudioClip[] tracks = { new AudioClip("Track1"), new AudioClip("Track2"), new AudioClip("Track3"), new AudioClip("Track4") };
        PickSoundTrack pick = Build<PickSoundTrack>(go => go.AddComponent<AudioSource>(), p =>
        {
            p.m_bgTracks = tracks;
            p.m_GameOver = new AudioClip("GameOver");
        });
        AudioSource source = pick.GetComponent<AudioSource>();
        // Only the first three tracks are valid choices; the fourth must never be picked at start.
        Assert.Contains(source.clip, tracks.Take(3));
        Assert.True(source.isPlaying);

        pick.ChangeToGameOver();
        Assert.Same(pick.m_GameOver, source.clip);
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void PlayAgainEventReachesSubscribersAndNoneIsNoError()
    {
        // Raises the event while nobody is subscribed; the test fails if this throws.
        EventManager.OnEventPlayAgain();
        int raised = 0;
        DelegateMethod handler = () => raised++;
        EventManager.EventPlayAgain += handler;
        EventManager.OnEventPlayAgain();
        // Removes the handler so the static event holds no subscriber from this test.
        EventManager.EventPlayAgain -= handler;
        Assert.Equal(1, raised);
    }

    [Fact]
    public void AdHelpersCacheOnAMissAndShowWhatIsCached()
    {
        Build<CustomChartboost>();
        // The first request misses and only caches the ad; the second call shows it. Afterwards
        // the cache is empty again, and the sound volume ends back at 1.
        Assert.False(CustomChartboost.ShowVideoReward("test_reward"));
        string shown = Play.Output(() => Assert.True(CustomChartboost.ShowVideoReward("test_reward")));
        Assert.Contains("rewarded video at test_reward plays (sound 0)", shown);
        Assert.Equal(1, AudioListener.volume);
        Assert.False(CustomChartboost.HasVideoReward("test_reward"));

        Assert.False(CustomChartboost.HasInterstitial("test_interstitial"));
        Assert.True(CustomChartboost.HasInterstitial("test_interstitial"));
        shown = Play.Output(() => CustomChartboost.ShowInterstitial("test_interstitial"));
        Assert.Contains("interstitial at test_interstitial plays (sound 0)", shown);
        Assert.False(CustomChartboost.isInterstitialVisible);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void LevelTableLoadsThirtyLevelsWithTheirPictures()
    {
        // Reads Levels.xml from the test's output directory and hands its text to the script
        // before the level table is built.
        LevelManager levels = Build<LevelManager>(null, l => l.LevelDatabase = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Levels.xml"))));
        Assert.Equal(Enumerable.Range(1, 30), levels.levelTypes.Select(l => l.level_no));

        LevelType first = levels.GetLevelData(1);
        Assert.Equal((20, 2, "Puzzles/Level1", "20Sec_Puzzle", "MuzzleFlash"), (first.level_completion_time, first.missing_pieces, first.image_path, first.specific_sound_name, first.specific_vfx_name));
        LevelType last = levels.GetLevelData(30);
        Assert.Equal((10, 6, "10Sec_Puzzle", "Helicopter"), (last.level_completion_time, last.missing_pieces, last.specific_sound_name, last.specific_vfx_name));
        Assert.All(levels.levelTypes, l => Assert.IsType<Texture2D>(Resources.Load(l.image_path)));
    }
}
