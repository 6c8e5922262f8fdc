/*
 * Checks what the screen shows by driving the game through text commands: the HUD line built from
 * stored values, how the layout changes with the screen's width and height, and the screenshot
 * script writing image files as game time passes. Each test starts its own shell. Values are set
 * directly on the StorageLocal singleton and on scene objects, and then a short wait lets the
 * running scene show them before the assertions read the screen.
 */
using System.IO;
using System.Linq;
using Assets.Scripts.Singleton;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void HudShowsTheCurrentGamesScoreHighScoreSpeedLivesAndClock()
    {
        Shell shell = Harness.Play(1);
        StorageLocal.Instance.Score = 20;
        StorageLocal.Instance.SetHighScoreByNameGame(90, StorageLocal.TypeGame.Tank);
        StorageLocal.Instance._SetSpeedByGame(StorageLocal.TypeGame.Tank, 2);
        StorageLocal.Instance.SetNumberLifeOfPlayer(3);
        // The clock is read before and after the wait, so the test still passes if the minute
        // changes in between.
        string before = System.DateTime.Now.ToShortTimeString();
        shell.Do("wait 0.02");
        string screen = shell.Show();
        Assert.StartsWith("Score: 20  High score: 90  Speed: 2  Lives: 3  Sound:ON  ", screen);
        Assert.Contains(shell.Scene.Hud.lbltime.text, new[] { before, System.DateTime.Now.ToShortTimeString() });
        Assert.Contains("Game: Tank", screen);
    }

    /// <summary>
    /// Only the 1536x2048 shape turns on the black side panels and moves the reset button and the
    /// life panel. The tall 1080x1920 screen and the square 1000x1000 screen give the same layout.
    /// </summary>
    [Theory]
    [InlineData(1080, 1920, false, 387, 205)]
    [InlineData(1536, 2048, true, 457, -95)]
    [InlineData(1000, 1000, false, 387, 205)]
    public void LayoutFollowsTheScreensShape(int width, int height, bool blackPanels, float resetX, float lifeWidth)
    {
        Shell shell = Harness.Start();
        EngineRunner.SetScreen(width, height);
        shell.Do("wait 0.02");
        Control_txt hud = shell.Scene.Hud;
        Assert.Equal(blackPanels, hud.BlackPanelLeft.activeSelf);
        Assert.Equal(blackPanels, hud.BlackPanelRight.activeSelf);
        Assert.Equal(resetX, hud.btnReset.localPosition.x);
        Assert.Equal(lifeWidth, hud.panelLife1.GetComponent<RectTransform>().sizeDelta.x);
    }

    [Fact]
    public void ScreenshotScriptWritesAShotEveryTimechupSecondsOfGameTime()
    {
        Shell shell = Harness.Start();
        string folder = Path.Combine(Path.GetTempPath(), "shots" + System.Guid.NewGuid());
        chupscreen shots = shell.Scene.Shots;
        shots.folder = folder;
        Directory.CreateDirectory(folder);
        // A wait of 10.1 seconds of game time must produce exactly two files. Each file must begin
        // with the four-byte PNG signature.
        shell.Do("wait 10.1");
        string[] files = Directory.GetFiles(folder);
        Assert.Equal(2, files.Length);
        Assert.All(files, f => Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(f).Take(4)));
        // The folder has a unique name and is removed with its contents, so runs don't see each
        // other's shots.
        Directory.Delete(folder, true);
    }
}
