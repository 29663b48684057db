/*
 * Holds the data leak tuning. UpgradeStats adjusts its multipliers by name, and the Current
 * properties combine them with the base values.
 */
using UnityEngine;

public class DataLeakStats : MonoBehaviour
{
    public GameObject projectilePrefab;
    public float baseSpawnInterval;
    public float baseProjectileSpawnRange = 2f;
    public int baseProjectileCount;
    public float baseProjectileDamage;
    public float baseProjectileSpeed = 9f;
    public float baseLifetime = 2f;

    public float spawnIntervalMultiplier = 1f;
    public float projectileDamageMultiplier = 1f;
    public int projectileCountMultiplier;


    public float CurrentSpawnInterval => baseSpawnInterval * spawnIntervalMultiplier;
    /// <summary>
    /// Added, not multiplied: base 3 with a bonus of 2 gives 5 projectiles.
    /// </summary>
    public int CurrentProjectileCount => baseProjectileCount + projectileCountMultiplier;

    public float CurrentProjectileDamage => (baseProjectileDamage * projectileDamageMultiplier);


    public void UpgradeStats(string upgradeStat, float value)
    {
        if (upgradeStat == "DataLeakProjectileDamage")
        {
            projectileDamageMultiplier += value;
        }

        else if (upgradeStat == "DataLeakSpawnInterval")
        {
            // Subtracting shortens the interval: base 4 with a multiplier of 1 - 0.1 gives 3.6
            // seconds.
            spawnIntervalMultiplier -= value;
        }

        else if (upgradeStat == "DataLeakProjectileCount")
        {
            // The cast truncates, so 1.7 adds only one projectile. Unknown names change nothing.
            projectileCountMultiplier += (int)value;
        }
    }
}
