/*
 * Plays the scene through the text lines a player would type, one job per test, and checks the
 * objects, components, PlayerPrefs, audio volume and time scale that result. Each test starts from
 * the fresh scene and cleared PlayerPrefs that SceneTest sets up, so settings meant to be read at
 * start are written first and then RestartButton rebuilds the scene to load them. Type returns
 * just the output printed during that call, and the sound, force, ad and store checks search that
 * output.
 */
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of shared/JOBS.md, run as a player runs it.</summary>
public class JobTests : SceneTest
{
    [Fact]
    public void MenuStartRestoresTheSavedSettings()
    {
        // The constructor built the scene before these prefs existed, so only the RestartButton
        // rebuild loads them: the menu is muted, the camera is Menu.Blue, the ball wears
        // Materials[2], BlueB, PurpleB and NoAds are disabled and Lock is hidden.
        PlayerPrefs.SetInt("Sound", 0);
        PlayerPrefs.SetInt("Background", 2);
        PlayerPrefs.SetInt("BlueBackground", 1);
        PlayerPrefs.SetInt("Skin", 3);
        PlayerPrefs.SetInt("No ads", 1);
        Type("RestartButton");
        Assert.True(Find("SoundButtonMute").activeSelf);
        Assert.False(Find("SoundButtonOn").activeSelf);
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Get<Camera>("Camera").backgroundColor == Menu.Blue);
        Assert.False(Get<Button>("BlueB").interactable);
        Assert.Same(Menu.Materials[2], Get<MeshRenderer>("Player").material);
        Assert.False(Get<Button>("PurpleB").interactable);
        Assert.False(Find("Lock").activeSelf);
        Assert.False(Get<Button>("NoAds").interactable);
        Assert.True(Get<Animator>("HandAnimator").GetBool("Begin"));
        Assert.True(Get<Animator>("BallAnimator").GetBool("Begin"));
        Assert.True(Get<Rigidbody>("Player").isKinematic);
    }

    [Fact]
    public void MenuTakesTheSpritesOfTheSystemLanguage()
    {
        // The UI culture is global and the tests share it one after another, so the old culture is
        // saved here and put back in the finally block.
        var culture = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            Type("RestartButton");
            Assert.Same(Menu.Localization[12], Get<Image>("ColorMenu").sprite);
            Assert.Same(Menu.Localization[74], Get<Image>("Endless").sprite);
            CultureInfo.CurrentUICulture = new CultureInfo("it-IT");
            Type("RestartButton");
            // For it-IT the image keeps the sprite named ColorMenu, so that culture is expected to
            // leave the default sprite in place.
            Assert.Equal("ColorMenu", Get<Image>("ColorMenu").sprite.name);
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }

    [Fact]
    public void PlayStartsTheRun()
    {
        Type("PlayButton");
        Assert.True(Get<Animator>("MenuAnimator").GetBool("Reverse"));
        Assert.True(Find("Points").activeSelf);
        Assert.False(Get<Rigidbody>("Player").isKinematic);
        Assert.Equal(1.5f, Time.timeScale);
        Assert.False(Find("hand").activeSelf);
        // Right after play the colour menu is still active; it is hidden only once 0.3 seconds
        // have passed.
        Assert.True(Find("ColorMenu").activeSelf);
        Type("wait 0.3");
        Assert.False(Find("ColorMenu").activeSelf);
    }

    [Fact]
    public void SoundGoesOffAndOn()
    {
        Type("SoundButtonOnFunction");
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Find("SoundButtonMute").activeSelf);
        // The default of 1 passed to GetInt makes this check fail unless muting really stored
        // Sound as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
        Type("SoundButtonMuteFunction");
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(Find("SoundButtonOn").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
    }

    [Fact]
    public void ColourMenuOpensAndCloses()
    {
        // No restart follows this pref, so the locks are read when the colour menu opens: with
        // BlueBackground owned, Lock is hidden while Lock1 still shows.
        PlayerPrefs.SetInt("BlueBackground", 1);
        Type("ColorButton");
        Assert.True(Find("ColorMenu").activeSelf);
        Assert.False(Find("Lock").activeSelf);
        Assert.True(Find("Lock1").activeSelf);
        Assert.False(Get<Button>("PinKB").interactable);
        Type("OKButton2");
        Assert.False(Get<Animator>("MenuAnimator").GetBool("Reverse"));
        Type("OKButton", "wait 0.6");
        Assert.False(Find("ColorMenu").activeSelf);
        Assert.True(Find("hand").activeSelf);
        Assert.True(Get<Animator>("HandAnimator").GetBool("Begin"));
    }

    [Fact]
    public void BackgroundColourChanges()
    {
        // Owning yellow lets YellowColor apply: the camera turns Menu.Yellow, its button is
        // disabled, PinKB becomes usable again and Background is saved as 3.
        PlayerPrefs.SetInt("YellowBackground", 1);
        Type("ColorButton", "YellowColor");
        Assert.True(Get<Camera>("Camera").backgroundColor == Menu.Yellow);
        Assert.False(Get<Button>("YellowB").interactable);
        Assert.True(Get<Button>("PinKB").interactable);
        Assert.Equal(3, PlayerPrefs.GetInt("Background"));
        Type("DarklightChange");
        Assert.True(Get<Camera>("Camera").backgroundColor == new Color32(61, 61, 61, 255));
        Assert.True(Get<MeshRenderer>("Cylinder").material.color == new Color32(0, 0, 0, 255));
        Assert.Equal(5, PlayerPrefs.GetInt("Background"));
    }

    [Fact]
    public void LockedBackgroundShowsItsLockPanel()
    {
        // Nothing is owned, so choosing blue leaves the camera at Menu.Pink and opens LockLevel1
        // with its Pressed animation; LockScreen1 closes it after 0.3 seconds.
        Type("ColorButton", "BlueColor", "BlueBackgroundLock");
        Assert.True(Get<Camera>("Camera").backgroundColor == Menu.Pink);
        Assert.True(Find("LockLevel1").activeSelf);
        Assert.True(Get<Animator>("LockAnimator").GetBool("Pressed"));
        Type("LockScreen1", "wait 0.3");
        Assert.False(Find("LockLevel1").activeSelf);
    }

    [Fact]
    public void SkinChanges()
    {
        Type("PurpleSkin");
        Assert.Same(Menu.Materials[2], Get<MeshRenderer>("Player").material);
        Assert.Same(Menu.Materials[6], Get<TrailRenderer>("Player").material);
        Assert.False(Get<Button>("PurpleB").interactable);
        Assert.True(Get<Button>("RedB").interactable);
        Assert.Equal(3, PlayerPrefs.GetInt("Skin"));
        Assert.Equal("Purple", PlayerPrefs.GetString("Particles"));
    }

    [Fact]
    public void GameModeSwitches()
    {
        // Background 4 is saved and loaded before the switch, so levels mode is seen to override
        // it with Menu.Pink and Materials[1] and to disable the colour menu.
        PlayerPrefs.SetInt("Background", 4);
        Type("RestartButton", "LevelsButton");
        Assert.True(Get<Camera>("Camera").backgroundColor == Menu.Pink);
        Assert.Same(Menu.Materials[1], Get<MeshRenderer>("Player").material);
        Assert.False(Get<Button>("ColorMenuButton").interactable);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelsMode"));
        // Back in endless mode the default of 1 makes the last check prove that LevelsMode was
        // written as 0.
        Type("EndlessMode");
        Assert.True(Get<Camera>("Camera").backgroundColor == Menu.Green);
        Assert.True(Get<Button>("ColorMenuButton").interactable);
        Assert.Equal(0, PlayerPrefs.GetInt("LevelsMode", 1));
    }

    [Fact]
    public void BallBouncesOnAPlatform()
    {
        var tower = Find("Scene").transform;
        // One landing scores 10, plays the jump clip, pushes the ball up with a force of 1200,
        // adds a second pack to the tower, raises the time scale from 1.5 to 1.55 and turns on the
        // wind zone.
        var screen = Type("PlayButton", "land");
        Assert.Equal("10", Get<TextMeshProUGUI>("Points").text);
        Assert.Contains("sound JumpSoundClip", screen);
        Assert.Contains("force (0.00, 1200.00, 0.00) on Player", screen);
        Assert.Equal(2, tower.childCount);
        Assert.Equal(1.55f, Time.timeScale, 3);
        Assert.True(Find("Windzone").activeSelf);
        Type("wait 2.1");
        Assert.Equal(1, tower.childCount);
        Assert.True(tower.position.y < 0f);
    }

    [Fact]
    public void SwipeSteersTheBallAfterTheFirstLanding()
    {
        var ball = Find("Player").transform;
        // Before the first landing a swipe of 100 leaves the ball at x 5; after one landing the
        // same swipe moves it to 3, a shift of 2 toward lower x.
        Type("PlayButton", "swipe 100");
        Assert.Equal(5f, ball.position.x);
        Type("land", "swipe 100");
        Assert.Equal(3f, ball.position.x, 3);
    }

    [Fact]
    public void EachLevelFiresOnceWithItsSpeedColoursMaterialsAndDeathEffect()
    {
        Color[] backgrounds =
        {
            new Color32(104, 156, 195, 255), new Color32(234, 190, 68, 255), new Color32(173, 200, 99, 255), new Color32(200, 40, 40, 255),
            new Color32(124, 72, 135, 255), new Color32(88, 108, 125, 255), new Color32(95, 191, 195, 255), new Color32(255, 125, 93, 255),
        };
        string[] effects = { "White", "Purple", "Blue", "Black", "Orange", "DarkBlue", "DarkPurple", "Red" };
        // Levels at index 4 and 5 both show Level5, so the eight levels use seven banners.
        int[] banners = { 1, 2, 3, 4, 5, 5, 6, 7 };
        var controller = Get<PlayerController>("Player");
        Type("LevelsButton", "PlayButton");
        // Each pass lands 50 times and expects the level-up sound exactly once in that block.
        for (int level = 0; level < 8; level++)
        {
            var screen = Land(50);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(screen, "sound LevelUpAudio"));
            // The time scale rises by 0.5 per level: 2.0 after the first, 3.5 after the fourth
            // (index 3) and 5.5 after the eighth.
            Assert.Equal(2f + level * 0.5f, Time.timeScale);
            Assert.True(Get<Camera>("Camera").backgroundColor == backgrounds[level]);
            // The mesh takes Materials[level] and the trail Materials[level + 8], so the
            // controller needs at least sixteen materials.
            Assert.Same(controller.Materials[level], Get<MeshRenderer>("Player").material);
            Assert.Same(controller.Materials[level + 8], Get<TrailRenderer>("Player").material);
            Assert.Equal(effects[level], PlayerPrefs.GetString("Particles"));
            Assert.True(Find("Level" + banners[level]).activeSelf);
            Assert.True(Get<Animator>("Level" + banners[level] + "Anim").GetBool("level"));
        }
        Assert.Equal(1, PlayerPrefs.GetInt("BlueBackground"));
        Assert.Equal(1, PlayerPrefs.GetInt("YellowBackground"));
        Assert.Equal(1, PlayerPrefs.GetInt("GreenBackground"));
        Assert.False(Find("Level6").activeSelf);
    }

    [Fact]
    public void DeathShowsTheGameOverMenuAndSavesTheBest()
    {
        // Two landings give 20 points before the fall, and that is the best score saved and shown
        // in HiScoreGO.
        var screen = Type("PlayButton", "land", "land", "fall");
        Assert.True(Find("UI").activeSelf);
        Assert.True(Get<Animator>("GameOverMenu").GetBool("GameOver"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("sound DeathSound", screen);
        Assert.False(Find("Windzone").activeInHierarchy);
        Assert.Equal(20, PlayerPrefs.GetInt("High Score"));
        Assert.Equal("20", Get<TextMeshProUGUI>("HiScoreGO").text);
        Assert.True(Find("HiScoreGO").activeSelf);
        Assert.False(Find("Player").activeSelf);
        Assert.True(Find("Particles[1]").activeSelf);
        Assert.Contains("saved Ads", screen);
    }

    [Fact]
    public void RestartBuildsTheSceneAnewAndKeepsTheSaved()
    {
        var canvas = Find("Canvas");
        Type("SoundButtonOnFunction", "PlayButton", "land", "fall", "RestartButton");
        Assert.NotSame(canvas, Find("Canvas"));
        Assert.True(Find("SoundButtonMute").activeSelf);
        Assert.Equal(10, PlayerPrefs.GetInt("High Score"));
        Assert.True(Get<Rigidbody>("Player").isKinematic);
        Assert.Equal("", Get<TextMeshProUGUI>("Points").text);
    }

    [Fact]
    public void AnAdShowsOnceOnEveryFifthDeath()
    {
        var deathsWithAnAd = new System.Collections.Generic.List<int>();
        for (int death = 0; death < 10; death++)
        {
            var screen = Type("PlayButton", "fall", "wait 0.5", "RestartButton");
            if (screen.Contains("ad shown: video")) deathsWithAnAd.Add(death);
            // IndexOf equals LastIndexOf when "ad shown" appears at most once, and also when it is
            // absent and both return -1.
            Assert.True(screen.IndexOf("ad shown") == screen.LastIndexOf("ad shown"));
        }
        // Ten deaths must bring exactly two video ads, five deaths apart, whichever death the
        // first one falls on.
        Assert.Equal(2, deathsWithAnAd.Count);
        Assert.Equal(5, deathsWithAnAd[1] - deathsWithAnAd[0]);
    }

    [Fact]
    public void NoAdsPurchaseIsRefusedByTheStore()
    {
        // With the store the scene sets up, the request for Noads changes nothing: the button
        // stays usable and No ads stays 0.
        var screen = Type("BuyNonConsumable 0", "wait 0.1");
        Assert.Contains("store asked for Noads", screen);
        Assert.True(Get<Button>("NoAds").interactable);
        Assert.Equal(0, PlayerPrefs.GetInt("No ads"));
    }
}
