// Snake Hunter's objects: the controller, the head, the walls around its 10 by 16 field, and the body and food prefabs.
using UnityEngine;

public partial class Scene
{
    partial void BuildSnake()
    {
        const int width = 10, height = 16;
        // Cells sit at whole numbers, so the picture's box starts half a cell before the first.
        Views[SnakeHunterGame] = ("Snake Hunter", -0.5f, -0.5f, width - 0.5f, height - 0.5f);
        GameObject field = Make("Field", SnakeHunterGame);
        Box(Make("Wall", field, -1, (height - 1) / 2f), 1, height + 2);
        Box(Make("Wall", field, width, (height - 1) / 2f), 1, height + 2);
        Box(Make("Wall", field, (width - 1) / 2f, -1), width + 2, 1);
        Box(Make("Wall", field, (width - 1) / 2f, height), width + 2, 1);

        // Boxes of half a cell: the head meets what is in the next cell only past the middle of its step.
        GameObject head = Box(Sprite("Snake", SnakeHunterGame, width / 2, height / 2), 0.5f, 0.5f);
        head.AddComponent<GridtoMove>();
        head.AddComponent<SnackMove>();
        head.AddComponent<Snake>();

        GameObject body = Box(Sprite("Body", Prefabs, 0, 0, "Snake"), 0.5f, 0.5f);
        body.AddComponent<Snake>();
        body.AddComponent<SnakeBody>();
        GameObject food = Box(Sprite("Food", Prefabs, 0, 0, "Food"), 0.5f, 0.5f);

        GameController control = Make("GameController", SnakeHunterGame, 0, 0, "GameController_Snake").AddComponent<GameController>();
        control.Head = head;
        control.BodyPrefab = body;
        control.FoodPrefab = food;
        control.Width = width;
        control.Height = height;
    }
}
