// Tank's objects: a field of one-unit cells, 10 wide and 20 high, with the player's tank at the bottom, five enemy
// spawn points, and in ObjectPooled the enemy tank and the two bullets. Up is the tanks' forward at rotation 0, so
// muzzles and probes are children above the tank, outside its box, and turn with it.
using UnityEngine;

public partial class Scene
{
    partial void BuildTank()
    {
        GameObject root = TankGame;
        Views[root] = ("Tank", 0, 0, 10, 20);
        // GridMove puts the player back at localPosition (-0.18, -0.07): the root sits so that this is the start
        // cell (4.5, 0.5).
        root.transform.position = new Vector3(4.68f, 0.57f, 0);
        Transform Point(string name, GameObject tank, float dx, float dy) =>
            Make(name, tank, tank.transform.position.x + dx, tank.transform.position.y + dy).transform;

        foreach (var (x, y, w, h) in new[] { (-0.5f, 10f, 1f, 22f), (10.5f, 10f, 1f, 22f), (5f, -0.5f, 12f, 1f), (5f, 20.5f, 12f, 1f) })
            Box(Make("Edge", root, x, y, "DisableBullet", "outsize"), w, h);

        GameObject tank = Box(Sprite("Tank", root, 4.5f, 0.5f, "TANK", "Player"), 0.9f, 0.9f);
        GameObject light = Sprite("TankLight", tank, 4.5f, 0.5f);
        tank.AddComponent<GridMove>().ChildTank = light;
        Shoot shoot = tank.AddComponent<Shoot>();
        shoot.PosAttack = Point("PosAttack", tank, 0, 0.7f);
        shoot.NamePref = "Bullet_Tank";
        ManageHealthPlayer health = tank.AddComponent<ManageHealthPlayer>();
        // Where the explosion shows: [2] for a death in the open, [3] to [5] at the field's edges; here all at the tank.
        health.PosUpDown = new Transform[6];
        for (int i = 0; i < 6; i++) health.PosUpDown[i] = Point("PosUpDown" + i, tank, 0, 0);
        health.TankChild = light;
        health.Effect = Prefab("Fire");
        health.Effect.AddComponent<SpriteRenderer>();
        CheckLimitMove limit = tank.AddComponent<CheckLimitMove>();
        // A quarter cell inside the corner cells' centres, so that float drift can't let the tank past them.
        limit.PosLimitUp = Make("LimitTopLeft", root, 0.75f, 19.25f).transform;
        limit.PosLimitDown = Make("LimitBottomRight", root, 9.25f, 0.75f).transform;
        tank.AddComponent<CheckCollisionEnemy>().PointAttack = new[] { Point("ProbeLeft", tank, -0.3f, 1), Point("ProbeRight", tank, 0.3f, 1) };
        light.AddComponent<ChangeAlphaColor>();
        light.AddComponent<dungnhapnhay>().PlayerTank = tank;

        GameObject spawner = Make("ListEnemyPooled_Tank", root);
        ManageActiveTankEnemy enemies = spawner.AddComponent<ManageActiveTankEnemy>();
        enemies.NamePref = "Enemy_Tank";
        // Points 0 and 4 send a tank right or down, 3 right or up, 1 left or down, 2 left or up.
        var spawns = new[] { (0.5f, 19.5f), (9.5f, 19.5f), (9.5f, 0.5f), (0.5f, 0.5f), (4.5f, 19.5f) };
        enemies.ListPos = new Transform[spawns.Length];
        for (int i = 0; i < spawns.Length; i++)
        {
            GameObject p = Make("SpawnPoint" + i, spawner, spawns[i].Item1, spawns[i].Item2);
            p.AddComponent<Boxcaster>().size = new Vector2(0.9f, 0.9f);
            p.AddComponent<CheckCollisionOtherObject>();
            enemies.ListPos[i] = p.transform;
        }

        GameObject enemy = Box(Prefab("Enemy_Tank", "Enemy", "Enemy"), 0.9f, 0.9f);
        enemy.AddComponent<SpriteRenderer>();
        Transform muzzle = Point("PosAttack", enemy, 0, 0.7f);
        GridMove auto = enemy.AddComponent<GridMove>();
        auto._stas = GridMove.Status.Auto;
        auto._Ai = enemy.AddComponent<AiBasic>();
        CheckCollisionPlayer probe = enemy.AddComponent<CheckCollisionPlayer>();
        probe.PointAttack = new[] { Point("ProbeLeft", enemy, -0.3f, 1), Point("ProbeRight", enemy, 0.3f, 1) };
        probe.PosAttack = muzzle;
        TankAutoAttack attack = enemy.AddComponent<TankAutoAttack>();
        attack.IsActive = true;
        attack.PosCheckPlayer = Point("PosCheckPlayer", enemy, 0, 20);
        Shoot gun = enemy.AddComponent<Shoot>();
        gun.PosAttack = muzzle;
        gun.NamePref = "BulletEnemy_Tank";
        enemy.AddComponent<HealthEnemy>();
        Boxcaster ahead = enemy.AddComponent<Boxcaster>();
        ahead.size = new Vector2(0.9f, 0.9f);
        ahead.direction = Vector2.up;
        ahead.distance = 1;
        enemy.AddComponent<TankAutoStopWhenCollisionPlayer>();
        Pooled(enemy, 5);

        // The pool finds prefabs by name, so Tank's names are its own; the counts cover the most bullets in flight.
        foreach (var (name, tag, count) in new[] { ("Bullet_Tank", "Bullet", 12), ("BulletEnemy_Tank", "BulletEnemy", 40) })
        {
            GameObject bullet = Box(Prefab(name, tag), 0.3f, 0.3f);
            bullet.AddComponent<SpriteRenderer>();
            bullet.AddComponent<GridtoMove>();
            bullet.AddComponent<BulletScr>();
            Pooled(bullet, count);
        }
    }
}
