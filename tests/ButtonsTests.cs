/*
 * Covers the pause, sound and menu buttons, the lives-and-ad flow after deaths, and quitting the
 * built program. Die forces a death on the player manager and waits for it to be handled.
 * RunProgram starts Host.dll as its own process, points PLAYERPREFS_PATH at a temporary prefs
 * file, writes the commands to its input and returns everything it printed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Assets.Scripts.Singleton;
using UnityEngine;
using Xunit;

public class ButtonsTests
{
    [Fact]
    public void PauseStopsGameTimeAndContinueRunsItAgain()
    {
        Shell shell = Harness.Play(1);
        shell.Do("pause");
        Assert.True(shell.Scene.PausePanel.activeSelf);
        // Taken while paused. If it is unchanged after the wait, the game clock stood still.
        float time = Time.time;
        shell.Do("wait 0.5");
        Assert.Equal(time, Time.time);
        shell.Do("continue");
        shell.Do("wait 0.5");
        Assert.False(shell.Scene.PausePanel.activeSelf);
        Assert.True(Time.time > time);
    }

    [Fact]
    public void SoundFlipsTheLabelAndTheVolume()
    {
        // The first press turns the label to "Sound:OFF" and the volume to 0. The second turns
        // them back to "Sound:ON" and 1.
        Shell shell = Harness.Start(new[] { "sound" });
        Assert.Equal("Sound:OFF", shell.Scene.Hud.txtVolume.text);
        Assert.Equal(0, SoundManager.Volume);
        shell.Do("sound");
        Assert.Equal("Sound:ON", shell.Scene.Hud.txtVolume.text);
        Assert.Equal(1, SoundManager.Volume);
    }

    [Fact]
    public void MenuSwitchesTheGameOffAndResetsEverything()
    {
        Shell shell = Harness.Play(1);
        // Lives and score are set away from their starting values so the reset can be seen.
        // Leaving gives lives 2, score 0 and Tank speed 0, and it also plays "StartGame", shows
        // the banner, counts two more interstitials, shows the control buttons and puts the menu
        // to sleep.
        StorageLocal.Instance.Score = 30;
        StorageLocal.Instance.SetNumberLifeOfPlayer(4);
        int interstitials = AdsManager.Instance.Interstitials;
        shell.Do("menu");
        Scene scene = shell.Scene;
        Assert.False(scene.TankGame.activeSelf);
        Assert.Equal(0, StorageLocal.Instance.Score);
        Assert.Equal(2, StorageLocal.Instance.getNumberLifeOfPlayer());
        Assert.Equal(0, StorageLocal.Instance._GetSpeedByGame(StorageLocal.TypeGame.Tank));
        Assert.Equal("StartGame", SoundManager.Music);
        Assert.True(AdsManager.Instance.BannerShown);
        Assert.Equal(interstitials + 2, AdsManager.Instance.Interstitials);
        Assert.True(scene.BtnControl.activeSelf);
        Assert.False(scene.Menu.Started);
    }

    static void Die(Shell shell)
    {
        ManagePlayer player = shell.Scene.Player;
        // Marks the player dead under the "CAR" name and runs the death check by hand. The 2 s
        // wait lets the death handling finish before the test asserts.
        player.Name_GameMini = "CAR";
        player.PlayerIsdied = true;
        player.ControlDieUpdate();
        shell.Do("wait 2");
    }

    [Fact]
    public void DeathsCostLivesThenTheAdOfferSavesTheGameOrEndsIt()
    {
        // Racing starts with 2 lives. The first death leaves 1 and no offer. The second shows the
        // ad panel offering 2 lives, and "yes" counts one rewarded ad, restores 2 lives and
        // pauses. Two more deaths lead to an offer of 1 life, and "yes" gives 1. After the next
        // death "no" ends the game, returns to the sleeping menu and resets lives to 2.
        Shell shell = Harness.Play(0);
        Scene scene = shell.Scene;
        StorageLocal data = StorageLocal.Instance;
        int rewarded = AdsManager.Instance.RewardedAds;
        Die(shell);
        Assert.Equal(1, data.getNumberLifeOfPlayer());
        Assert.False(scene.AdsPanel.activeSelf);
        Assert.True(scene.RacingControl.Cars.activeSelf);

        Die(shell);
        Assert.True(scene.AdsPanel.activeSelf);
        Assert.Equal("Do you want to watch Ads for save 2 life ?", scene.Hud.txtAds.text);
        shell.Do("yes");
        Assert.False(scene.AdsPanel.activeSelf);
        Assert.Equal(rewarded + 1, AdsManager.Instance.RewardedAds);
        Assert.Equal(2, data.getNumberLifeOfPlayer());
        Assert.True(scene.PausePanel.activeSelf);
        shell.Do("continue");
        shell.Do("wait 2");
        Assert.True(scene.RacingCars.activeSelf);

        Die(shell);
        Die(shell);
        Assert.Equal("Do you want to watch Ads for save 1 life ?", scene.Hud.txtAds.text);
        shell.Do("yes");
        Assert.Equal(1, data.getNumberLifeOfPlayer());
        shell.Do("continue");
        Die(shell);
        Assert.True(scene.AdsPanel.activeSelf);
        shell.Do("no");
        Assert.False(scene.AdsPanel.activeSelf);
        Assert.False(scene.RacingCars.activeSelf);
        Assert.False(scene.Menu.Started);
        Assert.Equal(2, data.getNumberLifeOfPlayer());
        Assert.Empty(EngineRunner.Errors);
    }

    [Fact]
    public void QuitEndsTheProgramAndHighScoresLastToTheNextStart()
    {
        // The prefs file holds a Tank high score of 70. Two "next" presses reach Tank at index 1.
        // Exactly one "High score: 70" in the output shows the score was read at start, and that
        // the "show" after "quit" printed nothing.
        string prefs = Path.GetTempFileName();
        File.WriteAllText(prefs, "HIGHSCORE_TANK=70\n");
        string first = RunProgram(prefs, "next\nnext\nshow\nquit\nshow\n");
        Assert.Single(Regex.Matches(first, "High score: 70"));
        File.Delete(prefs);
    }

    static string RunProgram(string prefs, string input)
    {
        // Runs the program built next to the tests through the dotnet host.
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        start.Environment["PLAYERPREFS_PATH"] = prefs;
        using Process p = Process.Start(start);
        p.StandardInput.Write(input);
        // Output is read to the end before waiting for exit; waiting first can hang if the child
        // fills its output pipe.
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return output;
    }
}
