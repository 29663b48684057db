/*
 * Answers a data leak click by launching extra projectiles at enemies currently listed by
 * EnemiesInRange. The count comes from CurrentProjectileCount in DataLeakStats. Each projectile
 * gets its own random spawn point and its own randomly chosen target, with damage and speed taken
 * from the stats.
 */
using UnityEngine;

public class DataLeakManager : MonoBehaviour
{

    [SerializeField] private DataLeakStats dataLeakStats;
    [SerializeField] private EnemiesInRange enemiesInRange;

    void OnEnable()
    {
        PlayerEvents.OnDataLeakClicked += HandleDataLeakClick;
    }

    private void OnDisable()
    {
        PlayerEvents.OnDataLeakClicked -= HandleDataLeakClick;
    }
    void Update()
    {
        
    }

    private void HandleDataLeakClick()
    {
        for(int i = 0; i < dataLeakStats.CurrentProjectileCount; i++)
        {
            // With no enemies in range, an iteration spawns nothing.
            if (enemiesInRange.enemiesInRange.Count>0)
            {
                float projectileRangeX = Random.Range(-dataLeakStats.baseProjectileSpawnRange, dataLeakStats.baseProjectileSpawnRange);
                float projectileRangeY = Random.Range(-dataLeakStats.baseProjectileSpawnRange, dataLeakStats.baseProjectileSpawnRange);
                // Spawn points are world positions in a square around the origin: with range 2,
                // both x and y fall between -2 and 2.
                Vector2 spawnPosition = new Vector2(projectileRangeX, projectileRangeY);

                // The int overload excludes the upper bound, so the index always lands inside the
                // list.
                int enemyIndex = Random.Range(0, enemiesInRange.enemiesInRange.Count);

                Transform enemyTarget = enemiesInRange.enemiesInRange[enemyIndex].transform;
                Quaternion projectileRotation = dataLeakStats.projectilePrefab.transform.rotation;

                GameObject projectile = Instantiate(dataLeakStats.projectilePrefab, spawnPosition, projectileRotation);

                Projectile projectileComponent = projectile.GetComponent<Projectile>();

                projectileComponent.enemyTransform = enemyTarget;
                projectileComponent.damage = dataLeakStats.CurrentProjectileDamage;
                projectileComponent.speed = dataLeakStats.baseProjectileSpeed;

            }


        }
    }
}
