/*
 * Plays Tetris through the shell. It reads each piece's cells by rounding its children's world
 * positions to whole grid coordinates. Pieces are children of the Tetris object, and the tests
 * take the last child as the falling piece. Enter narrows the game's Tetrominoes array to one
 * prefab before the game starts, so every piece is known in advance. Drop moves an O from its
 * start columns with one command, waits a time suited to the distance, and then presses down.
 */
using System.Linq;
using Assets.Scripts.Singleton;
using UnityEngine;
using Xunit;

public class TetrisTests
{
    /// <summary>Into Tetris from the menu with only the prefab at that index (0 I, 1 O), so that the play can be planned.</summary>
    static Shell Enter(int piece)
    {
        // The prefab list is swapped after one "next" but before "accept". That way the very first
        // piece already comes from the narrowed list. Six more "next" commands reach Tetris.
        Shell shell = Harness.Start(new[] { "next" });
        Game game = shell.Scene.Tetris.GetComponent<Game>();
        game.Tetrominoes = new[] { game.Tetrominoes[piece] };
        for (int i = 0; i < 6; i++) shell.Do("next");
        shell.Do("accept");
        shell.Do("wait 0.1");
        return shell;
    }

    static GameObject[] Pieces(Shell shell) =>
        Enumerable.Range(0, shell.Scene.Tetris.transform.childCount).Select(i => shell.Scene.Tetris.transform.GetChild(i).gameObject).ToArray();

    static GameObject Current(Shell shell) => Pieces(shell).Last();

