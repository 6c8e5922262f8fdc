// Tetris: the board's root with Game, and the seven piece prefabs (tag "Tetromino"), each placed where it starts, its
// four blocks on cells of the 10 by 20 board (cell x, y at world x, y). A block blinks and goes through
// ChangeAlphaColor and DestroyChildScript when its row is cleared.
using UnityEngine;

public partial class Scene
{
    partial void BuildTetris()
    {
        Views[Tetris] = ("Tetris", -0.5f, -0.5f, 9.5f, 19.5f);
        Tetris.AddComponent<Game>().Tetrominoes = new[]
        {
            Piece("I", 4.5f, 17.5f, -1.5f, 0.5f, -0.5f, 0.5f, 0.5f, 0.5f, 1.5f, 0.5f),
            Piece("O", 4.5f, 18.5f, -0.5f, -0.5f, 0.5f, -0.5f, -0.5f, 0.5f, 0.5f, 0.5f),
            Piece("T", 4, 18, -1, 0, 0, 0, 1, 0, 0, 1),
            Piece("S", 4, 18, -1, 0, 0, 0, 0, 1, 1, 1),
            Piece("Z", 4, 18, -1, 1, 0, 1, 0, 0, 1, 0),
            Piece("J", 4, 18, -1, 1, -1, 0, 0, 0, 1, 0),
            Piece("L", 4, 18, -1, 0, 0, 0, 1, 0, 1, 1),
        };
    }

    /// <summary>A piece prefab at (x, y), turning about that point, with blocks at the four offsets given.</summary>
    GameObject Piece(string name, float x, float y, params float[] offsets)
    {
        GameObject piece = Make(name, Prefabs, x, y, "Tetromino");
        for (int i = 0; i < 8; i += 2)
        {
            GameObject block = Sprite(name, piece, x + offsets[i], y + offsets[i + 1]);
            block.AddComponent<ChangeAlphaColor>();
            block.AddComponent<DestroyChildScript>();
        }
        return piece;
    }
}
