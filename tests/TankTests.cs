/*
 * Plays the Tank game through the shell and checks grid movement, firing, enemy spawning from a
 * pool of spawn points, scoring, speed levels, death and restart. Play seeds Unity's random
 * generator with a fixed seed before entering, so each run gets the same random sequence. The tag
 * helpers search the scene on every call, so they return only objects that are active at that
 * moment. Bring places an enemy by disabling it, moving it, resetting its grid mover and turning
 * it to face down, and only then enabling it again.
 */
using System;
using System.Linq;
using Assets.Scripts.Singleton;
using UnityEngine;
using Xunit;

public class TankTests
{
    /// <summary>
    /// Cells are centred on half units. The edge test reaches x from 0.5 to 9.5 and y from 0.5 to
    /// 19.5.
    /// </summary>
    static readonly Vector3 Start = new Vector3(4.5f, 0.5f);

    static Shell Play()
    {
        UnityEngine.Random.InitState(7);
        return Harness.Play(1);
    }

    static GameObject Tank => GameObject.FindGameObjectWithTag("TANK");
    static GameObject[] Active(string tag) => GameObject.FindGameObjectsWithTag(tag);
    /// <summary>
    /// Rotating the up vector by the object's rotation gives its facing. A z rotation of 180
    /// degrees gives down.
    /// </summary>
    static Vector2 Facing(GameObject g) => g.transform.rotation * Vector2.up;
    static ManageActiveTankEnemy Spawner => GameObject.Find("ListEnemyPooled_Tank").GetComponent<ManageActiveTankEnemy>();

    // Spawns an enemy at a cell, facing down.
    static void Bring(GameObject enemy, Vector3 at)
    {
        enemy.SetActive(false);
        enemy.transform.position = at;
        enemy.GetComponent<GridMove>().SetonStart();
        enemy.GetComponent<GridMove>().isdown = true;
        enemy.transform.rotation = Quaternion.Euler(0, 0, 180);
        enemy.SetActive(true);
    }

    static void Do(Shell shell, params string[] commands) => Array.ForEach(commands, shell.Do);

    /// <summary>
    /// Each frame sends the direction once and then waits 0.02 seconds, which acts as a key held
    /// for that many frames.
    /// </summary>
    static void Hold(Shell shell, string direction, int frames)
    {
        for (int i = 0; i < frames; i++) Do(shell, direction, "wait 0.02");
    }

    [Fact]
    public void DirectionTurnsThenStepsCellByCellFireShootsAheadAndEnemiesCome()
    {
        Shell shell = Play();
        GameObject tank = Tank;
        // The first press only turns the tank to the right. Its position stays at Start.
        Hold(shell, "right", 1);
        Assert.Equal(Start, tank.transform.position);
        Assert.Equal(Vector2.right, Facing(tank));
        for (int i = 0; i < 14; i++)
        {
            float was = tank.transform.position.x;
            Hold(shell, "right", 1);
            // Each later frame moves the tank either zero or one whole cell. Rounding to three
            // decimals absorbs float error.
            Assert.Contains(Math.Round(tank.transform.position.x - was, 3), new[] { 0, 1.0 });
        }
        Vector3 at = tank.transform.position;
        Do(shell, "fire", "wait 0.2");
        Vector3 bullet = Assert.Single(Active("Bullet")).transform.position;
        Assert.True(at.x > 6 && bullet.x > at.x + 0.9 && Math.Abs(bullet.y - at.y) < 1e-3);
        shell.Do("wait 2");
        // About two seconds later an enemy appears as 'E' in the text screen.
        Assert.Contains('E', shell.Show());
        Assert.Empty(EngineRunner.Errors);
    }

    [Fact]
    public void TankStopsAtEachEdgeOfTheField()
    {
        Shell shell = Play();
        // Spawning is stopped so no enemy blocks the path. 150 frames in each direction take the
        // tank down (already at y 0.5), left to x 0.5, up to y 19.5 and right to x 9.5.
        Spawner.isStop = true;
        foreach (var (direction, x, y) in new[] { ("down", 4.5f, 0.5f), ("left", 0.5f, 0.5f), ("up", 0.5f, 19.5f), ("right", 9.5f, 19.5f) })
        {
            Hold(shell, direction, 150);
            Assert.Equal(new Vector3(x, y), Tank.transform.position);
        }
    }

    [Fact]
    public void EnemiesAppearOnlyAtFreeSpawnPointsFiveAtMost()
    {
        Shell shell = Play();
        Tank.SetActive(false);
        Spawner.timeActive = 0.1f;
        // A boxed Block covers spawn point 4 and the tank is hidden. Each newly seen enemy must
        // stand on one of points 0 to 3, and the largest number active at once over 200 frames
        // must be exactly five.
        Vector3 blocked = Spawner.ListPos[4].position;
        Scene.Box(Scene.Make("Block", shell.Scene.TankGame, blocked.x, blocked.y));
        var seen = new System.Collections.Generic.HashSet<GameObject>();
        int most = 0;
        for (int i = 0; i < 200; i++)
        {
            shell.Do("wait 0.02");
            most = Math.Max(most, Active("Enemy").Length);
            foreach (GameObject e in Active("Enemy").Where(seen.Add))
                Assert.Contains(e.transform.position, Spawner.ListPos.Take(4).Select(p => p.position));
        }
        Assert.Equal(5, most);
    }

