/*
 * Spawns data-leak prefabs at random on-screen positions, but only while the game manager is in
 * the Playing state. A countdown timer is set to a random value within 1.5 seconds of the stats'
 * current spawn interval. Each spawn sets the leak's lifetime from the stats, raises the spawned
 * event and draws a fresh countdown.
 */
using UnityEngine;

public class DataLeakSpawner : MonoBehaviour
{
    [SerializeField] private Camera mainCamera;
    [SerializeField] private DataLeakStats dataLeakStats;

    [SerializeField] private GameObject dataLeakPrefab;

    [SerializeField] private GameManager gameManager;

    public float spawnInterval;

    void Start()
    {
        // For example, a CurrentSpawnInterval of 4 gives a first delay between 2.5 and 5.5
        // seconds.
        spawnInterval = Random.Range(dataLeakStats.CurrentSpawnInterval - 1.5f, dataLeakStats.CurrentSpawnInterval + 1.5f);
    }
    void Update()
    {
        if (gameManager.currentState == GameManager.gameState.Playing)
        {
            // The timer only counts down during Playing, so other states freeze it.
            if (spawnInterval <= 0f)
            {
                GameObject dataLeak = Instantiate(dataLeakPrefab, GenerateRandomSpawnPosition(), dataLeakPrefab.transform.rotation);
                dataLeak.GetComponent<DataLeakComponent>().lifetime = dataLeakStats.baseLifetime;

                GameEvents.OnDataLeakSpawned?.Invoke();
                // The interval is re-read on each spawn, so changes to CurrentSpawnInterval apply
                // from the next cycle.
                spawnInterval = Random.Range(dataLeakStats.CurrentSpawnInterval - 1.5f, dataLeakStats.CurrentSpawnInterval + 1.5f);
            }
            else
            {
                spawnInterval -= Time.deltaTime;
            }
        }
    }

    private Vector2 GenerateRandomSpawnPosition()
    {
        // The 0.1–0.9 range keeps spawns inset 10% from each screen edge.
        float randomX = Random.Range(0.1f, 0.9f);
        float randomY = Random.Range(0.1f, 0.9f);

        Vector2 randomViewportPoint = new Vector2(randomX, randomY);

        return mainCamera.ViewportToWorldPoint(randomViewportPoint);
    }

}
