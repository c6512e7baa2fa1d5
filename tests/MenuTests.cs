/*
 * Checks the main menu through the host's text commands: booting lands in the menu scene, panel
 * buttons send open and close triggers to their panels' animators, mode buttons load their scenes,
 * and the reset and quit buttons act. Every test boots first, directly or through Player.Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void GameStartsAtTheMenu()
    {
        Scenes.Boot();
        Assert.Equal(SceneTags.menuScene, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("button PlayModeSelect_btn", Host.Look());
    }

    [Fact]
    public void PanelButtonsOpenAndCloseTheirPanels()
    {
        Scenes.Boot();
        Host.Run("click PlayModeSelect_btn");
        Host.Run("click ReturnToMenu_btn_playSelect");
        Host.Run("click TakeSurvey_btn");
        Host.Run("click ReturnToMenu_btn_takeSurvey");
        // Each Animator keeps its triggers in order, so each list must hold exactly one open then
        // one close, untouched by the other panel's clicks.
        Assert.Equal(new[] { "OpenPanel", "ClosePanel" }, GameObject.Find("PlayGame_panel").GetComponent<Animator>().triggers);
        Assert.Equal(new[] { "OpenPanel", "ClosePanel" }, GameObject.Find("TakeSurvey_panel").GetComponent<Animator>().triggers);
    }

    [Theory]
    [InlineData("HuntMode_btn", 1)]
    [InlineData("InfiniteMode_btn", 2)]
    public void ModeButtonsLoadTheirScene(string button, int scene)
    {
        Player.Start(button);
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(GameObject.Find("GloveBox"));
    }

    [Fact]
    public void ResetButtonZeroesTheHighScore()
    {
        Scenes.Boot();
        PlayerPrefs.SetInt(PlayerPrefsName.highScore, 7);
        Host.Run("click ResetGame_btn");
        // The default of -1 makes a missing key fail the test, so only a stored zero passes.
        Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsName.highScore, -1));
    }

    [Fact]
    public void QuitButtonEndsTheProgram()
    {
        Scenes.Boot();
        Host.quit = false;
        Host.Run("click QuitGame_btn");
        Assert.True(Host.quit);
    }
}
