/*
 * Plays Racing Cars, entered at menu index 0. The player car switches between lanes x 2.5 and 5.5
 * on row y 1.5, and enemy cars and barriers come down the road. PlaceEnemy takes an "EnemyCar"
 * from the pool and parents it under the road mover, ParrentEnemMoveSpeed, so the car scrolls with
 * the road. The tests cover steering, scoring and speed levels, the fire boost, collisions and a
 * clean new start.
 */
using System.Linq;
using Assets.Scripts.Singleton;
using UnityEngine;
using Xunit;

public class RacingTests
{
    static GameObject[] ActiveEnemies() => GameObject.FindGameObjectsWithTag("Enemy");

    /// <summary>Takes a pooled car and puts it on the road at (x, y), as the spawner does.</summary>
    static GameObject PlaceEnemy(Scene scene, float x, float y)
    {
        GameObject enemy = scene.Pool.GetObjectInPooled("EnemyCar");
        enemy.transform.position = new Vector3(x, y, 0);
        enemy.transform.parent = scene.RacingControl.ParrentEnemMoveSpeed.transform;
        enemy.SetActive(true);
        return enemy;
    }

    [Fact]
    public void PlayFromMenuSteersBetweenTwoLanesUntilACarComesDownOntoItThenALifeIsLostAndTheGameRestarts()
    {
        // Seeded so the enemies that come down are the same each run.
        Random.InitState(6);
        Shell shell = Harness.Play(0);
        Scene scene = shell.Scene;
        GameObject car = scene.RacingControl.Cars;
        Assert.Equal("1", scene.Hud.Speed.text);
        // A second press toward the same side leaves the car where it is.
        foreach (var (move, x) in new[] { ("right", 5.5f), ("right", 5.5f), ("left", 2.5f), ("left", 2.5f) })
        {
            shell.Do(move);
            shell.Do("wait 0.5");
            Assert.Equal(new Vector3(x, 1.5f, 0), car.transform.position);
        }
        Assert.Contains(ActiveEnemies(), e => e.transform.position.x == 2.5f || e.transform.position.x == 5.5f);

        var playerCar = car.GetComponent<CYVIDOR_RacingCars_PlayerCar>();
        // Fire scrolls the road fast, so some enemy soon meets the car. The loop stops at the
        // death or after 100 tries.
        for (int i = 0; i < 100 && !playerCar.isdeath; i++)
        {
            shell.Do("fire");
            shell.Do("wait 0.04");
        }
        Assert.True(playerCar.isdeath);
        shell.Do("wait 0.1");
        // Within 0.1 s the car is switched off. After 1 s the death effect shows and a life is
        // gone. One second later the car is back in the left lane with no enemies and 30 barriers.
        Assert.False(car.activeSelf);
        Assert.Contains("W", shell.Show());
        shell.Do("wait 1");
        Assert.True(scene.DeathEffect.activeSelf);
        Assert.Equal(1, StorageLocal.Instance.getNumberLifeOfPlayer());
        shell.Do("wait 1");
        Assert.True(car.activeSelf);
        Assert.Equal(new Vector3(2.5f, 1.5f, 0), car.transform.position);
        Assert.Empty(ActiveEnemies());
        Assert.Equal(30, GameObject.FindGameObjectsWithTag("Barrier").Length);
        Assert.Empty(EngineRunner.Errors);
    }

    [Fact]
    public void EachPassedCarScoresTenRaisesAHigherHighScoreAndEveryTenthRaisesTheSpeedLevel()
    {
        Shell shell = Harness.Play(0);
        Scene scene = shell.Scene;
        // Starting from high score 15 and NumberCar 8, each passed car scores 10. After the first
        // the HUD shows 10, 15 and 1. The second makes 20, which also becomes the high score,
        // brings the count to 10, shows level 2 and cuts timeAutomove from 0.5 to 0.45.
        StorageLocal.Instance.SetHighScoreByNameGame(15, StorageLocal.TypeGame.RacingsCar);
        StorageLocal.Instance.NumberCar = 8;
        GameObject first = PlaceEnemy(scene, 5.5f, -0.5f);
        GameObject second = PlaceEnemy(scene, 5.5f, 0.5f);
        shell.Do("wait 0.6");
        Assert.False(first.activeSelf);
        Assert.True(second.activeSelf);
        Assert.Equal(("10", "15", "1"), (scene.Hud.Score.text, scene.Hud.HighScore.text, scene.Hud.Speed.text));
        shell.Do("wait 0.5");
        Assert.False(second.activeSelf);
        Assert.Equal(("20", "20", "2"), (scene.Hud.Score.text, scene.Hud.HighScore.text, scene.Hud.Speed.text));
        Assert.Equal(0.45f, scene.RacingControl.ParrentEnemMoveSpeed.GetComponent<CYVIDOR_RacingCars_Automove>().timeAutomove, 3);
    }