    static (int x, int y)[] Cells(GameObject piece) => Enumerable.Range(0, piece.transform.childCount)
        .Select(i => piece.transform.GetChild(i).position).Select(p => (Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y))).ToArray();

    /// <summary>An O, from its start at columns 4 and 5, moved to column and dropped.</summary>
    static void Drop(Shell shell, int column)
    {
        if (column != 4)
        {
            shell.Do(column < 4 ? "left" : "right");
            // A four-column move (to column 0 or 8) gets 0.4 seconds, and shorter moves get 0.2
            // seconds.
            shell.Do(System.Math.Abs(column - 4) == 4 ? "wait 0.4" : "wait 0.2");
        }
        shell.Do("down");
        shell.Do("wait 0.8");
    }

    [Fact]
    public void PlayedFromTheMenuAPieceFallsMovesTurnsOncePerPressAndLandsAndTheShownOneComes()
    {
        Shell shell = Harness.Play(6);
        Transform panel = shell.Scene.PanelLife.transform;
        Assert.Equal(1f, Time.timeScale);
        GameObject piece = Current(shell);
        Assert.Equal("Tetromino", piece.tag);
        GameObject shown = panel.GetChild(panel.childCount - 1).gameObject;
        // Of the preview panel's children, only the last is active. It must match the piece that
        // comes next.
        Assert.Equal(new[] { shown }, Enumerable.Range(0, panel.childCount).Select(i => panel.GetChild(i).gameObject).Where(g => g.activeSelf));
        int x = Cells(piece).Min(c => c.x);
        shell.Do("left");
        shell.Do("wait 0.1");
        Assert.Equal(x - 1, Cells(piece).Min(c => c.x));
        shell.Do("fire");
        shell.Do("wait 0.3");
        // One fire press turns the piece by 90 degrees, which reads as 270 on z.
        Assert.Equal(270f, piece.transform.rotation.eulerAngles.z, 1);
        int y = Cells(piece).Min(c => c.y);
        shell.Do("down");
        shell.Do("wait 0.2");
        // One down press drops the piece at least four rows in 0.2 seconds. A second press and one
        // second of waiting land it on row 0.
        Assert.True(Cells(piece).Min(c => c.y) <= y - 4);
        shell.Do("down");
        shell.Do("wait 1");
        Assert.Equal(0, Cells(piece).Min(c => c.y));
        // Once the piece lands, the previewed piece becomes current and the preview hides. The
        // landed piece must then stay on row 0.
        Assert.Equal(shown.name, Current(shell).name);
        Assert.False(shown.activeSelf);
        shell.Do("wait 1");
        Assert.Equal(0, Cells(piece).Min(c => c.y));
        Assert.Empty(EngineRunner.Errors);
    }

    [Fact]
    public void APieceStopsAtTheSideTheFloorAndOtherBlocksAndDoesNotTurnThroughThem()
    {
        Shell shell = Enter(0);
        for (int n = 0; n < 2; n++)
        {
            GameObject piece = Current(shell);
            shell.Do("fire");
            shell.Do("wait 0.1");
            shell.Do("left");
            shell.Do("wait 0.8");
            Assert.All(Cells(piece), c => Assert.Equal(0, c.x));
            shell.Do("fire");
            shell.Do("wait 0.1");
            Assert.All(Cells(piece), c => Assert.Equal(0, c.x));
            shell.Do("down");
            shell.Do("wait 1");
            Assert.Equal(4 * n, Cells(piece).Min(c => c.y));
        }
        Assert.Empty(EngineRunner.Errors);
    }

    [Fact]
    public void FullRowsGoTheRowsAboveComeDownTheScoreAndHighScoreRiseAndTheFallQuickens()
    {
        Shell shell = Enter(1);
        Control_txt hud = shell.Scene.Hud;
        // O pieces at columns 0, 2, 4 and 6 fill rows 0 and 1 of columns 0 to 7, and a second O at
        // column 4 stacks on rows 2 and 3. No row is complete yet, so the score stays 0. The O at
        // column 8 completes both rows, they clear, and the stacked O comes down to rows 0 and 1.
        // Score and high score both become 20.
        foreach (int column in new[] { 0, 2, 4, 6, 4 })
            Drop(shell, column);
        Assert.Equal("0", hud.Score.text);
        Drop(shell, 8);
        shell.Do("wait 0.4");
        Assert.Equal(new[] { (4, 0), (4, 1), (5, 0), (5, 1) }, Pieces(shell).SkipLast(1).SelectMany(Cells).OrderBy(c => c));
        Assert.Equal(("20", "20", "1"), (hud.Score.text, hud.HighScore.text, hud.Speed.text));
        Transform falling = Current(shell).transform;
        float top = falling.position.y;
        // The wait starts at the new piece's first step. Three rows in the next 0.9 seconds shows
        // the faster fall.
        while (falling.position.y == top)
            shell.Do("wait 0.02");
        shell.Do("wait 0.9");
        Assert.Equal(top - 3, falling.position.y, 3);
        Assert.Empty(EngineRunner.Errors);
    }

    [Fact]
    public void NoRoomForANewPieceEndsTheGameKeepingTheHighScoreAndEnteringAgainStartsClean()
    {
        Shell shell = Enter(1);
        Scene scene = shell.Scene;
        StorageLocal.Instance._SetHighScoreByNameGame(StorageLocal.TypeGame.Tetris, 30);
        // With only O pieces dropping straight down at columns 4 and 5, the stack reaches the top
        // within 4.5 seconds and no new piece fits. The game object then hides, the control
        // buttons show and all pieces are removed. The preset high score of 30 is kept.
        shell.Do("down");
        shell.Do("wait 4.5");
        Assert.False(scene.Tetris.activeSelf);
        Assert.True(scene.BtnControl.activeSelf);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Tetromino"));
        Assert.Equal(30, StorageLocal.Instance.GetHighScoreByNameGame(StorageLocal.TypeGame.Tetris));
        // Seven "next" commands and "accept" enter Tetris again. Score and speed read 0, and a
        // single new piece falls to row 0.
        for (int i = 0; i < 7; i++) shell.Do("next");
        shell.Do("accept");
        shell.Do("wait 0.1");
        Assert.Equal(("0", "0"), (scene.Hud.Score.text, scene.Hud.Speed.text));
        GameObject piece = Assert.Single(Pieces(shell));
        shell.Do("down");
        shell.Do("wait 0.8");
        Assert.Equal(0, Cells(piece).Min(c => c.y));
        Assert.Empty(EngineRunner.Errors);
    }
}
