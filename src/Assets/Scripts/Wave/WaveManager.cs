/*
 * Spawns the enemies of a wave and reports when the wave is over. SpawnWave asks WaveGenerator for
 * a plan and starts a coroutine that keeps rolling a chance and spawns each matching enemy type at
 * the plan's portal. Each spawned enemy gets that portal's path and scaled stats, and the
 * coroutine waits spawnInterval after each spawn. When the coroutine ends it sets waveSpawned, and
 * Update then checks every 2 seconds until the tracked in-range list is empty, raises
 * OnWaveCompleted and resets.
 */
using UnityEngine;
using System.Collections;

public class WaveManager : MonoBehaviour
{
    [SerializeField] private PathData topPathData;
    [SerializeField] private PathData bottomPathData;
    [SerializeField] private Vector2 topSpawnPoint = new Vector2(0, 6);
    [SerializeField] private Vector2 bottomSpawnPoint;
    [SerializeField] private EnemiesInRange enemiesInRange;
    [SerializeField] private WaveGenerator waveGeneratorComponent;
    /// <summary>
    /// Seconds left until the next emptiness check; it is reset to 2 after every check.
    /// </summary>
    private float waveTimer = 2;
    /// <summary>
    /// The spawning coroutine sets this when it ends, and it is cleared once completion is
    /// reported; CheckWaveCompleted does nothing while it is false.
    /// </summary>
    bool waveSpawned = false;
    [SerializeField] private GameObject baseNerdPrefab;
    [SerializeField] private GameObject bigNerdPrefab;
    private void Start()
    {
        
    }

    private void Update()
    {
        CheckWaveCompleted();       
    }
    public void SpawnWave(float waveNumber)
    {
        WaveGenerator.WaveDataStruct waveInfo = waveGeneratorComponent.GenerateWave(waveNumber);
        // Each call starts its own coroutine.
        StartCoroutine(SpawnEnemies(waveInfo));

    }

    private IEnumerator SpawnEnemies(WaveGenerator.WaveDataStruct waveData) 
    {
        // The count is a float, so 2.3 still spawns 3 enemies: the loop goes 2.3, 1.3, 0.3, then
        // stops at -0.7.
        float enemiesToSpawn = waveData.enemyCount;
        while (enemiesToSpawn > 0)
        {
            float chanceToSpawn = Random.Range(0, 1.0f);   //  0 ------>  1 
                                                           //  0f / 0.1f / 0.2f / 0.3f ->BaseNerd,| 0.1f/0.2f/0.3f/0.4f  ->BigNerd
            foreach (WaveGenerator.EnemySpawnDataStruct enemyData in waveData.enemies)
            {


                // Every type whose band contains the roll spawns. A roll on a shared endpoint
                // therefore spawns two enemies, and the count can drop below zero.
                if (chanceToSpawn <= enemyData.spawnRangeTop && chanceToSpawn >= enemyData.spawnRangeBottom)
                {
                    // Only Top and Bottom are handled, and each uses its own spawn point and path
                    // asset.
                    if (waveData.portalBehaviour == "Top")
                    {
                        GameObject enemyObject = InstantiateEnemyWithType(enemyData.enemyType, topSpawnPoint);

                        PathFollower pathFollower1 = enemyObject.GetComponent<PathFollower>();
                        pathFollower1.SetPath(topPathData.wayPoints);

                        Enemy enemy = enemyObject.GetComponent<Enemy>();
                        // Multiplies the instance's base stats; for example, maxHealth 100 with a
                        // 1.5 multiplier becomes 150.
                        enemy.maxHealth = enemy.maxHealth * enemyData.healthMultiplier;
                        enemy.damage = enemy.damage * enemyData.damageMultiplier;
                        enemy.armorCoef = enemy.armorCoef * enemyData.armorCoefMultiplier;
                        enemiesToSpawn -= 1;

                        // The wait follows every spawn, so the coroutine ends one interval after
                        // the last enemy appears.
                        yield return new WaitForSeconds(waveData.spawnInterval);
                    }
                    else if (waveData.portalBehaviour == "Bottom")
                    {
                        GameObject enemyObject = InstantiateEnemyWithType(enemyData.enemyType, bottomSpawnPoint);

                        PathFollower pathFollower1 = enemyObject.GetComponent<PathFollower>();
                        pathFollower1.SetPath(bottomPathData.wayPoints);

                        Enemy enemy = enemyObject.GetComponent<Enemy>();
                        enemy.maxHealth = enemy.maxHealth * enemyData.healthMultiplier;
                        enemy.damage = enemy.damage * enemyData.damageMultiplier;
                        enemy.armorCoef = enemy.armorCoef * enemyData.armorCoefMultiplier;
                        enemiesToSpawn -= 1;
                        yield return new WaitForSeconds(waveData.spawnInterval);
                    }
                }
            }

        }
        waveSpawned = true;
    }

    /// <summary>
    /// Maps a type name to its prefab and keeps the prefab's own rotation; an unknown name is
    /// logged and returns null.
    /// </summary>
    private GameObject InstantiateEnemyWithType(string enemyType, Vector2 spawnPoint)
    {
        if (enemyType == "BaseNerd")
        {
            GameObject enemyObject = Instantiate(baseNerdPrefab, spawnPoint, baseNerdPrefab.transform.rotation);
            return enemyObject;
        }
        else if (enemyType == "BigNerd")
        {
            GameObject enemyObject = Instantiate(bigNerdPrefab, spawnPoint, bigNerdPrefab.transform.rotation);
            return enemyObject;
        }
        Debug.Log($"Creating null enemy");

        return null;
    }

    private void CheckWaveCompleted()
    {
        if (waveSpawned == true)
        {
            // Emptiness is sampled only after the timer runs down, at most once every 2 seconds
            // rather than on every frame.
            if(waveTimer <= 0)
            {
                if (enemiesInRange.enemiesInRange.Count == 0)
                {
                    GameEvents.OnWaveCompleted?.Invoke();
                    
                    waveTimer = 2;
                    waveSpawned = false;
                    
                }
                else
                {
                    waveTimer = 2;
                }
                
            }
            else
            {
                waveTimer -= Time.deltaTime;
            }

        }
    }
}
