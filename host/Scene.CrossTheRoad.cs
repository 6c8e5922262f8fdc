// Cross The Road's objects: the controller, the player prefab it copies, six lanes of cars and the start point
// (ManagePlayer.ArrPos[0]). Row 0 is the start, rows 1-3 and 5-7 the lanes, row 4 a safe strip, row 8 the far side.
using UnityEngine;

public partial class Scene
{
    partial void BuildCrossTheRoad()
    {
        Views[CrossTheRoad] = ("Cross The Road", 0, 0, 10, 9);
        ArrPos.Insert(0, Make("CTR_StartPos", CrossTheRoad, 4.5f, 0.5f).transform);

        GameObject player = Prefab("Player", "CTR_Player");
        player.AddComponent<SpriteRenderer>();
        Box(player, 0.9f, 0.9f);
        player.AddComponent<GridtoMove>();
        player.AddComponent<CTR_Player>();

        GameObject control = Make("GameControl_CrossTheRoad", CrossTheRoad, 0, 0, "GameControl_CrossTheRoad");
        CTR_GameControl ctr = control.AddComponent<CTR_GameControl>();
        ctr.PlayerPrefab = player;
        int[] rows = { 1, 2, 3, 5, 6, 7 };
        ctr.LaneSpeed = new[] { 1.5f, -2f, 1f, -1.5f, 2f, -1f };
        ctr.Lanes = new Transform[rows.Length];
        for (int i = 0; i < rows.Length; i++)
        {
            GameObject lane = Make("Lane" + rows[i], CrossTheRoad, 0, 0);
            ctr.Lanes[i] = lane.transform;
            string name = ctr.LaneSpeed[i] > 0 ? ">Car" : "<Car";
            int cars = i % 2 == 0 ? 2 : 3;
            for (int k = 0; k < cars; k++)
                Box(Sprite(name, lane, (0.5f + i + k * 12f / cars) % 12f, rows[i] + 0.5f, "Enemy"), 0.9f, 0.9f);
        }
    }
}
