// FireFlies: a 10-column field, cells at whole units; the player's row is y -2, so an enemy below y -2.9 has got past
// it. Rows of enemies are put at the spawn points on the top row (y 9) under ParrentEnem, which carries them down;
// single enemies fall by themselves.
using UnityEngine;

public partial class Scene
{
    public GameObject FFPlayer, FFManageEnemy, FFParrentEnem;
    public FF_GameControl FFControl;

    partial void BuildFireFlies()
    {
        GameObject root = FireFliesGame;
        Views[root] = ("FireFlies", -0.5f, -3.5f, 9.5f, 10.5f);

        // The row enemy moves with ParrentEnem: its own mover stays off, as a scene leaves a component unticked.
        GameObject enemy = Box(Sprite("Enemy_ff", Prefabs, 0, 0, "BulletEnemy_fireflies"));
        enemy.AddComponent<CYVIDOR_ff_Enemy_Control>().enabled = false;
        enemy.AddComponent<CYVIDOR_ff_CheckPlayerDie>();
        enemy.AddComponent<GridtoMove>();
        GameObject single = Box(Sprite("Firefly", Prefabs, 0, 0, "BulletEnemy_fireflies"));
        single.AddComponent<CYVIDOR_ff_Enemy_Control>().movespeed = 1f;
        single.AddComponent<CYVIDOR_ff_CheckPlayerDie>();
        single.AddComponent<GridtoMove>();
        GameObject bullet = Box(Sprite("Bullet_ff", Prefabs, 0, 0, "Bullet"));
        bullet.AddComponent<BulletScr>().speedBullet = 10f;
        bullet.AddComponent<GridtoMove>();
        Pooled(enemy, 140);
        Pooled(single, 6);
        Pooled(bullet, 10);

        Box(Make("TopEdge_ff", root, 4.5f, 11, "DisableBullet"), 12, 1);
        Box(Make("BottomZone_ff", root, 4.5f, -4), 12, 1).AddComponent<CYVIDOR_ff_DisableENEMY_BulletE>();

        FFParrentEnem = Make("ParrentEnem", root);
        MoveParrentEnem move = FFParrentEnem.AddComponent<MoveParrentEnem>();
        FFParrentEnem.AddComponent<GridtoMove>();

        FFManageEnemy = Make("ManageEnemy_ff", root);
        CYVIDOR_ff_ManageEnemy manage = FFManageEnemy.AddComponent<CYVIDOR_ff_ManageEnemy>();
        manage.NamePref = enemy.name;
        manage.NamePref2 = single.name;
        manage.ParrentEnem = FFParrentEnem;
        manage.ListPostEnemy = new Transform[10];
        for (int i = 0; i < 10; i++)
        {
            GameObject point = Make("SpawnPoint_ff" + i, FFManageEnemy, i, 9);
            point.AddComponent<Boxcaster>().size = new Vector2(0.9f, 0.9f);
            point.AddComponent<CheckCollisionOtherObject>();
            manage.ListPostEnemy[i] = point.transform;
        }

        FFControl = Make("FF_GameControl", root).AddComponent<FF_GameControl>();
        FFControl.ManagerEnemy = manage;
        FFControl._MoveParen = move;

        FFPlayer = Box(Sprite("Player_ff", root, 4, -2, "FIREFLIES"));
        GameObject muzzle = Make("PosAttack_ff", FFPlayer, 4, -1);
        MNG_ff_Player player = FFPlayer.AddComponent<MNG_ff_Player>();
        player.ManageEnemy = FFManageEnemy;
        player.timeAttack = 0.25f;
        MNG_ff_HealPlayer heal = FFPlayer.AddComponent<MNG_ff_HealPlayer>();
        heal._Manage = Player;
        heal.EffectDeath = DeathEffect;
        MNG_ff_Limit limit = FFPlayer.AddComponent<MNG_ff_Limit>();
        limit.LimitLeft = Make("LimitLeft_ff", root, 0.5f, -2).transform;
        limit.LimitRight = Make("LimitRight_ff", root, 8.5f, -2).transform;
        FFPlayer.AddComponent<GridtoMove>();
        Shoot shoot = FFPlayer.AddComponent<Shoot>();
        shoot.PosAttack = muzzle.transform;
        shoot.NamePref = bullet.name;
    }
}
