/*
 * Plays the game end to end by sending typed commands to Program.Do and checking the text that
 * "look" prints. Each test gets a new instance whose constructor sends console output to a
 * StringWriter, builds the menu and seeds the random generator. Run clears that buffer before each
 * batch, so it returns only the batch's own output. WaitFor advances time in quarter seconds and
 * takes the first upgrade whenever the upgrade panel shows, so tests can reach later waves and
 * game over.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Each job of the game, played through the start's scenes and typed commands.
public class JobTests
{
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        // Console output is global, so tests rely on running one at a time.
        Console.SetOut(output);
        Program.Start();
        // The seed is set after Start, so the menu's first frame runs before it. Everything the
        // tests then drive uses the same random sequence on every run.
        UnityEngine.Random.InitState(1);
    }

    // Runs the commands and returns what the program printed.
    string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (var command in commands) Program.Do(command);
        return output.ToString();
    }

    /// <summary>
    /// Single throws unless exactly one object in the scene carries the component.
    /// </summary>
    static T Only<T>() => Host.objects.Select(o => o.GetComponent<T>()).Single(c => c != null);

    static string[] Lines(string screen, string part) => screen.Split('\n').Where(l => l.Contains(part)).ToArray();

    // Waits until the screen shows the part, taking the first upgrade whenever a wave is over.
    string WaitFor(string part)
    {
        // A run gets at most 1000 steps of 0.25 s, which is 250 s of game time; after that it
        // throws.
        for (int i = 0; i < 1000; i++)
        {
            var screen = Run("wait 0.25", "look");
            if (screen.Contains(part)) return screen;
            if (screen.Contains("UpgradePanel")) Run("press Upgrade1");
        }
        throw new Exception($"never shown: {part}");
    }

    [Fact]
    public void MainMenuPlaysMusicOpensTheGameAndQuits()
    {
        Assert.Contains("♪Menu", Run("look"));
        Assert.Contains("scene: MainScene", Run("press Play", "wait 0.1", "look"));

        // Rebuilds and restarts the menu, so Quit is pressed on a fresh menu.
        Program.Start();
        Run("press Quit");
        Assert.True(Host.quit);
    }

    [Fact]
    public void TutorialTypesEachLineAndClosesAfterTheLast()
    {
        var typing = Run("press Tutorial", "wait 0.2", "look");
        Assert.Contains("BossText (-4, -3) \"Нердоз", typing);
        Assert.DoesNotContain("нерды", typing);
        Assert.DoesNotContain("ContinueIndicator", typing);

        var typed = Run("wait 2", "look");
        Assert.Contains("BossText (-4, -3) \"Нердозавр, нерды идут на нашу базу!\"", typed);
        Assert.Contains("ContinueIndicator", typed);
        Assert.Contains("NerdosaurText (4, -3) \"Что мне делать, босс?\"", Run("click 0 0", "wait 2", "look"));

        // After the first line, the five-line dialogue takes three more click-and-wait rounds to
        // reach its last line. The panel is still showing then, and one more click closes it.
        Assert.Contains("TutorialPanel", Run("click 0 0", "wait 4", "click 0 0", "wait 4", "click 0 0", "wait 4", "look"));
        Assert.DoesNotContain("TutorialPanel", Run("click 0 0", "look"));
    }

    [Fact]
    public void SettingsSaveTheVolumesAndShowThemBackInTheMenu()
    {
        Assert.Contains("MusicSlider (6, 1) 0.5/1", Run("look"));

        var moved = Run("slide music 0.2", "slide sfx 0.3", "press Tutorial", "look");
        Assert.Contains("♪Menu 0.2", moved);
        Assert.Contains("♪Click 0.3", moved);

        // Escape, then Menu on the pause panel, goes back to the main menu. There the sliders must
        // show the saved values, and exactly one AudioManager line must be playing menu music.
        var back = Run("press Play", "wait 0.1", "key escape", "press Menu", "wait 0.1", "look");
        Assert.Contains("MusicSlider (6, 1) 0.2/1", back);
        Assert.Contains("SfxSlider (6, -1) 0.3/1", back);
        Assert.Contains("♪Menu", Assert.Single(Lines(back, "AudioManager")));
    }

    [Fact]
    public void WavesSendEnemiesFromTheirPortalAlongTheirPath()
    {
        var start = Run("press Play", "wait 0.1", "look");
        Assert.Contains("WaveText (0, 4.5) \"Волна: 1\"", start);
        Assert.Contains("BaseNerd(Clone) (0, 5.83)", Assert.Single(Lines(start, "Nerd")));

        var later = Run("wait 1.5", "look");
        Assert.Contains("BaseNerd(Clone) (-0.17, 3)", later);
        Assert.Contains("BaseNerd(Clone) (0, 5.87)", later);

        WaitFor("UpgradePanel");
        // Setting the counter to 6 before choosing makes the next wave read 6 and come from the
        // bottom portal.
        Only<GameManager>().currentWave = 6;
        var bottom = Run("press Upgrade1", "wait 0.1", "look");
        Assert.Contains("Волна: 6", bottom);
        Assert.Contains("Nerd(Clone) (0, -5.8", Assert.Single(Lines(bottom, "Nerd")));
    }

    [Fact]
    public void TowerShootsTheFirstEnemyAtItsFireRateUntilItDies()
    {
        var first = Run("press Play", "wait 0.5", "look");
        Assert.Single(Lines(first, "Projectile"));
        Assert.Contains("10/10", Assert.Single(Lines(first, "Nerd")));
        Assert.Equal(2, Lines(Run("wait 0.1", "look"), "Projectile").Length);
        // Health falls from 10 to 6 to 2. The next check finds only a fresh 10/10 nerd near the
        // spawn, so the first one has died.
        Assert.Contains("BaseNerd(Clone) (0, 4.03) 6/10", Run("wait 0.4", "look"));
        Assert.Contains("2/10", Run("wait 0.4", "look"));
        Assert.Contains("BaseNerd(Clone) (0, 5.47) 10/10", Assert.Single(Lines(Run("wait 0.4", "look"), "Nerd")));
    }

    [Fact]
    public void EnemiesAtTheBaseEndTheGameAndItsButtonsRestartOrLeave()
    {
        Run("press Play");
        var health = Regex.Match(WaitFor("♪Damage"), @"HealthBar \(-6, 4\.5\) (\S+)/(\S+)");
        // A damage sound with health still between 1 and max − 1 shows the base was hit but is
        // still standing.
        Assert.InRange(float.Parse(health.Groups[1].Value), 1, float.Parse(health.Groups[2].Value) - 1);

        var over = WaitFor("GameOverPanel");
        Assert.Contains("HealthBar (-6, 4.5) 0/", over);
        // The wave manager is no longer active once the game is over. The next line checks that
        // the nerds don't move either.
        Assert.DoesNotContain("WaveManager", over);
        Assert.Equal(Lines(over, "Nerd"), Lines(Run("wait 1", "look"), "Nerd"));

        var restarted = Run("press Restart", "wait 0.1", "look");
        Assert.Contains("Волна: 1", restarted);
        Assert.Contains("HealthBar (-6, 4.5) 100/100", restarted);
        Assert.Contains("BaseNerd(Clone) (0, 5.83)", restarted);

        WaitFor("GameOverPanel");
        Assert.Contains("scene: MainMenu", Run("press Menu", "wait 0.1", "look"));
    }

    [Fact]
    public void DataLeaksVanishOrFireTheirShotsWhenClicked()
    {
        Run("press Play");
        var leak = Lines(WaitFor("DataLeak(Clone)"), "DataLeak(Clone)").Single();
        // A leak that isn't clicked is gone after 2 s.
        Assert.DoesNotContain(leak, Run("wait 2", "look"));

        var screen = WaitFor("DataLeak(Clone)");
        var at = Regex.Match(screen, @"DataLeak\(Clone\) \((\S+), (\S+)\)");
        var clicked = Run($"click {at.Groups[1]} {at.Groups[2]}", "look");
        Assert.Contains("mouse clicked", clicked);
        Assert.DoesNotContain("DataLeak(Clone)", clicked);
        // One click adds exactly the volley size, 3 projectiles.
        Assert.Equal(Lines(screen, "Projectile").Length + 3, Lines(clicked, "Projectile").Length);
    }

    [Fact]
    public void UpgradesOfferThreeAndApplyTheChosenOne()
    {
        Run("press Play");
        var choices = WaitFor("UpgradePanel");
        var offered = Regex.Matches(choices, @"Upgrade\d \(\S+, \S+\) \[(\w+)\]").Select(m => m.Groups[1].Value).ToList();
        Assert.Equal(3, offered.Distinct().Count());
        var stats = Only<PlayerStats>();
        var leaks = Only<DataLeakStats>();
        string Stats() => $"{stats.CurrentMaxHealth} {stats.CurrentDamage} {stats.CurrentFireRate} {stats.CurrentProjectileSpeed} {leaks.CurrentProjectileDamage} {leaks.CurrentSpawnInterval} {leaks.CurrentProjectileCount}";
        var before = Stats();

        var chosen = Run("press Upgrade1", "wait 0.1", "look");
        Assert.NotEqual(before, Stats());
        Assert.DoesNotContain("UpgradePanel", chosen);
        Assert.Contains("Волна: 2", chosen);
        Assert.Contains($"Item1 (-3, -4.5) [{offered[0]}] \"1\"", chosen);

        WaitFor("UpgradePanel");
        var manager = Only<UpgradeManager>();
        // Raising the selection event with the upgrade already held adds a second stack to the
        // same bar item.
        GameEvents.OnUpgradeSelected(manager.playerUpgrades.Keys.Single());
        Assert.Contains($"Item1 (-3, -4.5) [{offered[0]}] \"2\"", Run("look"));
    }

    [Fact]
    public void EscapePausesAndThePausePanelResumesOrRestarts()
    {
        var paused = Run("press Play", "wait 1", "key escape", "look");
        Assert.Contains("PausePanel (0, 0) \"Пауза\"", paused);
        // While paused, a second of waiting leaves every nerd where it was.
        Assert.Equal(Lines(paused, "Nerd"), Lines(Run("wait 1", "look"), "Nerd"));

        var resumed = Run("key escape", "wait 0.1", "look");
        Assert.DoesNotContain("PausePanel", resumed);
        Assert.NotEqual(Lines(paused, "Nerd"), Lines(resumed, "Nerd"));

        Assert.DoesNotContain("PausePanel", Run("key escape", "press Continue", "look"));
        var restarted = Run("key escape", "press Restart", "wait 0.1", "look");
        Assert.DoesNotContain("PausePanel", restarted);
        Assert.Contains("BaseNerd(Clone) (0, 5.83)", Assert.Single(Lines(restarted, "Nerd")));
    }

    [Fact]
    public void OneAudioManagerPlaysTheMusicAndSoundsOfEachScene()
    {
        Assert.Contains("♪Menu", Run("look"));
        var game = Run("press Play", "wait 1", "look");
        foreach (var sound in new[] { "♪Game1", "♪Click", "♪Shot", "♪Hit" }) Assert.Contains(sound, game);
        Assert.Contains("♪Leak", WaitFor("DataLeak(Clone)"));

        WaitFor("UpgradePanel");
        // Waits 90 s, the length given to Game1, before choosing; the second wave then plays
        // Game2.
        var next = Run("wait 90", "press Upgrade1", "wait 0.1", "look");
        Assert.Contains("Волна: 2", next);
        Assert.Contains("♪Game2", next);
    }
}
