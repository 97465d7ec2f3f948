/*
 * These tests check level loading from the menu buttons, restart, the load latch, quit, and the
 * loading screen, all driven by click messages and frames. The loading screen is observed through
 * its in-scene copy, fading in while the old level stays loaded until the switch.
 */
using UnityEngine;
using Xunit;
using static Game;

public class LevelTests
{
    /// <summary>
    /// Only the copy placed in the scene is found here, never the registered asset.
    /// </summary>
    static LoadingEkrani Screen => Object.FindObjectOfType<LoadingEkrani>();

    [Fact]
    public void EachButtonLoadsItsLevel()
    {
        Start("Menu");
        // Sixty frames are enough for each load to finish and its screen to go. The loop ends back
        // at the Menu.
        foreach (var level in new[] { "City", "Garage", "Snowy", "Valley", "Arena", "Desert", "Menu" }) {
            Run("click LoadLevel" + level, "frames 60");
            Assert.Equal(level, Application.loadedLevelName);
            Assert.Null(Screen);
        }
    }

    [Fact]
    public void RestartReloadsTheCurrentLevelAfresh()
    {
        Start("City");
        // The reloaded wheels show 1.5, not drift's 0.1, so drift did not carry over to the fresh
        // car at rest.
        Run("click DriftAktif", "click LoadLevelRestart", "frames 2");
        Assert.Equal("City", Application.loadedLevelName);
        AssertWheels(1.5f, 0.75f);
    }

    [Fact]
    public void LatchLoadsOnceAndLoadResetsTimeAndAudio()
    {
        Start("Menu");
        Time.timeScale = 0f;
        AudioListener.pause = true;
        // The second click is ignored, and the click itself resets time scale and audio pause.
        Run("click LoadLevelCity", "click LoadLevelSnowy");
        Assert.Equal((1f, false), (Time.timeScale, AudioListener.pause));
        Run("frames 60");
        Assert.Equal("City", Application.loadedLevelName);
    }

    [Fact]
    public void ExitQuits()
    {
        Start("Menu");
        Run("click Exit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void LoadingScreenFadesInBeforeTheSwitchAndIsReused()
    {
        Start("Menu");
        var menu = Object.FindObjectOfType<LoadedLevelJava>().gameObject;
        Run("click LoadLevelCity", "frames 10");
        var screen = Screen;
        Assert.Same(screen.gameObject, screen.panel.gameObject);
        // Ten frames in, the old level is still loaded, the text reads "Loading %090" and alpha is
        // 0.21. By 45 frames alpha is 0.94, and by 55 the City is loaded and the menu object is
        // gone.
        Assert.Equal(("Menu", "Loading %090"), (Application.loadedLevelName, screen.yazi.text));
        Assert.Equal(0.21f, screen.panel.color.a, 2);
        Run("frames 35");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal(0.94f, screen.panel.color.a, 2);
        Run("frames 10");
        Assert.Equal("City", Application.loadedLevelName);
        Assert.Null(Screen);
        Assert.False(menu);
        var car = GameObject.FindGameObjectWithTag("Player");
        // Returning to the menu reuses the same screen instance, and the City car is destroyed.
        Run("click LoadLevelMenu");
        Assert.Same(screen, Screen);
        Run("frames 2");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Null(Screen);
        Assert.False(car);
    }
}
