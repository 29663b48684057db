/*
 * Wave tuning asset: curves for enemy count and for the health, damage and armor multipliers, caps
 * on count, health and damage, and the spawn interval.
 */
using UnityEngine;



[CreateAssetMenu(fileName = "NewWave", menuName = "Game/Wave")]
public class WaveData : ScriptableObject
{ 
    public AnimationCurve EnemyCountCurve;
    public AnimationCurve HealthMultiplierCurve; 
    public AnimationCurve DamageMultiplierCurve;
    public AnimationCurve ArmorCoefMultiplierCurve;
    public int MaxEnemyCount;
    public float MaxHealthMultiplier;
    public float MaxDamageMultiplier;
    public float spawnInterval;
}
