/*
 * Walks the game menu: the first press only wakes it at index 0, and "next" and "prev" step
 * through seven games and wrap at both ends. Each index shows its own preview effect and sets the
 * storage game type, and the head-up display shows that game's stored high score and speed. Accept
 * switches on only the chosen game, stops the menu music, hides the banner and the control
 * buttons.
 */
using Assets.Scripts.Singleton;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void FirstPressWakesMenuThenNextAndPrevWalkAndWrap()
    {
        Shell shell = Harness.Start();
        ManageAllGame menu = shell.Scene.Menu;
        shell.Do("next");
        Assert.True(menu.Started);
        Assert.Equal(0, menu._index);
        Assert.True(menu.EffRacingCars.activeSelf);
        // From 0, "prev" wraps to 6, which is Tetris. Two "next" presses go 6, 0, 1, which is
        // Tank.
        shell.Do("prev");
        Assert.Equal(6, menu._index);
        Assert.True(menu.EffTetrisEffect.activeSelf);
        Assert.False(menu.EffRacingCars.activeSelf);
        Assert.Equal(StorageLocal.TypeGame.Tetris, StorageLocal.Instance._type);
        shell.Do("next");
        shell.Do("next");
        Assert.Equal(1, menu._index);
        Assert.True(menu.EffTank.activeSelf);
    }

    [Fact]
    public void PreviewShowsThatGamesHighScoreAndSpeed()
    {
        Shell shell = Harness.Start();
        // Tank is index 1, so two presses (wake, then one step) show its stored 70 and 3.
        StorageLocal.Instance._SetHighScoreByNameGame(StorageLocal.TypeGame.Tank, 70);
        StorageLocal.Instance._SetSpeedByGame(StorageLocal.TypeGame.Tank, 3);
        shell.Do("next");
        shell.Do("next");
        Assert.Equal("70", shell.Scene.Hud.HighScore.text);
        Assert.Equal("3", shell.Scene.Hud.Speed.text);
    }

    [Fact]
    public void AcceptLaunchesOnlyTheChosenGame()
    {
        Shell shell = Harness.Start(new[] { "next", "next", "accept", "wait 0.1" });
        Scene scene = shell.Scene;
        Assert.True(scene.TankGame.activeSelf);
        foreach (GameObject other in new[] { scene.RacingCars, scene.SnakeHunterGame, scene.CrossTheRoad, scene.BrickShot, scene.FireFliesGame, scene.Tetris })
            Assert.False(other.activeSelf);
        Assert.Null(SoundManager.Music);
        Assert.False(AdsManager.Instance.BannerShown);
        Assert.False(scene.BtnControl.activeSelf);
        Assert.Empty(EngineRunner.Errors);
    }
}