    [Fact]
    public void HoldingFireShowsSpeedFifteenAndScrollsEveryFrameUntilReleased()
    {
        Shell shell = Harness.Play(0);
        Scene scene = shell.Scene;
        Transform road = scene.RacingControl.ParrentEnemMoveSpeed.transform;
        shell.Do("wait 0.5");
        float y = road.position.y;
        shell.Do("fire");
        shell.Do("wait 0.2");
        Assert.Equal("15", scene.Hud.Speed.text);
        // Within 0.2 s of fire the HUD shows 15 and the road has moved at least 8 units. By 0.1 s
        // later the speed shows 1 again and timeAutomove is back at 0.5.
        Assert.True(road.position.y <= y - 8);
        shell.Do("wait 0.1");
        Assert.Equal("1", scene.Hud.Speed.text);
        Assert.Equal(0.5f, road.GetComponent<CYVIDOR_RacingCars_Automove>().timeAutomove);
    }

    [Theory]
    [InlineData("Enemy")]
    [InlineData("Barrier")]
    public void AnEnemyCarOrABarrierComingDownOntoTheCarKillsItAndAHitCarLeavesWithoutScoring(string tag)
    {
        Shell shell = Harness.Play(0);
        Scene scene = shell.Scene;
        GameObject car = scene.RacingControl.Cars;
        // Either kind is put one row above the car in its lane.
        GameObject hit = tag == "Enemy" ? PlaceEnemy(scene, 2.5f, 2.5f) : GameObject.FindGameObjectsWithTag("Barrier")[0];
        hit.transform.position = new Vector3(2.5f, 2.5f, 0);
        shell.Do("wait 0.6");
        Assert.True(car.GetComponent<CYVIDOR_RacingCars_PlayerCar>().isdeath);
        Assert.False(car.activeSelf);
        Assert.Equal(new Vector3(2.5f, 1.5f, 0), scene.DeathEffect.transform.position);
        // A hit enemy car is switched off and a barrier stays. Neither scores, and the death
        // effect stands where the car was.
        Assert.Equal(tag == "Barrier", hit.activeSelf);
        Assert.Equal(0, StorageLocal.Instance.Score);
    }

    [Fact]
    public void LeavingAndEnteringAgainStartsCleanAtSpeedOne()
    {
        Shell shell = Harness.Play(0);
        Scene scene = shell.Scene;
        // NumberCar 10 with an enemy in the right lane, where the car moves, leads to speed 2
        // before the test leaves.
        StorageLocal.Instance.NumberCar = 10;
        PlaceEnemy(scene, 5.5f, 8.5f);
        shell.Do("right");
        shell.Do("wait 1");
        Assert.Equal("2", scene.Hud.Speed.text);
        foreach (string command in new[] { "menu", "next", "accept", "wait 0.1" })
            shell.Do(command);
        Assert.Equal(("0", "1"), (scene.Hud.Score.text, scene.Hud.Speed.text));
        Assert.Equal(0.5f, scene.RacingControl.ParrentEnemMoveSpeed.GetComponent<CYVIDOR_RacingCars_Automove>().timeAutomove);
        Assert.Equal(new Vector3(2.5f, 1.5f, 0), scene.RacingControl.Cars.transform.position);
        // After "menu", "next" and "accept", the score, speed, timeAutomove and car position are
        // back at their starting values, every active enemy waits at y 19.5 and the first barrier
        // is at (0.5, 0.5).
        Assert.All(ActiveEnemies(), e => Assert.Equal(19.5f, e.transform.position.y));
        Assert.Equal(new Vector3(0.5f, 0.5f, 0), GameObject.FindGameObjectsWithTag("Barrier")[0].transform.position);
        Assert.Empty(EngineRunner.Errors);
    }
}
