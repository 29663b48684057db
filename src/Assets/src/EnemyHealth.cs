/*
 * Tracks an enemy's health, mirrors it on a HealthBar, plays the hit animation and destroys the
 * enemy at zero.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    private float currentHealth;

    [SerializeField] private HealthBar healthBar;

    [SerializeField] private Animator animator;

    private Enemy enemy;

    void Start()
    {
        enemy = gameObject.GetComponent<Enemy>();

        currentHealth = enemy.maxHealth;
        healthBar.SetMaxHealth(currentHealth);
    }

    void Update()
    {

    }

    public void TakeDamage(float damage)
    {
        EnemyEvents.OnEnemyHit?.Invoke();

        // Damage is scaled by armorCoef: 5 damage against a coefficient of 0.8 removes 4 health.
        currentHealth -= (damage * enemy.armorCoef);
        healthBar.SetHealth(currentHealth);
        animator.SetTrigger("TakeDamage");

        if (currentHealth <= 0f)
        {
            Destroy(gameObject);
        }
    }

}
