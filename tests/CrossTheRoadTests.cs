/*
 * Plays Cross the Road, entered at menu index 3, on a grid whose cell centres lie on half units.
 * Press sends one direction and waits 0.36 s, which the tests treat as one step. The tests cover a
 * full crossing, the field's edges, cars wrapping round and speeding up, being hit, and leaving.
 * The player is found by its "CTR_Player" tag each time, since a hit removes it and a new one
 * takes its place.
 */
using Assets.Scripts.Singleton;
using UnityEngine;
using Xunit;

public class CrossTheRoadTests
{
    static GameObject Player() => GameObject.FindGameObjectWithTag("CTR_Player");

    static void Press(Shell shell, string direction)
    {
        shell.Do(direction);
        shell.Do("wait 0.36");
    }

    [Fact]
    public void PlayerCrossesTheTrafficScoresAndLeavesAMarker()
    {
        Shell shell = Harness.Play(3);
        // The player starts in the bottom row at x 4.5.
        Assert.Equal(new Vector3(4.5f, 0.5f, 0), Player().transform.position);
        // A route through this scene's traffic: u, l, r a press each, w a short wait.
        foreach (char step in "ulrulwuulllrlruuuu")
        {
            if (step == 'w') shell.Do("wait 0.1");
            else Press(shell, step == 'u' ? "up" : step == 'l' ? "left" : "right");
        }
        shell.Do("wait 0.04");
        // Finishing leaves one marker where the player reached the top, at (1.5, 8.5). The player
        // goes back to ArrPos[0], and the crossing scores 10, sets the high score to 10 and costs
        // no life.
        GameObject marker = Assert.Single(GameObject.FindGameObjectsWithTag("CTR_Player_Complete"));
        Assert.Equal(new Vector3(1.5f, 8.5f, 0), marker.transform.position);
        Assert.Equal(shell.Scene.ArrPos[0].position, Player().transform.position);
        Assert.Equal("10", shell.Scene.Hud.Score.text);
        Assert.Equal(10, StorageLocal.Instance.GetHighScoreByNameGame(StorageLocal.TypeGame.CrossTheRoad));
        Assert.Equal(2, StorageLocal.Instance.getNumberLifeOfPlayer());
        Assert.Empty(EngineRunner.Errors);
    }

    [Fact]
    public void PlayerStepsOneCellAPressAndStaysInTheField()
    {
        Shell shell = Harness.Play(3);
        Press(shell, "right");
        // From 4.5 one press gives 5.5. Five more would reach 10.5 but stop at 9.5, the last
        // column. Down from the bottom row and ten lefts leave the player at (0.5, 0.5).
        Assert.Equal(5.5f, Player().transform.position.x);
        for (int i = 0; i < 5; i++) Press(shell, "right");
        Assert.Equal(9.5f, Player().transform.position.x);
        Press(shell, "down");
        for (int i = 0; i < 10; i++) Press(shell, "left");
        Assert.Equal(new Vector3(0.5f, 0.5f, 0), Player().transform.position);
    }

    [Fact]
    public void CarsCrossTheirLanesAndComeRoundAgain()
    {
        Shell shell = Harness.Play(3);
        CTR_GameControl control = Object.FindObjectOfType<CTR_GameControl>();
        // Lane 0 cars move right and lane 1 cars move left. Each is put just past its edge of the
        // 12-unit loop.
        Transform right = control.Lanes[0].GetChild(0), left = control.Lanes[1].GetChild(0);
        right.position = new Vector3(10.9f, right.position.y, 0);
        left.position = new Vector3(-0.9f, left.position.y, 0);
        shell.Do("wait 0.1");
        // In 0.1 s the right-going car moves 0.15, so 1.5 units a second, and wraps: 10.9 + 0.15 -
        // 12 = -0.95. The left-going car moves 0.2 and wraps to 10.9 - 0.2 + 12 - 12... that is
        // -0.9 - 0.2 + 12 = 10.9.
        Assert.Equal(10.9f + 0.15f - 12, right.position.x, 3);
        Assert.Equal(-0.9f - 0.2f + 12, left.position.x, 3);
        Assert.Equal(1.5f, right.position.y);
    }

    [Fact]
    public void CarsSpeedUpAsTheScoreGrowsShownAsTheSpeedLevel()
    {
        Shell shell = Harness.Play(3);
        Transform car = Object.FindObjectOfType<CTR_GameControl>().Lanes[0].GetChild(0);
        // A score of 20 shows speed level 1, and the lane speed becomes 1.5 × 1.25. Over 0.2 s the
        // car moves 0.375.
        StorageLocal.Instance.Score = 20;
        shell.Do("wait 0.04");
        Assert.Equal("1", shell.Scene.Hud.Speed.text);
        float x = car.position.x;
        shell.Do("wait 0.2");
        Assert.Equal(1.5f * 1.25f * 0.2f, car.position.x - x, 3);
    }

    [Fact]
    public void CarThatHitsThePlayerCostsALifeAndANewPlayerStartsAtArrPosZero()
    {
        Shell shell = Harness.Play(3);
        Transform car = Object.FindObjectOfType<CTR_GameControl>().Lanes[0].GetChild(0);
        // The car is put in lane 0, left of the cell the player steps into, so the two meet during
        // the step.
        car.position = new Vector3(3.5f, 1.5f, 0);
        Press(shell, "up");
        // A hit removes the player and shows the death effect with the reset button hidden. The
        // life is taken within 0.8 s, and after 1.6 s more one new player stands at ArrPos[0].
        Assert.Null(Player());
        Assert.True(shell.Scene.DeathEffect.activeSelf);
        Assert.False(shell.Scene.BtnReSet.activeSelf);
        shell.Do("wait 0.8");
        Assert.Equal(1, StorageLocal.Instance.getNumberLifeOfPlayer());
        shell.Do("wait 1.6");
        Assert.False(shell.Scene.DeathEffect.activeSelf);
        Assert.Equal(shell.Scene.ArrPos[0].position, Player().transform.position);
        Assert.Single(GameObject.FindGameObjectsWithTag("CTR_Player"));
        Assert.Empty(EngineRunner.Errors);
    }

    [Fact]
    public void LeavingClearsTheMarkersAndEnteringAgainStartsClean()
    {
        Shell shell = Harness.Play(3);
        // On the top row one step completes a crossing and leaves a marker. Leaving through the
        // menu removes it, and four "next" presses after the menu's wake-up press reach index 3
        // again.
        Player().transform.position = new Vector3(4.5f, 8.5f, 0);
        Press(shell, "right");
        Assert.Single(GameObject.FindGameObjectsWithTag("CTR_Player_Complete"));
        shell.Do("menu");
        Assert.Empty(GameObject.FindGameObjectsWithTag("CTR_Player_Complete"));
        foreach (string c in new[] { "next", "next", "next", "next", "accept", "wait 0.1" }) shell.Do(c);
        // Searches inactive objects too, so a marker that was only switched off would still fail
        // this check.
        Assert.DoesNotContain(EngineRunner.AllObjects, g => g.CompareTag("CTR_Player_Complete"));
        Assert.Equal(15, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Assert.Equal(new Vector3(4.5f, 0.5f, 0), Assert.Single(GameObject.FindGameObjectsWithTag("CTR_Player")).transform.position);
        Assert.Equal("0", shell.Scene.Hud.Score.text);
        Assert.Empty(EngineRunner.Errors);
    }
}