    [Fact]
    public void EnemyTurnsWhenBlockedWandersAndShootsWhereItFaces()
    {
        Shell shell = Play();
        shell.Do("wait 2.1");
        Spawner.isStop = true;
        Tank.SetActive(false);
        GameObject enemy = Active("Enemy")[0];
        // At (8.5, 0.5), facing down, the enemy sits on the bottom edge, so it must turn before it
        // can move. The first enemy bullet must travel the way the enemy faces in that frame.
        var edge = new Vector3(8.5f, 0.5f);
        Bring(enemy, edge);
        bool turned = false, moved = false, shot = false;
        for (int i = 0; i < 200; i++)
        {
            shell.Do("wait 0.02");
            turned |= Facing(enemy) != Vector2.down;
            moved |= enemy.transform.position != edge;
            GameObject bullet = Active("BulletEnemy").FirstOrDefault();
            if (!shot && bullet != null) Assert.Equal(Facing(enemy), bullet.GetComponent<GridtoMove>().input);
            shot |= bullet != null;
        }
        Assert.True(turned && moved && shot);
    }

    [Fact]
    public void HitOnEnemyAddsTenAndRaisesHighScoreOnlyWhenHigher()
    {
        Shell shell = Play();
        // The high score is preset to 15. The first hit scores 10 and leaves it at 15. The second
        // makes 20, which replaces it.
        StorageLocal.Instance._SetHighScoreByNameGame(StorageLocal.TypeGame.Tank, 15);
        foreach (var (score, high) in new[] { ("10", "15"), ("20", "20") })
        {
            shell.Do("wait 2.1");
            // The enemy is placed one cell above the start cell, and one shot is expected to hit
            // it.
            Bring(Active("Enemy")[0], Start + new Vector3(0, 1));
            Do(shell, "fire", "wait 0.1");
            Assert.Equal(score, shell.Scene.Hud.Score.text);
            Assert.Equal(high, shell.Scene.Hud.HighScore.text);
        }
    }

    [Fact]
    public void SpeedLevelRisesPastEach160PointsAndShortensEnemyShotTimers()
    {
        Shell shell = Play();
        shell.Do("wait 2.1");
        TankAutoAttack attack = Active("Enemy")[0].GetComponent<TankAutoAttack>();
        // After this call the two shot timers are expected to be 2.95 and 1.95.
        attack.GetComponent<GridMove>().setspeedAuto(0.5f, 1, 0.05f, 0.05f);
        Assert.Equal(2.95, attack.timeAttack, 3);
        Assert.Equal(1.95, attack.TimeAutoAttack, 3);
        // The level stays 1 at exactly 160 and becomes 2 at 161, so it rises only past 160.
        foreach (var (score, level) in new[] { (10, "1"), (160, "1"), (161, "2") })
        {
            StorageLocal.Instance.Score = score;
            shell.Do("wait 0.1");
            Assert.Equal(level, shell.Scene.Hud.Speed.text);
        }
    }

    [Fact]
    public void EnemyBulletCostsALifeAndTheTankRestartsAtStart()
    {
        Shell shell = Play();
        GameObject tank = Tank;
        Hold(shell, "right", 15);
        shell.Do("wait 2");
        GameObject enemy = Active("Enemy")[0];
        // The enemy sits two cells above the tank and is made to fire. Its hit leaves a Fire clone
        // and drops the lives from 2 to 1. It also clears the enemies, shows the death effect,
        // stops the spawner and hides the tank. About 1.6 seconds later the tank returns at Start.
        Bring(enemy, tank.transform.position + new Vector3(0, 2));
        enemy.GetComponent<Shoot>()._TankShoot();
        shell.Do("wait 0.5");
        Assert.NotNull(GameObject.Find("Fire(Clone)"));
        shell.Do("wait 0.6");
        Assert.Equal(1, StorageLocal.Instance.getNumberLifeOfPlayer());
        Assert.Empty(Active("Enemy"));
        Assert.True(shell.Scene.DeathEffect.activeSelf && Spawner.isStop && !tank.activeSelf);
        shell.Do("wait 1.6");
        Assert.True(tank.activeSelf && !Spawner.isStop);
        Assert.Equal(Start, tank.transform.position);
    }

    [Fact]
    public void WithEveryBulletInFlightFireShootsNothing()
    {
        Shell shell = Play();
        // With no free bullet left in the pool, pressing fire must not log an error.
        Harness.EmptyPool(shell, "Bullet_Tank");
        Do(shell, "fire", "wait 0.1");
        Assert.Empty(EngineRunner.Errors);
    }

    [Fact]
    public void LeavingAndEnteringAgainStartsClean()
    {
        Shell shell = Play();
        GameObject tank = Tank;
        shell.Do("wait 2.1");
        StorageLocal.Instance.Score = 30;
        Hold(shell, "right", 10);
        Do(shell, "fire", "wait 0.1");
        // The score of 30 and the enemies from the first game must be gone after this menu
        // sequence.
        Do(shell, "menu", "next", "next", "accept", "wait 0.1");
        Assert.Equal(Start, tank.transform.position);
        Assert.Empty(Active("Enemy"));
        Assert.Equal("0 0", shell.Scene.Hud.Score.text + " " + shell.Scene.Hud.Speed.text);
        Do(shell, "fire", "wait 0.1");
        // A bullet at x 4.5 shows the tank fires from the start column again after entering.
        Assert.Contains(Active("Bullet"), b => Math.Round(b.transform.position.x, 3) == 4.5);
        // The first press after a restart goes the way it says, not the way the last game went.
        Hold(shell, "up", 6);
        Assert.Equal(Start + new Vector3(0, 1), tank.transform.position);
        // The enemies start as slow as in the first game.
        shell.Do("wait 2.1");
        Assert.All(Active("Enemy"), e => Assert.Equal(0.5f, e.GetComponent<GridMove>().moveSpeed));
    }
}
