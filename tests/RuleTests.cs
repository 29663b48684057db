/*
 * Checks single rules on components built directly, without scenes or commands. The rules are how
 * a wave number sets portal, enemy shares, counts and multipliers, which upgrades stay on offer,
 * and which stat each upgrade name changes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
    /// <summary>
    /// A straight curve through (0, 0) and (100, 100·slope), so wave n reads slope·n; Line(2) at
    /// wave 6 gives 12 enemies.
    /// </summary>
    static AnimationCurve Line(float slope) => new AnimationCurve(new Keyframe(0, 0), new Keyframe(100, 100 * slope));

    [Theory]
    [InlineData(1, "Top", 0f)]
    [InlineData(6, "Bottom", 0.1f)]
    [InlineData(11, "Top", 0.2f)]
    [InlineData(21, "Bottom", 0.3f)]
    [InlineData(31, "Top", 0.4f)]
    public void EachWaveBandHasItsEnemiesSharesAndPortal(float waveNumber, string portal, float bigNerdShare)
    {
        var waveData = new WaveData { EnemyCountCurve = Line(2), HealthMultiplierCurve = Line(3), DamageMultiplierCurve = Line(4), ArmorCoefMultiplierCurve = Line(5), spawnInterval = 1.5f };
        var wave = Program.Set(new GameObject("Waves").AddComponent<WaveGenerator>(), "waveData", waveData).GenerateWave(waveNumber);

        // The portal changes at waves 1, 6, 11, 21 and 31, going Top, Bottom, Top, Bottom, Top.
        // The interval passes straight through from the wave data.
        Assert.Equal((portal, 2 * waveNumber, 1.5f), (wave.portalBehaviour, wave.enemyCount, wave.spawnInterval));
        var expected = new List<(string, float, float)> { ("BaseNerd", 1, bigNerdShare) };
        if (bigNerdShare > 0) expected.Add(("BigNerd", bigNerdShare, 0));
        // The base nerd covers the range from 1 down to the big share, and the big nerd covers the
        // share down to 0. With a share of 0 the list has no big nerd entry.
        Assert.Equal(expected, wave.enemies.Select(e => (e.enemyType, e.spawnRangeTop, e.spawnRangeBottom)));
        Assert.All(wave.enemies, e => Assert.Equal((3 * waveNumber, 4 * waveNumber, 5 * waveNumber), (e.healthMultiplier, e.damageMultiplier, e.armorCoefMultiplier)));
    }

    [Fact]
    public void ChoicesLeaveOutUpgradesAtMaxStacks()
    {
        // A full upgrade (2 of 2) must be left out. One taken 2 of 3 times, one never taken and
        // the one taken 5 times all stay on offer.
        UpgradeData full = new UpgradeData { maxStacks = 2 }, unlimited = new UpgradeData(), untaken = new UpgradeData { maxStacks = 1 }, taken = new UpgradeData { maxStacks = 3 };
        var manager = new GameObject("Upgrades").AddComponent<UpgradeManager>();
        manager.allUpgrades = new List<UpgradeData> { full, unlimited, untaken, taken };
        manager.playerUpgrades[full] = 2;
        manager.playerUpgrades[unlimited] = 5;
        manager.playerUpgrades[taken] = 2;

        Assert.Equal(new[] { unlimited, untaken, taken }.ToHashSet(), manager.GenerateChoices().ToHashSet());
    }

    [Theory]
    [InlineData("Health", 0.5f, 0, 150f)]
    [InlineData("Damage", 0.5f, 1, 7.5f)]
    [InlineData("FireRate", 0.2f, 2, 0.4f)]
    [InlineData("ProjectileSpeed", 0.5f, 3, 13.5f)]
    [InlineData("DataLeakProjectileDamage", 0.5f, 4, 7.5f)]
    [InlineData("DataLeakSpawnInterval", 0.25f, 5, 3f)]
    [InlineData("DataLeakProjectileCount", 2f, 6, 5f)]
    public void EachStatNameChangesOnlyItsStat(string statType, float value, int changed, float expected)
    {
        var o = new GameObject("Stats");
        var player = o.AddComponent<PlayerStats>();
        // From these bases: 4 s × (1 − 0.25) = 3 s, 3 + 2 = 5 projectiles and 5 × 1.5 = 7.5
        // damage.
        var leaks = Program.Set(o.AddComponent<DataLeakStats>(), "baseSpawnInterval", 4f, "baseProjectileCount", 3, "baseProjectileDamage", 5f);
        float[] Stats() => new[] { player.CurrentMaxHealth, player.CurrentDamage, player.CurrentFireRate, player.CurrentProjectileSpeed, leaks.CurrentProjectileDamage, leaks.CurrentSpawnInterval, leaks.CurrentProjectileCount };
        var stats = Stats();
        stats[changed] = expected;

        // Both components receive every name, so each must leave its stats alone for names it
        // doesn't own; the whole array is compared.
        player.ApplyUpgrade(statType, value);
        leaks.UpgradeStats(statType, value);

        Assert.Equal(stats, Stats());
    }
}
