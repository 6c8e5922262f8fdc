/*
 * Drives Brick Shot, entered at menu index 4, through its paddle, ball, brick sets, misses and
 * clears, and checks the scene objects, the shell's text screen and the stored score. Play must
 * run first in each test, because it stores the new scene in the static field that Bricks, Place
 * and the property helpers read. Place sets the ball's cell and heading directly, so a test can
 * set up a collision and step the engine a known time, with shell "wait" commands or
 * EngineRunner.Run. Several tests end by requiring EngineRunner.Errors to be empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using D = BS_Ball._MoveDirection;

public class BrickShotTests
{
    /// <summary>
    /// Shared between tests. This works because the harness assembly turns off test
    /// parallelization, so only one scene exists at a time.
    /// </summary>
    static Scene scene;

    static Shell Play()
    {
        Shell shell = Harness.Play(4);
        scene = shell.Scene;
        return shell;
    }

    /// <summary>
    /// Returns every child of the set in child order, active or not, so an index names the same
    /// brick for the whole test; set 0 has 12 of them.
    /// </summary>
    static GameObject[] Bricks(int set)
    {
        Transform s = scene.BrickSets._ListObj[set].transform;
        return Enumerable.Range(0, s.childCount).Select(i => s.GetChild(i).gameObject).ToArray();
    }

    /// <summary>From the game through the menu into Brick Shot again.</summary>
    static void PlayAgain(Shell shell)
    {
        // Menu puts the menu to sleep. The first "next" wakes it at index 0, and four more reach
        // index 4, which is Brick Shot again.
        foreach (string c in new[] { "menu", "next", "next", "next", "next", "next", "accept", "wait 0.1" }) shell.Do(c);
    }

    /// <summary>Puts the ball at rest at (x, y), heading d.</summary>
    static void Place(float x, float y, D d)
    {
        // The ball is off while it is moved and on again before Move sets the heading. Heading is
        // set last, so the ball starts from (x, y) with that direction.
        scene.BrickBall.gameObject.SetActive(false);
        scene.BrickBall.transform.position = new Vector3(x, y, 0);
        scene.BrickBall.gameObject.SetActive(true);
        scene.BrickBall.Move(d);
    }

    /// <summary>
    /// Checks the four flags in this fixed order and gives isStop when none is set.
    /// </summary>
    static D Heading(BS_Ball b) => b.isleftUp ? D.isleftUp : b.isrightUp ? D.isrightUp : b.isLeftDown ? D.isLeftDown : b.isrightDown ? D.isrightDown : D.isStop;

    static int Score => Assets.Scripts.Singleton.StorageLocal.Instance.Score;

    [Fact]
    public void PlayedFromTheMenuTheBallLeavesThePaddleHitsBricksFasterWithFireAndLeavingStartsClean()
    {
        // The ball leaves the paddle within 0.4 s (y above 1). After fire, moveSpeed is 30,
        // against 4 at the start of a game. After two more seconds the score is no longer "0", and
        // playing again starts at score 0 with every brick of set 0 active.
        Shell shell = Play();
        Assert.Contains("Game: Brick Shot", shell.Show());
        Assert.Contains("..######..", shell.Show());
        shell.Do("wait 0.4");
        Assert.True(scene.BrickBall.transform.position.y > 1);
        shell.Do("fire");
        shell.Do("wait 0.1");
        Assert.Equal(30, scene.BrickBall.GetComponent<GridtoMove>().moveSpeed);
        shell.Do("fire");
        shell.Do("wait 2");
        Assert.NotEqual("0", scene.Hud.Score.text);
        PlayAgain(shell);
        Assert.StartsWith("Score: 0 ", shell.Show());
        Assert.All(Bricks(0), b => Assert.True(b.activeSelf));
        Assert.Empty(EngineRunner.Errors);
    }

    /// <summary>
    /// The brick lies one cell from the ball in direction (dx, dy), since the ball is placed at the
    /// brick minus that offset. For example, (1, -1) while heading isrightDown meets the brick,
    /// turns the ball to isleftUp and scores 5. The same offset while heading isLeftDown moves away
    /// from it, so nothing changes.
    /// </summary>
    [Theory]
    [InlineData(-1, 0, D.isleftUp, D.isrightUp, true)]
    [InlineData(1, 0, D.isrightUp, D.isleftUp, true)]
    [InlineData(0, 1, D.isrightUp, D.isrightDown, true)]
    [InlineData(0, -1, D.isrightDown, D.isLeftDown, true)]
    [InlineData(1, -1, D.isrightDown, D.isleftUp, true)]
    [InlineData(1, -1, D.isLeftDown, D.isLeftDown, false)]
    [InlineData(-1, -1, D.isLeftDown, D.isrightUp, true)]
    [InlineData(-1, 1, D.isleftUp, D.isrightDown, true)]
    [InlineData(1, 1, D.isrightUp, D.isLeftDown, true)]
    [InlineData(1, 1, D.isleftUp, D.isleftUp, false)]
    public void ABrickBesideTheBallTurnsItAndGoesForFivePointsWhenMet(int dx, int dy, D heading, D turned, bool removed)
    {
        Play();
        GameObject[] bricks = Bricks(0);
        // Switches off bricks 1 to 10, so that only brick 0 can be met in the single 0.04 s step.
        foreach (GameObject b in bricks.Skip(1).Take(10)) b.SetActive(false);
        Vector3 p = bricks[0].transform.position;
        Place(p.x - dx, p.y - dy, heading);
        EngineRunner.Run(0.04f);
        Assert.Equal(turned, Heading(scene.BrickBall));
        Assert.Equal(!removed, bricks[0].activeSelf);
        Assert.Equal(removed ? 5 : 0, Score);
    }

    /// <summary>
    /// Side walls turn the ball at x 8 and x 1, and the top turns it down at y 18.
    /// </summary>
    [Theory]
    [InlineData(8, 10, D.isrightUp, D.isleftUp)]
    [InlineData(8, 10, D.isrightDown, D.isLeftDown)]
    [InlineData(1, 10, D.isleftUp, D.isrightUp)]
    [InlineData(1, 10, D.isLeftDown, D.isrightDown)]
    [InlineData(5, 18, D.isrightUp, D.isrightDown)]
    [InlineData(5, 18, D.isleftUp, D.isLeftDown)]
    // The paddle lies at x 3 to 5 on y 0: over it the ball goes up, at an end it goes back, beside an end it goes on.
    [InlineData(4, 2, D.isLeftDown, D.isleftUp)]
    [InlineData(4, 2, D.isrightDown, D.isrightUp)]
    [InlineData(1, 2, D.isrightDown, D.isleftUp)]
    [InlineData(7, 2, D.isLeftDown, D.isrightUp)]
    [InlineData(3, 2, D.isLeftDown, D.isLeftDown)]
    [InlineData(5, 2, D.isrightDown, D.isrightDown)]
    public void WallsTopPaddleAndItsEndsTurnTheBall(float x, float y, D heading, D turned)
    {
        Play();
        Place(x, y, heading);
        // 0.4 s gives the ball enough time to reach the wall or paddle cell and turn.
        EngineRunner.Run(0.4f);
        Assert.Equal(turned, Heading(scene.BrickBall));
    }

    [Fact]
    public void AMissedBallShowsTheEffectCostsALifeAndBringsBackBallAndPaddleWithTheBricksAsTheyWere()
    {
        Shell shell = Play();
        // Moves the paddle before the miss, so the later check at (4, 0) shows it was put back.
        // Brick 3 is switched off first, to show that the brick sets come back as they were and
        // not full.
        shell.Do("left");
        shell.Do("wait 0.5");
        Bricks(0)[3].SetActive(false);
        // Below the paddle row and heading down, so the ball can only be missed.
        Place(6, -1, D.isrightDown);
        shell.Do("wait 0.5");
        Assert.Contains("Open: EffectDeath", shell.Show());
        Assert.False(scene.BrickBall.gameObject.activeSelf || scene.BrickPaddle.gameObject.activeSelf);
        // While the death effect plays no brick is drawn, so the later count needs both activeSelf
        // and an enabled SpriteRenderer.
        Assert.DoesNotContain("#", shell.Show());
        shell.Do("wait 2");
        Assert.Contains("Lives: 1", shell.Show());
        Assert.True(scene.BrickBall.gameObject.activeSelf && (scene.BrickBall.transform.position - new Vector3(4, 1, 0)).magnitude < 1);
        Assert.Equal(new Vector3(4, 0, 0), scene.BrickPaddle.transform.position);
        // Eleven, because brick 3 was gone before the miss and stays gone.
        Assert.Equal(11, Bricks(0).Count(b => b.activeSelf && b.GetComponent<SpriteRenderer>().enabled));
        Assert.Empty(EngineRunner.Errors);
    }

    [Fact]
    public void AClearedSetBringsTheNextFasterWithALastingBonusAndTheFirstComesBackAfterTheLast()
    {
        Shell shell = Play();
        // Clearing set 0 shows EffReSet within 0.1 s. After a second set 1 is shown, moveSpeed
        // goes from 4 to 6 and the score is 100. Clearing set 1 wraps round to set 0 with every
        // brick back and a score of 200.
        foreach (GameObject b in Bricks(0)) b.SetActive(false);
        shell.Do("wait 0.1");
        Assert.True(scene.BrickSets.EffReSet.activeSelf);
        shell.Do("wait 1");
        Assert.True(scene.BrickSets._ListObj[1].activeSelf);
        Assert.Equal(6, scene.BrickBall.GetComponent<GridtoMove>().moveSpeed);
        Assert.Contains("Score: 100 ", shell.Show());
        Assert.Contains("Speed: 1 ", shell.Show());
        foreach (GameObject b in Bricks(1)) b.SetActive(false);
        shell.Do("wait 1.1");
        Assert.True(scene.BrickSets._ListObj[0].activeSelf && !scene.BrickSets._ListObj[1].activeSelf);
        Assert.All(Bricks(0), b => Assert.True(b.activeSelf));
        Assert.Contains("Score: 200 ", shell.Show());
        PlayAgain(shell);
        // A new game puts moveSpeed back to 4. Clearing set 0 once more still shows Speed 1.
        Assert.Equal(4, scene.BrickBall.GetComponent<GridtoMove>().moveSpeed);
        foreach (GameObject b in Bricks(0)) b.SetActive(false);
        shell.Do("wait 1.1");
        Assert.Contains("Speed: 1 ", shell.Show());
    }

    [Theory]
    [InlineData("miss")]
    [InlineData("clear")]
    public void LeavingDuringAnEffectStillStartsClean(string effect)
    {
        Shell shell = Play();
        // At (5, -1) heading down the ball is missed. For "clear", every brick goes at once. Both
        // start an effect that is still running when the menu is entered.
        if (effect == "miss") Place(5, -1, D.isrightDown);
        else foreach (GameObject b in Bricks(0)) b.SetActive(false);
        shell.Do("wait 0.5");
        Assert.False(scene.BrickBall.gameObject.activeSelf);
        PlayAgain(shell);
        Assert.False(scene.BrickSets.EffReSet.activeSelf);
        // After a new game no effect is left over, all 12 bricks are visible, and a clear still
        // leads to set 1.
        Assert.Equal(12, Bricks(0).Count(b => b.activeSelf && b.GetComponent<SpriteRenderer>().enabled));
        foreach (GameObject b in Bricks(0)) b.SetActive(false);
        shell.Do("wait 1");
        Assert.True(scene.BrickSets._ListObj[1].activeSelf);
        Assert.Empty(EngineRunner.Errors);
    }
}
