// Racing Cars' objects: two lanes at x 2.5 (up to 3.5, the car's left bound) and x 5.5 (past it), a grid step of 3
// apart; cars come down from y 19.5 and pass below y -1; the roadside barriers scroll and come round from -0.5 to 19.5.
using UnityEngine;

public partial class Scene
{
    public CYVIDOR_RacingCars_GameControl RacingControl;

    /// <summary>
    /// Called from Scene.Build after BuildCore, so the RacingCars root, Prefabs, the pool,
    /// DeathEffect and ManageGame already exist when it runs.
    /// </summary>
    partial void BuildRacing()
    {
        GameObject root = RacingCars;
        Views[root] = ("Racing Cars", 0, 0, 8, 20);

        // The pool finds this prefab by its name, so "EnemyCar" here must stay the same as
        // NameOfEnemy below.
        GameObject enemyCar = Prefab("EnemyCar", "Enemy");
        Box(enemyCar);
        // The enemy's sprite sits on an Anim child, and that child is what EnemDisable is handed.
        GameObject anim = Make("Anim", enemyCar);
        Sprite("Enemy", anim);
        enemyCar.AddComponent<CYVIDOR_RacingCars_EnemDisable>().Anim = anim;
        enemyCar.AddComponent<CYVIDOR_RacingCars_EnemyCheckCollCar>().ParrentEnemy = enemyCar;
        Pooled(enemyCar, 5);

        // Road is the parent that moves the enemies: the enemy manager gets it as ParrrentAutomove
        // and the controller gets it as ParrentEnemMoveSpeed.
        GameObject road = Make("Road", root);
        var automove = road.AddComponent<CYVIDOR_RacingCars_Automove>();
        automove.timeAutomove = 0.5f;
        Transform posUp = Make("BarrierTop", root, 0, 19.5f).transform;
        Transform posDown = Make("BarrierBottom", root, 0, -0.5f).transform;
        var barriers = new GameObject[30];
        // Even i go on the left at x 0.5 and odd i on the right at x 7.5; y = i/2 + i/6 + 0.5
        // gives 0.5 to 2.5 for i 0 to 5, then 4.5 for i 6, so every fourth cell is skipped and the
        // last pair (i 29) is at 18.5.
        for (int i = 0; i < barriers.Length; i++)
        {
            // Three cells on, one off, on each roadside.
            GameObject b = Box(Sprite("Barrier", road, i % 2 == 0 ? 0.5f : 7.5f, i / 2 + i / 6 + 0.5f, "Barrier"));
            var loop = b.AddComponent<CYVIDOR_RacingCars_BarrierMoveStartPos>();
            loop.posUp = posUp;
            loop.posDown = posDown;
            barriers[i] = b;
        }
        GameObject manageBarrier = Make("ManageBarrier", root);
        manageBarrier.AddComponent<CYVIDOR_RacingCars_Manage_Barrier>().ListBarrier = barriers;

        GameObject manageEnemy = Make("EnemyCarPooled", root);
        var enemies = manageEnemy.AddComponent<CYVIDOR_RacingCars_Manage_Enemy>();
        enemies.NameOfEnemy = "EnemyCar";
        enemies.ListPosActiveEnemy = new[] { Make("SpawnLeft", manageEnemy, 2.5f, 19.5f).transform, Make("SpawnRight", manageEnemy, 5.5f, 19.5f).transform };
        enemies.ParrrentAutomove = road;

        GameObject control = Make("GameControl_RacingCars", root);
        // The car starts in the left lane, and a grid step of 3 carries it to the right lane at
        // 5.5.
        GameObject car = Box(Sprite("Car", root, 2.5f, 1.5f, "CAR"));
        GridtoMove grid = car.AddComponent<GridtoMove>();
        grid.gridSize = 3;
        grid.moveSpeed = 9;
        var playerCar = car.AddComponent<CYVIDOR_RacingCars_PlayerCar>();
        playerCar._GameControl = control;
        playerCar.EffectDeath = DeathEffect;
        GameObject follow = Make("ControlEffectDeath", root);
        GameObject wreck = Sprite("Wreck", follow);
        follow.AddComponent<ControlEffectDeath>().EffectDeath = wreck;

        RacingControl = control.AddComponent<CYVIDOR_RacingCars_GameControl>();
        RacingControl.ManageBarrier = manageBarrier;
        RacingControl.ManageEnemy = manageEnemy;
        // ManageGame is the object that BuildCore gave ManagePlayer, not the component itself.
        RacingControl._ManagePlayer = ManageGame;
        RacingControl.Cars = car;
        RacingControl.ControlEffectDeath = follow;
        RacingControl.ParrentEnemMoveSpeed = road;
    }
}
