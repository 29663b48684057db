/*
 * Per-enemy tuning read by EnemyHealth, PathFollower and PlayerHealth.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float maxHealth = 10f;
    public float damage = 10f;
    public float armorCoef;
    public float moveSpeed = 2f;
}
