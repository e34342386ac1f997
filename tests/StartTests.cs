/*
 * Checks what a first start saves and plays, and that saved settings survive into a new process.
 * RunProgram launches the built Example.dll with dotnet in a temporary working folder. It writes
 * the commands to the program's standard input, one per line, closes that input so the program can
 * finish, and returns everything the program printed.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstRunSavesTheDefaultsAndPlaysMenuMusicAtTheSavedVolume()
    {
        Play.Fresh();
        Assert.Equal("scene Menu", Example.Show().Split('\n')[0]);
        AudioPoint music = Game.Get<AudioSystem>().GetMusicPoint();
        Assert.True(music.isPlaying);
        Assert.Equal("MenuMusic", music.clip.name);
        Assert.Equal(1f, music.volume);
        Assert.Equal(1f, Data.music);
        Assert.Equal(1f, Data.sfx);
        // First-run defaults: player level 1, health max 100, shield max 20, AutoFire, level 0 and
        // Weapon1 unlocked, Weapon2 locked.
        Assert.Equal(1, Data.playerlevel);
        Assert.Equal(100f, Data.playerHealthMax);
        Assert.Equal(20f, Data.shieldMax);
        Assert.Equal(AimFireMode.AutoFire, Data.aimFireMode);
        Assert.True(Data.GetLevel(0));
        Assert.True(Data.GetWeapon("Weapon1"));
        Assert.False(Data.GetWeapon("Weapon2"));
    }

    [Fact]
    public void SecondRunOfTheProgramKeepsWhatTheFirstSaved()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        try
        {
            // Only the first process moves the music slider, so the 0.30 volume that the second
            // process reports must come from what the first one saved.
            RunProgram(folder, "click SettingsButton", "slide MusicSlider 0.3");
            string shown = RunProgram(folder, "show");
            Assert.Contains("playing MenuMusic volume 0.30", shown);
        }
        finally
        {
            // The recursive delete runs even when an assertion fails, removing whatever both runs
            // wrote.
            Directory.Delete(folder, true);
        }
    }

    private static string RunProgram(string folder, params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            WorkingDirectory = folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using (Process program = Process.Start(start))
        {
            program.StandardInput.Write(string.Join("\n", commands) + "\n");
            program.StandardInput.Close();
            // The output is read to the end before WaitForExit so that a full output pipe cannot
            // stall the child process.
            string output = program.StandardOutput.ReadToEnd();
            program.WaitForExit();
            Assert.Equal(0, program.ExitCode);
            return output;
        }
    }
}
