/*
 * Holds the player's base stats and modifiers; each Current value is base times modifier.
 * ApplyUpgrade adds an upgrade value to one modifier by name, logs the results and raises
 * OnPlayerStatsChanged so that AttackComponent and PlayerHealth copy the new values. An unknown
 * name changes nothing and raises no event.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour
{
    public float baseMaxHealth = 100;
    public float baseDamage = 5f;
    public float baseFireRate = 0.5f;
    public float baseProjectileSpeed = 9f;

    public float healthModifier = 1f;
    public float damageModifier = 1f;
    public float fireRateModifier = 1f;
    public float projectileSpeedModifier = 1f;

    public float CurrentMaxHealth => (baseMaxHealth * healthModifier);
    public float CurrentDamage => (baseDamage * damageModifier);
    /// <summary>
    /// Seconds between shots, so a lower value fires faster.
    /// </summary>
    public float CurrentFireRate => (baseFireRate * fireRateModifier);
    public float CurrentProjectileSpeed => (baseProjectileSpeed * projectileSpeedModifier);

    public void ApplyUpgrade(string upgradeStat, float value)
    {
        if (upgradeStat == "Health")
        {
            healthModifier += value;
            Debug.Log($"Урон - {CurrentDamage}, ХП - {CurrentMaxHealth}, Файррейт - {CurrentFireRate}, Скорость снаряда - {CurrentProjectileSpeed}");
            PlayerEvents.OnPlayerStatsChanged?.Invoke();
        }
        else if (upgradeStat == "Damage")
        {
            // Modifiers grow additively: two 0.2 damage upgrades give 1.4, so 5 base damage
            // becomes 7.
            damageModifier += value;
            Debug.Log($"Урон - {CurrentDamage}, ХП - {CurrentMaxHealth}, Файррейт - {CurrentFireRate}, Скорость снаряда - {CurrentProjectileSpeed}");
            PlayerEvents.OnPlayerStatsChanged?.Invoke();
        }
        else if (upgradeStat == "FireRate")
        {
            // Subtracting shortens the interval: a 0.1 upgrade takes 0.5 seconds down to 0.45.
            fireRateModifier -= value;
            Debug.Log($"Урон - {CurrentDamage}, ХП - {CurrentMaxHealth}, Файррейт - {CurrentFireRate}, Скорость снаряда - {CurrentProjectileSpeed}");
            PlayerEvents.OnPlayerStatsChanged?.Invoke();
        }
        else if (upgradeStat == "ProjectileSpeed")
        {
            projectileSpeedModifier += value;
            Debug.Log($"Урон - {CurrentDamage}, ХП - {CurrentMaxHealth}, Файррейт - {CurrentFireRate}, Скорость снаряда - {CurrentProjectileSpeed}");
            PlayerEvents.OnPlayerStatsChanged?.Invoke();
        }
    }

}
