/*
 * Drives the main menu as a player would. Each test calls Play.Fresh to start from a first run
 * with no saved data, then sends text commands such as click, slide and wait. It then checks the
 * active scene, the saved Data values, the audio points and the lines the screen shows. The tests
 * share static state (Game, Data, PlayerPrefs), so each one depends on Fresh clearing it first,
 * and Play's assembly attribute keeps them from running in parallel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PlayButtonLoadsLevelThroughTheLoadingBarKeepingOneLoaderAndAudioSystem()
    {
        Play.Fresh();
        LoadingUI loading = Game.Get<LoadingUI>();
        AudioSystem audio = Game.Get<AudioSystem>();
        // The bar image is fetched before the click so that its fillAmount can be sampled on every
        // frame of the load.
        Image bar = (Image)Make.Get(loading, "_slider");
        Play.Run("click PlayButton");
        // The click itself must fire the Start trigger, before any frame is waited.
        Assert.Contains("Start", ((Animator)Make.Get(loading, "_anim")).triggers);
        List<float> fills = new List<float>();
        // Eight samples are taken, one "wait 0" frame apart. The fill must pass through a partial
        // value and never drop, because sorting the list must leave it unchanged. It must read
        // exactly 1 by the eighth sample, so the load has to finish within seven frames.
        for (int i = 0; i < 8; i++)
        {
            fills.Add(bar.fillAmount);
            Play.Run("wait 0");
        }
        Assert.Contains(fills, f => f > 0f && f < 1f);
        Assert.Equal(fills.OrderBy(f => f), fills);
        Assert.Equal(1f, fills[7]);
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        Assert.Equal("LevelMusic", audio.GetMusicPoint().clip.name);
        // After the scene change only the original loader and audio system may exist: both must
        // survive the load, and the new scene must not add a second copy.
        Assert.Equal(new[] { loading }, UnityEngine.Object.FindObjectsOfType<LoadingUI>());
        Assert.Equal(new[] { audio }, UnityEngine.Object.FindObjectsOfType<AudioSystem>());
    }

    [Fact]
    public void SettingsFadeInUnscaledSaveAndApplyVolumesAndSwitchLanguage()
    {
        Play.Fresh();
        // The panel still fades with Game.pause set, so the fade cannot depend on scaled time.
        // Alpha lies between 0.3 and 0.7 after 0.2 s and reaches 1 after a further 0.3 s.
        Game.pause = true;
        Play.Run("click SettingsButton", "wait 0.2");
        Assert.InRange(Play.Find<CanvasGroup>("Settings").alpha, 0.3f, 0.7f);
        Play.Run("wait 0.3");
        Assert.Equal("Settings: alpha 1.00", Play.Shown("Settings"));
        Game.pause = false;
        // Each slider writes Data and applies at once. The music volume reaches the music point,
        // and moving the sfx slider plays a click on the first sfx point at the new volume.
        Play.Run("slide MusicSlider 0.3", "click SpanishButton", "slide SfxSlider 0.5");
        Assert.Equal(0.3f, Data.music);
        Assert.Equal(0.3f, Game.Get<AudioSystem>().GetMusicPoint().volume);
        Assert.Equal(0.5f, Data.sfx);
        AudioPoint click = Game.Get<AudioSystem>().GetSFXPoint()[0];
        Assert.True(click.isPlaying);
        Assert.Equal(0.5f, click.volume);
        Assert.Equal(1, Data.language);
        Assert.Equal("PlayButtonLabel: text \"Jugar\"", Play.Shown("PlayButtonLabel"));
        Assert.Equal("MusicLabel: text \"Música\"", Play.Shown("MusicLabel"));
        Play.Run("click EnglishButton");
        Assert.Equal("PlayButtonLabel: text \"Play\"", Play.Shown("PlayButtonLabel"));
        Play.Run("click SettingsCloseButton");
        // GameObject.Find only sees active objects, so closing must leave no active Settings
        // panel; reopening it shows the saved slider values.
        Assert.Null(GameObject.Find("Settings"));
        Play.Run("click SettingsButton");
        Assert.Equal("MusicSlider: value 0.30", Play.Shown("MusicSlider"));
        Assert.Equal("SfxSlider: value 0.50", Play.Shown("SfxSlider"));
    }

    [Fact]
    public void NewsElementOpensItsLinkMarksItReadAndTheBadgeRecounts()
    {
        Play.Fresh();
        // The badge starts at two unread items. Opening the first one logs its link and drops the
        // count to 1. The second one opens nothing but is still marked read, which removes the
        // badge and disables the button.
        Assert.Equal("NotificationCount: text \"2\"", Play.Shown("NotificationCount"));
        Play.Run("click NotificationsButton");
        Assert.NotNull(GameObject.Find("NotificationsPanel"));
        Assert.Contains("https://example.com/news1", Play.Log(() => Play.Run("click News1Button")));
        Assert.Equal("NotificationCount: text \"1\"", Play.Shown("NotificationCount"));
        Assert.DoesNotContain("OpenURL", Play.Log(() => Play.Run("click News2Button")));
        Assert.Null(Play.Shown("NotificationBadge"));
        Assert.Contains("not interactable", Play.Shown("NotificationsButton"));
        Play.Run("click NotificationsCloseButton");
        Assert.Null(GameObject.Find("NotificationsPanel"));
    }

    [Fact]
    public void ScratchButtonErasesSavedDataAndSavesVersionKeepButtonOnlyCloses()
    {
        Play.Fresh();
        // Keep only closes the message and leaves the saved data initialized.
        Play.Run("click KeepButton");
        Assert.Null(GameObject.Find("MenuMessage"));
        Assert.True(Data.initialized);
        Play.Fresh();
        // Scratch erases the saved settings, so music reads 0 and initialized is false, but the
        // version is written back straight away.
        Play.Run("click SettingsButton", "slide MusicSlider 0.3", "click ScratchButton");
        Assert.Null(GameObject.Find("MenuMessage"));
        Assert.False(Data.initialized);
        Assert.Equal(0f, Data.music);
        Assert.Equal(Application.version, Data.version);
    }

    [Fact]
    public void PlayAfterStartingFromScratchSavesTheDefaultsAgainAndKeepsTheVersion()
    {
        Play.Fresh();
        // Pressing Play after Scratch saves the defaults again, and music 1 is applied to the
        // playing music point.
        Play.Run("click SettingsButton", "slide MusicSlider 0.3", "click ScratchButton", "click PlayButton", "wait 0.2");
        Assert.True(Data.initialized);
        Assert.Equal(1f, Data.music);
        Assert.Equal(1f, Game.Get<AudioSystem>().GetMusicPoint().volume);
        Assert.Equal(Application.version, Data.version);
    }

    [Fact]
    public void CreditsShowTheCreditsFileAndBackReturnsToMenu()
    {
        Play.Fresh();
        Play.Run("click CreditsButton", "wait 0.2");
        Assert.Equal("Credits", SceneManager.GetActiveScene().name);
        // The credits scene must show the Data/Credits.txt file from the build output word for
        // word.
        string file = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "Credits.txt"));
        Assert.StartsWith("CREDITS", file);
        Assert.Equal(file, Play.Find<Text>("CreditsText").text);
        Play.Run("click BackButton", "wait 0.2");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }
}
