/*
 * Plays FireFlies, entered at menu index 5. Random is seeded first, so the enemy rows are the same
 * each run. Drop takes a "Firefly" from the pool and activates it at a chosen cell. This lets a
 * test put an enemy in the bullet's path or onto the player. ActiveEnemies counts the enemies by
 * their tag. The tests cover movement limits, scoring and the high score, row and single-enemy
 * falls, the speed level, death and a clean new start.
 */
using System.Linq;
using Assets.Scripts.Singleton;
using UnityEngine;
using Xunit;

public class FireFliesTests
{
    static StorageLocal Storage => StorageLocal.Instance;

    static Shell Play()
    {
        // The seed must be set before the game builds its first row.
        Random.InitState(8);
        return Harness.Play(5);
    }

    /// <summary>Puts a single enemy from the pool at (x, y), as the enemy manager does.</summary>
    static GameObject Drop(Shell shell, float x, float y)
    {
        GameObject enemy = shell.Scene.Pool.GetObjectInPooled("Firefly");
        enemy.transform.position = new Vector3(x, y, 0);
        enemy.SetActive(true);
        return enemy;
    }

    static int ActiveEnemies() => GameObject.FindGameObjectsWithTag("BulletEnemy_fireflies").Length;

    [Fact]
    public void FromTheMenuThePlayerMovesAndShootsTheEnemiesComingDown()
    {
        Shell shell = Play();
        Assert.True(shell.Scene.FireFliesGame.activeSelf);
        shell.Do("right");
        shell.Do("wait 0.5");
        shell.Do("wait 0.3");
        // The player starts at x 4, and right held for 0.8 s moves it two cells to 6.
        Assert.Equal(6, shell.Scene.FFPlayer.transform.position.x);
        // Fires up to six times, one second apart, and stops at the first point.
        for (int i = 0; i < 6 && Storage.Score == 0; i++)
        {
            shell.Do("fire");
            shell.Do("wait 1");
        }
        string screen = shell.Show();
        Assert.Contains("Game: FireFlies", screen);
        // The player row shows P in column 6, and some line below the two heading lines shows an
        // enemy.
        Assert.Contains("......P...", screen);
        Assert.Contains(screen.Split('\n').Skip(2), line => line.Contains('E'));
        Assert.True(Storage.Score > 0);
        Assert.Equal(Storage.Score, Storage.GetHighScoreByNameGame(StorageLocal.TypeGame.FireFlies));
        Assert.Empty(EngineRunner.Errors);
    }

    [Fact]
    public void PlayerStaysBetweenItsLimits()
    {
        Shell shell = Play();
        shell.Do("left");
        shell.Do("wait 3");
        // Held left for 3 s it stops at x 0. Held right for 4 s it stops at x 9.
        Assert.Equal(0, shell.Scene.FFPlayer.transform.position.x);
        shell.Do("right");
        shell.Do("wait 4");
        Assert.Equal(9, shell.Scene.FFPlayer.transform.position.x);
    }

    [Fact]
    public void EachEnemyShotAddsOneAndRaisesTheHighScoreOnlyWhenHigher()
    {
        Shell shell = Play();
        // The enemy at (4, 2) is straight above the player at x 4. The first hit gives score 1 and
        // leaves the high score at 2. Raising the score to 2 makes the next hit give 3, which then
        // becomes the high score.
        Storage._SetHighScoreByNameGame(StorageLocal.TypeGame.FireFlies, 2);
        GameObject enemy = Drop(shell, 4, 2);
        shell.Do("fire");
        shell.Do("wait 0.4");
        Assert.False(enemy.activeSelf);
        Assert.Equal(1, Storage.Score);
        Assert.Equal(2, Storage.GetHighScoreByNameGame(StorageLocal.TypeGame.FireFlies));
        Storage.Score = 2;
        Drop(shell, 4, 2);
        shell.Do("fire");
        shell.Do("wait 0.4");
        Assert.Equal(3, Storage.Score);
        Assert.Equal(3, Storage.GetHighScoreByNameGame(StorageLocal.TypeGame.FireFlies));
    }

