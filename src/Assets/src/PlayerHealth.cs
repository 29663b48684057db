/*
 * Holds the base's health. Each enemy reaching the base subtracts its Enemy damage and updates the
 * bar, and OnDeath is raised once health is zero or below. Maximum health is read from PlayerStats
 * on enable and resized when stats change.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    [SerializeField] private float maxHealth;
    [SerializeField] private float currentHealth;
    [SerializeField] private HealthBar healthBar;
    [SerializeField] private PlayerStats playerStats;

    void OnEnable()
    {
        EnemyEvents.OnEnemyReachedBase += HandleEnemyReach;
        PlayerEvents.OnPlayerStatsChanged += HandleStatsChanged;

        maxHealth = playerStats.CurrentMaxHealth;
        healthBar.SetMaxHealth(maxHealth);
        currentHealth = maxHealth;
    }

    void OnDisable()
    {
        EnemyEvents.OnEnemyReachedBase -= HandleEnemyReach;
        PlayerEvents.OnPlayerStatsChanged -= HandleStatsChanged;
    }

    private void HandleEnemyReach(GameObject enemy)
    {
        currentHealth -= enemy.GetComponent<Enemy>().damage;
        healthBar.SetHealth(currentHealth);
        GameEvents.OnPlayerDamaged?.Invoke();

        if (currentHealth <= 0)
        {
            PlayerEvents.OnDeath?.Invoke();
        }
    }

    private void HandleStatsChanged()
    {
        float healthDifference = playerStats.CurrentMaxHealth - maxHealth;

        maxHealth = playerStats.CurrentMaxHealth;
        // The current value shifts by the change in maximum: a maximum going from 100 to 120 with
        // 60 left gives 80 out of 120.
        currentHealth += healthDifference;

        healthBar.SetMaxHealth(maxHealth);
        healthBar.SetHealth(currentHealth);
    }
}
