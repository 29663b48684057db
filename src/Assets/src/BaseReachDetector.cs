/*
 * Sits on an enemy; touching the Player-tagged collider reports the enemy and then removes it.
 */
using UnityEngine;

public class BaseReachDetector : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            EnemyEvents.OnEnemyReachedBase?.Invoke(gameObject);
            Destroy(gameObject);
        }
    }
}
