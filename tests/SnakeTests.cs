using Assets.Scripts.Singleton;
using UnityEngine;
using Xunit;

public class SnakeTests
{
    static GameObject Head => GameObject.Find("GameController").GetComponent<GameController>().Head;
    static Vector3 HeadAt => Head.transform.position;
    static GameObject[] Body => GameObject.FindGameObjectsWithTag("Snake");
    static GameObject[] Food => GameObject.FindGameObjectsWithTag("Food");

    /// <summary>Waits out the head's step, then turns it with key for exactly one step.</summary>
    static void Step(Shell shell, string key)
    {
        Finish(shell);
        shell.Do(key);
        shell.Do("wait 0.02");
        Finish(shell);
    }

    static void Finish(Shell shell)
    {
        while (Head.GetComponent<GridtoMove>().isMoving) shell.Do("wait 0.02");
    }

    /// <summary>Into the game heading up, whatever heading an earlier game left: a sideways step can't be straight back
    /// from up, nor up from sideways. By then the body has grown to its two segments.</summary>
    static Shell PlayHeadingUp()
    {
        Shell shell = Harness.Play(2);
        Park();
        Step(shell, "left");
        for (int i = 0; i < 2; i++) Step(shell, "up");
        Assert.Equal(2, Body.Length);
        return shell;
    }

    /// <summary>Food, random as it is, is kept out of the head's way in the corner.</summary>
    static void Park() => Food[0].transform.position = Vector3.zero;

    /// <summary>Feeds the head at rest, and lets it make its next step; the new food must be on a free cell of the field.</summary>
    static void Eat(Shell shell)
    {
        Finish(shell);
        Food[0].transform.position = HeadAt;
        shell.Do("wait 0.02");
        Vector3 food = Assert.Single(Food).transform.position;
        Assert.InRange(food.x, 0, 9);
        Assert.InRange(food.y, 0, 15);
        Assert.True((food - HeadAt).magnitude > 0.9f);
        foreach (GameObject segment in Body) Assert.NotEqual(segment.transform.position, food);
        Park();
        Finish(shell);
    }

    static void AssertNewRound(Shell shell)
    {
        GridtoMove grid = Head.GetComponent<GridtoMove>();
        for (int i = 0; i < 150 && !grid.enabled; i++) shell.Do("wait 0.02");
        Assert.True((HeadAt - new Vector3(5, 8, 0)).magnitude < 0.5f);
        Assert.Empty(Body);
        Assert.Single(Food);
        Assert.Empty(EngineRunner.Errors);
    }

    [Fact]
    public void PlayedFromTheMenuItRunsOnTurnsEatsAndDiesAtTheWall()
    {
        Shell shell = PlayHeadingUp();
        float y = HeadAt.y;
        shell.Do("down");
        shell.Do("wait 0.72");
        Assert.True(HeadAt.y > y + 1.5f);
        Eat(shell);
        Assert.Equal(3, Body.Length);
        Assert.Contains("Score: 10  High score: 10  Speed: 1  Lives: 2", shell.Show());
        shell.Do("wait 1.5");
        Assert.False(Head.GetComponent<GridtoMove>().enabled);
        Assert.Contains("Open: EffectDeath", shell.Show());
        AssertNewRound(shell);
        Assert.Contains("Lives: 1", shell.Show());
    }

    [Fact]
    public void EatingGrowsByOneScoresAndPutsNewFoodOnAFreeCell()
    {
        Shell shell = PlayHeadingUp();
        for (int eaten = 1; eaten <= 3; eaten++)
        {
            Eat(shell);
            Assert.Equal(2 + eaten, Body.Length);
            Assert.Equal(10 * eaten, StorageLocal.Instance.Score);
            Assert.Equal(10 * eaten, StorageLocal.Instance.GetHighScoreByNameGame(StorageLocal.TypeGame.SnakeHunter));
        }
    }

    [Fact]
    public void SpeedLevelRisesEveryFiftyPoints()
    {
        Shell shell = PlayHeadingUp();
        StorageLocal.Instance.Score = 40;
        Eat(shell);
        Assert.Contains("Score: 50  High score: 50  Speed: 2", shell.Show());
        Assert.Equal(4, Head.GetComponent<GridtoMove>().moveSpeed);
    }

    [Fact]
    public void TheTailMovesOnButRunningIntoTheBodyIsADeath()
    {
        Shell shell = PlayHeadingUp();
        foreach (string key in new[] { "right", "down", "left" }) Step(shell, key);
        Assert.True(Head.GetComponent<GridtoMove>().enabled);
        Step(shell, "up");
        Eat(shell);
        // With three segments the head follows the tail into the cell that the tail leaves on the same step.
        foreach (string key in new[] { "right", "down", "left" }) Step(shell, key);
        Assert.True(Head.GetComponent<GridtoMove>().enabled);
        Step(shell, "up");
        Eat(shell);
        foreach (string key in new[] { "right", "down", "left" }) Step(shell, key);
        Assert.False(Head.GetComponent<GridtoMove>().enabled);
        AssertNewRound(shell);
        Assert.Contains("Lives: 1", shell.Show());
    }

    [Fact]
    public void LeavingDuringADeathLeavesNoFoodInTheNextGame()
    {
        Shell shell = PlayHeadingUp();
        while (Head.GetComponent<GridtoMove>().enabled) shell.Do("wait 0.1");
        foreach (string c in new[] { "wait 0.9", "menu", "next", "accept", "wait 3" }) shell.Do(c);
        Assert.Contains("Game: Racing Cars", shell.Show());
        Assert.Empty(Food);
    }

    [Fact]
    public void LeavingClearsBodyAndFoodAndEnteringAgainStartsClean()
    {
        Shell shell = PlayHeadingUp();
        Eat(shell);
        shell.Do("menu");
        Assert.Empty(Body);
        Assert.Empty(Food);
        Snake.hit?.Invoke("Food");
        Assert.Equal(0, StorageLocal.Instance.Score);
        foreach (string c in new[] { "next", "next", "next", "accept" }) shell.Do(c);
        AssertNewRound(shell);
        Assert.Contains("Score: 0  High score: 10  Speed: 1  Lives: 2", shell.Show());
    }
}