    [Fact]
    public void RowsComeDownWithTheirParentAndSinglesFallAlone()
    {
        Shell shell = Play();
        Transform parent = shell.Scene.FFParrentEnem.transform;
        // The starting row has between 1 and 10 active children at y 9. They move down only with
        // their parent, about 0.1 a second, so after 1 s they lie near 8.9.
        var row = Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i)).Where(t => t.gameObject.activeSelf).ToList();
        Assert.InRange(row.Count, 1, 10);
        Assert.All(row, t => Assert.Equal(9, t.position.y, 1));
        shell.Do("wait 1");
        Assert.All(row, t => Assert.InRange(t.position.y, 8.8f, 8.95f));
        shell.Do("wait 3");
        // After 3 s more, one single Firefly has appeared with no parent, still above y 8.
        GameObject single = GameObject.FindGameObjectsWithTag("BulletEnemy_fireflies").Single(g => g.name.StartsWith("Firefly"));
        Assert.Null(single.transform.parent);
        Assert.True(single.transform.position.y > 8);
        GameObject below = Drop(shell, 4, 5);
        shell.Do("wait 2");
        // An enemy dropped at y 5 lies near y 3 after 2 s, so about 1 unit a second.
        Assert.InRange(below.transform.position.y, 2.9f, 3.1f);
    }

    [Fact]
    public void EveryRowLeavesAGap()
    {
        for (int seed = 0; seed < 20; seed++)
        {
            Random.InitState(seed);
            Transform parent = Harness.Play(5).Scene.FFParrentEnem.transform;
            // Over seeds 0 to 19, each starting row has 1 to 9 active enemies, never all 10.
            Assert.InRange(Enumerable.Range(0, parent.childCount).Count(i => parent.GetChild(i).gameObject.activeSelf), 1, 9);
        }
    }

    [Fact]
    public void WithEveryBulletInFlightFireShootsNothing()
    {
        Shell shell = Play();
        // Puts every free "Bullet_ff" in play, so that fire finds none in the pool. The test only
        // requires that this raises no error.
        Harness.EmptyPool(shell, "Bullet_ff");
        shell.Do("fire");
        shell.Do("wait 0.1");
        Assert.Empty(EngineRunner.Errors);
    }

    [Fact]
    public void SpeedLevelRisesPastEachHundredPointsAndTheRowsComeFaster()
    {
        Shell shell = Play();
        Scene scene = shell.Scene;
        // A score of 1 gives level 1, and so does 100. At 101 the level is 2, the row speed goes
        // from 0.1 to 0.6, and timeActive is 1.8.
        Assert.Equal(0.1f, scene.FFParrentEnem.GetComponent<MoveParrentEnem>().Speed);
        Storage.Score = 1;
        shell.Do("wait 0.1");
        Assert.Equal("1", scene.Hud.Speed.text);
        Storage.Score = 100;
        shell.Do("wait 0.1");
        Assert.Equal("1", scene.Hud.Speed.text);
        Storage.Score = 101;
        shell.Do("wait 0.1");
        Assert.Equal("2", scene.Hud.Speed.text);
        Assert.Equal(0.6f, scene.FFParrentEnem.GetComponent<MoveParrentEnem>().Speed, 3);
        Assert.Equal(1.8f, scene.FFManageEnemy.GetComponent<CYVIDOR_ff_ManageEnemy>().timeActive, 3);
    }

    [Fact]
    public void AnEnemyThatTouchesOrGetsPastThePlayerKillsIt()
    {
        Shell shell = Play();
        GameObject player = shell.Scene.FFPlayer;
        shell.Do("left");
        shell.Do("wait 0.3");
        // After 0.3 s left, the player is at x 3, and the enemy drops straight onto it. The death
        // shows within 1.3 s, and the life is taken and the player switched off within 1 s more.
        // After 1.8 s more the player is back at (4, -2) with the enemy gone.
        GameObject enemy = Drop(shell, 3, 0);
        shell.Do("wait 1.3");
        Assert.True(shell.Scene.DeathEffect.activeSelf);
        Assert.True(player.GetComponent<MNG_ff_Player>().isdeath);
        shell.Do("wait 1");
        Assert.Equal(1, Storage.getNumberLifeOfPlayer());
        Assert.False(player.activeSelf);
        shell.Do("wait 1.8");
        Assert.True(player.activeSelf);
        Assert.False(enemy.activeSelf);
        Assert.Equal(new Vector3(4, -2, 0), player.transform.position);
        Assert.False(player.GetComponent<MNG_ff_Player>().isdeath);

        // This enemy is below the player row and away from its column, yet it still kills within
        // 0.5 s.
        Drop(shell, 0, -2.5f);
        shell.Do("wait 0.5");
        Assert.True(player.GetComponent<MNG_ff_Player>().isdeath);
        Assert.Empty(EngineRunner.Errors);
    }

    [Fact]
    public void LeavingAndEnteringAgainStartsClean()
    {
        Shell shell = Play();
        // A score of 150 gives speed level 2. A bullet is in flight when the test leaves through
        // the menu.
        Storage.Score = 150;
        shell.Do("right");
        shell.Do("fire");
        shell.Do("wait 1");
        Assert.Equal("2", shell.Scene.Hud.Speed.text);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Bullet"));
        shell.Do("menu");
        Assert.Equal(0, ActiveEnemies());
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));
        // The wake-up press and five more reach index 5. Position, TotalSpeed, row speed, score,
        // speed text and lives are all back at their starting values.
        foreach (string c in new[] { "next", "next", "next", "next", "next", "next", "accept", "wait 0.02" }) shell.Do(c);
        Assert.True(shell.Scene.FireFliesGame.activeSelf);
        Assert.Equal(new Vector3(4, -2, 0), shell.Scene.FFPlayer.transform.position);
        Assert.Equal(0, shell.Scene.FFControl.TotalSpeed);
        Assert.Equal(0.1f, shell.Scene.FFParrentEnem.GetComponent<MoveParrentEnem>().Speed);
        Assert.Equal("0", shell.Scene.Hud.Score.text);
        Assert.Equal("0", shell.Scene.Hud.Speed.text);
        Assert.Equal(2, Storage.getNumberLifeOfPlayer());
        Assert.Empty(EngineRunner.Errors);
    }
}
