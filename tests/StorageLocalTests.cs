/*
 * Checks the rules StorageLocal keeps for lives, per-game high scores and per-game speeds. Each
 * test starts from the state Harness.Start leaves, in which the player has two lives.
 * StorageLocal.Instance is then used directly.
 */
using Assets.Scripts.Singleton;
using UnityEngine;
using Xunit;

public class StorageLocalTests
{
    static StorageLocal Fresh()
    {
        Harness.Start();
        return StorageLocal.Instance;
    }

    [Fact]
    public void LivesAreAddedOnlyForAPositiveNumber()
    {
        StorageLocal data = Fresh();
        Assert.Equal(2, data.getNumberLifeOfPlayer());
        // AddLifeToPlayer rejects zero and negative counts by returning false. Only a positive
        // count changes the total, here from 2 to 5.
        Assert.False(data.AddLifeToPlayer(0));
        Assert.False(data.AddLifeToPlayer(-1));
        Assert.True(data.AddLifeToPlayer(3));
        Assert.Equal(5, data.getNumberLifeOfPlayer());
    }

    [Fact]
    public void LivesAreTakenFromOneUpAndNeverDownToZero()
    {
        StorageLocal data = Fresh();
        // Taking as many lives as remain is refused: from 2, taking 2 fails, and from 1, taking 1
        // fails. So this call never brings the count to zero. With 11 lives, taking 1 leaves 10.
        Assert.False(data.SubLifeToPlayer(2));
        Assert.Equal(2, data.getNumberLifeOfPlayer());
        Assert.True(data.SubLifeToPlayer(1));
        Assert.Equal(1, data.getNumberLifeOfPlayer());
        Assert.False(data.SubLifeToPlayer(1));
        data.SetNumberLifeOfPlayer(11);
        Assert.True(data.SubLifeToPlayer(1));
        Assert.Equal(10, data.getNumberLifeOfPlayer());
    }

    [Fact]
    public void HighScoreIsReplacedOnlyByAHigherScoreAndEachGameHasItsOwn()
    {
        StorageLocal data = Fresh();
        data.SetHighScoreByNameGame(50, StorageLocal.TypeGame.Tank);
        data.SetHighScoreByNameGame(40, StorageLocal.TypeGame.Tank);
        Assert.Equal(50, data.GetHighScoreByNameGame(StorageLocal.TypeGame.Tank));
        Assert.Equal(0, data.GetHighScoreByNameGame(StorageLocal.TypeGame.FireFlies));
        // ReturnHighScore names the game by an uppercase string. 60 beats the stored 50, and it
        // ends up in PlayerPrefs under HIGHSCORE_TANK.
        data.ReturnHighScore(60, "TANK");
        Assert.Equal(60, data.GetHighScoreByNameGame(StorageLocal.TypeGame.Tank));
        data._SetSpeedByGame(StorageLocal.TypeGame.Tetris, 4);
        Assert.Equal(0, data._GetSpeedByGame(StorageLocal.TypeGame.BrickShot));
        // SetDefaultSpeedAll overwrites per-game speeds, including the 4 set for Tetris just
        // before.
        data.SetDefaultSpeedAll(1);
        Assert.Equal(1, data._GetSpeedByGame(StorageLocal.TypeGame.Tetris));
        Assert.Equal(60, PlayerPrefs.GetInt("HIGHSCORE_TANK"));
    }
}
