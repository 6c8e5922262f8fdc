// The start program's commands: the on-screen buttons by name, the joystick and fire held for the next wait, wait,
// and show, which prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Assets.Scripts.Singleton;
using UnityEngine;

public class Shell
{
    public readonly Scene Scene;
    /// <summary>
    /// Show's text and the unknown-command message are written here.
    /// </summary>
    readonly TextWriter output;

    public Shell(Scene scene, TextWriter output)
    {
        Scene = scene;
        this.output = output;
    }

    /// <summary>Carries out one command line; a command other than wait and show is followed by one frame.</summary>
    public void Do(string line)
    {
        // Case and extra spaces are dropped, so "  WAIT 2 " becomes wait and 2; a blank line does
        // nothing and runs no frame.
        string[] words = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        ManageAllGame menu = Scene.Menu;
        Control_ButtonGame buttons = Scene.Buttons;
        switch (words[0])
        {
            case "next": menu.Next(); break;
            case "prev": menu.Preview(); break;
            case "accept": menu._Accept(); break;
            case "pause": buttons.ShowPauseGame(); break;
            case "continue": buttons.Continue(); break;
            case "menu": buttons.ExitMenuGame(); break;
            // Returns without stepping a frame, so nothing runs after the exit button.
            case "quit": buttons.Exit(); return;
            case "sound": buttons.MusicClick(); break;
            case "yes": buttons.WatchVideoYes(); break;
            case "no": buttons.WatchVideoNo(); break;
            // Directions and fire only set the input and return: it is held until the next wait
            // runs. Left then up sets both axes, while left then right leaves only right.
            case "left": EngineRunner.SetAxis("Horizontal", -1); buttons.moveSound(); return;
            case "right": EngineRunner.SetAxis("Horizontal", 1); buttons.moveSound(); return;
            case "up": EngineRunner.SetAxis("Vertical", 1); buttons.moveSound(); return;
            case "down": EngineRunner.SetAxis("Vertical", -1); buttons.moveSound(); return;
            case "fire": EngineRunner.SetButton("Fire1", true); buttons.AttackSound(); return;
            case "wait":
                // A missing or unreadable number counts as 1, and the number is parsed with
                // invariant culture, so "wait 0.5" works in any locale.
                EngineRunner.Run(words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s) ? s : 1);
                // The input is cleared after the run, so a held direction or fire lasts exactly
                // one wait.
                EngineRunner.SetAxis("Horizontal", 0);
                EngineRunner.SetAxis("Vertical", 0);
                EngineRunner.SetButton("Fire1", false);
                return;
            case "show": output.Write(Show()); return;
            default: output.WriteLine("unknown command: " + words[0]); return;
        }
        // Menu and button commands get one frame here, so their effect is already visible to the
        // next show.
        EngineRunner.Step();
    }

    public string Show()
    {
        var text = new StringBuilder();
        Control_txt hud = Scene.Hud;
        // Counts the active children of PanelLife (Life1 to Life5), giving 0 to 5.
        int lives = Enumerable.Range(0, Scene.PanelLife.transform.childCount).Count(i => Scene.PanelLife.transform.GetChild(i).gameObject.activeSelf);
        text.AppendLine($"Score: {hud.Score.text}  High score: {hud.HighScore.text}  Speed: {hud.Speed.text}  Lives: {lives}  {hud.txtVolume.text}  {hud.lbltime.text}");
        // The first active game root decides the view; if none is active, the menu lines are
        // printed instead and no picture follows.
        var root = Scene.Views.Keys.FirstOrDefault(r => r.activeSelf);
        ManageAllGame menu = Scene.Menu;
        if (root != null) text.AppendLine("Game: " + Scene.Views[root].title);
        else if (menu.Started) text.AppendLine("Menu preview: " + Scene.Views.Values.ElementAt(menu._index).title);
        else text.AppendLine("Menu: press next, prev or accept");
        // Only panels active in the hierarchy are listed, and AdsPanel also shows its txtAds text
        // in quotes.
        string panels = string.Join(", ", new[] { Scene.PausePanel, Scene.AdsPanel, Scene.DeathEffect, Scene.BtnControl, Scene.BtnReSet }
            .Where(p => p.activeInHierarchy).Select(p => p == Scene.AdsPanel ? $"{p.name} \"{hud.txtAds.text}\"" : p.name));
        if (panels != "") text.AppendLine("Open: " + panels);
        if (root != null) Picture(text, Scene.Views[root]);
        return text.ToString();
    }

    /// <summary>One character a world unit: the first letter of each visible sprite's name, in the game's box.</summary>
    void Picture(StringBuilder text, (string title, float x0, float y0, float x1, float y1) v)
    {
        // The box is rounded up to whole cells: Tetris's -0.5 to 9.5 by -0.5 to 19.5 gives 10 by
        // 20, and FireFlies gives 10 by 14.
        int w = (int)Math.Ceiling(v.x1 - v.x0), h = (int)Math.Ceiling(v.y1 - v.y0);
        var cells = Enumerable.Range(0, h).Select(_ => Enumerable.Repeat('.', w).ToArray()).ToArray();
        foreach (GameObject g in EngineRunner.AllObjects.Where(o => o.activeInHierarchy && !UnderCanvas(o.transform)))
        {
            SpriteRenderer r = g.GetComponent<SpriteRenderer>();
            if (r == null || !r.enabled) continue;
            Vector3 p = g.transform.position;
            // The offset is floored: a Tetris block at x 4 is 4.5 from x0 and lands in column 4. A
            // later object in the same cell overwrites an earlier one.
            int x = (int)Math.Floor(p.x - v.x0), y = (int)Math.Floor(p.y - v.y0);
            if (x >= 0 && x < w && y >= 0 && y < h) cells[y][x] = g.name[0];
        }
        // Rows are printed from the top down, because y grows upward.
        for (int y = h - 1; y >= 0; y--) text.AppendLine(new string(cells[y]));
    }

    /// <summary>
    /// Walks up the parents, so anything under Canvas is left out of the picture even if it has a
    /// sprite.
    /// </summary>
    bool UnderCanvas(Transform t) => t != null && (t.gameObject == Scene.Canvas || UnderCanvas(t.parent));
}
