/*
 * Fires the player's projectiles at enemies found by an EnemiesInRange trigger. Each frame, Update
 * counts the cooldown down. While the range list is non-empty, Attack spawns a Projectile aimed at
 * the first listed enemy and restarts the cooldown. Damage, speed and fire rate are copied from
 * PlayerStats in Start and copied again whenever OnPlayerStatsChanged fires.
 */
using UnityEngine;

public class AttackComponent : MonoBehaviour
{
    [SerializeField] private GameObject attackRangeObject;
    private EnemiesInRange attackRangeComponent;

    [SerializeField] private GameObject projectilePrefab;

    [SerializeField] private PlayerStats playerStats;

    [SerializeField] private float projectileDamage;
    [SerializeField] private float projectileSpeed;
    [SerializeField] private float fireRate;
    /// <summary>
    /// Seconds left until the next shot may fire. It starts at zero, so the first enemy to come
    /// into range is shot at once.
    /// </summary>
    private float fireCooldown;

    void Start()
    {
        attackRangeComponent = attackRangeObject.GetComponent<EnemiesInRange>();

        projectileDamage = playerStats.CurrentDamage;
        projectileSpeed = playerStats.CurrentProjectileSpeed;
        fireRate = playerStats.CurrentFireRate;

        fireCooldown = 0f;
    }
    void OnEnable()
    {
        PlayerEvents.OnPlayerStatsChanged += HandleStatsChanged;
    }

    void OnDisable()
    {
        PlayerEvents.OnPlayerStatsChanged -= HandleStatsChanged;
    }

    void Update()
    {
        UpdateTimers();

        if (attackRangeComponent.enemiesInRange.Count > 0)
        {
            Attack();
        }
    }

    private void Attack()
    {
        if (fireCooldown <= 0f)
        {
            PlayerEvents.OnPlayerAttacked?.Invoke();

            Transform enemyTarget = attackRangeComponent.enemiesInRange[0].transform;
            Quaternion projectileRotation = projectilePrefab.transform.rotation;

            GameObject projectile = Instantiate(projectilePrefab, transform.position, projectileRotation);

            Projectile projectileComponent = projectile.GetComponent<Projectile>();

            projectileComponent.enemyTransform = enemyTarget;
            projectileComponent.damage = projectileDamage;
            projectileComponent.speed = projectileSpeed;

            // fireRate is the pause between shots in seconds: with 0.5 the cooldown refills to
            // 0.5, giving about two shots a second.
            fireCooldown = fireRate;
        }
    }

    private void UpdateTimers()
    {
        if (fireCooldown > 0f)
        {
            fireCooldown -= Time.deltaTime;
        }
    }

    private void HandleStatsChanged()
    {
        projectileDamage = playerStats.CurrentDamage;
        fireRate = playerStats.CurrentFireRate;
        projectileSpeed = playerStats.CurrentProjectileSpeed;
    }

}
