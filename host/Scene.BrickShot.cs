// Brick Shot's objects: the controller, the brick sets, the ball with its probes and the paddle with its ends.
// The ball moves one cell a step on whole coordinates, x 0 to 9: it bounces at the walls (x 0.16 and 8.73) and the top
// (y 18.07), and is lost below y -2. The paddle (3 wide) lies at y 0, the ball starts on it at y 1.
using UnityEngine;

public partial class Scene
{
    public BS_BrickControl BrickSets;
    public BS_Ball BrickBall;
    public BS_Player BrickPaddle;

    partial void BuildBrickShot()
    {
        Views[BrickShot] = ("Brick Shot", 0, -1, 10, 20);
        GameObject control = Make("GameController", BrickShot, 0, 0, "BS_GameController");
        GameObject sets = Make("BrickSets", BrickShot);
        GameObject effReset = Sprite("Reset effect", sets, 4, 10);
        effReset.SetActive(false);
        GameObject ball = Box(Sprite("o ball", BrickShot, 4, 1, "BS_BALL", "Ball"), 0.8f, 0.8f);
        GameObject paddle = Box(Sprite("= paddle", BrickShot, 4, 0), 3, 1);
        Sprite("= paddle left end", paddle, 3, 0);
        Sprite("= paddle right end", paddle, 5, 0);

        BrickSets = sets.AddComponent<BS_BrickControl>();
        BrickSets.EffReSet = effReset;
        // Set 1: two full rows; set 2: a checker of three rows. Twelve bricks each.
        for (int s = 0; s < 2; s++)
        {
            GameObject set = Make("Set " + (s + 1), sets);
            set.AddComponent<BS_ManageBrick>();
            BrickSets._ListObj.Add(set);
            for (int y = 14; y <= 16; y++)
                for (int x = 1; x <= 8; x++)
                    if (s == 0 ? y > 14 && x > 1 && x < 8 : (x + y) % 2 == 1)
                        Box(Sprite("# brick", set, x, y, "BS_BRICK", "Brick"), 0.9f, 0.9f);
        }

        BrickBall = ball.AddComponent<BS_Ball>();
        ball.AddComponent<GridtoMove>().moveSpeed = 4;
        // Probes one cell away, in the order the branches read them: left, right, up, down (group one), then
        // down-right, down-left, up-left, up-right (group two).
        var probes = new Transform[8];
        int[] dx = { -1, 1, 0, 0, 1, -1, -1, 1 }, dy = { 0, 0, 1, -1, -1, -1, 1, 1 };
        for (int i = 0; i < 8; i++) probes[i] = Make("Probe " + i, ball, 4 + dx[i], 1 + dy[i]).transform;
        ball.AddComponent<BS_Ball_ControlDirec>().Poss = probes;
        ball.AddComponent<BS_CheckLeftRight>();

        paddle.AddComponent<GridtoMove>().moveSpeed = 10;
        BrickPaddle = paddle.AddComponent<BS_Player>();
        // Each end is a short edge from the paddle's top corner out to the ball's cell diagonal to it.
        paddle.AddComponent<BS_ControlBallWhenCollisionCorner>().ListPosCheck = new[] {
            Make("Left end in", paddle, 2.5f, 0.5f).transform, Make("Left end out", paddle, 2, 1).transform,
            Make("Right end in", paddle, 5.5f, 0.5f).transform, Make("Right end out", paddle, 6, 1).transform };

        var controller = control.AddComponent<BS_GameController>();
        controller.EffectDeath = DeathEffect;
        controller._Ball = ball;
        controller._Player = paddle;
        controller.bs_Bcc = sets;
    }
}
