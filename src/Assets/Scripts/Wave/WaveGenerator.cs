/*
 * Turns a wave number into a spawn plan. The plan holds the enemy count, the spawn interval, the
 * enemy types with their spawn-chance bands and stat multipliers, and the portal the wave uses.
 * The count and multipliers are sampled from curves on the serialized wave asset, while the type
 * mix and portal come from fixed wave-number brackets. WaveManager uses the plan by rolling a
 * number from 0 to 1 for each spawn attempt and spawning every type whose band contains the roll.
 */
using UnityEngine;

public class WaveGenerator : MonoBehaviour
{
    /// <summary>
    /// Supplies the curves and the spawn interval; GenerateWave reads it on every call.
    /// </summary>
    [SerializeField] private WaveData waveData;

    /// <summary>
    /// Holds the plan for one wave. enemyCount stays a float as sampled from the curve, and enemies
    /// and portalBehaviour stay null when no bracket matches.
    /// </summary>
    public struct WaveDataStruct
    {
        public float waveNumber, enemyCount;
        public EnemySpawnDataStruct[] enemies;
        public string portalBehaviour;
        public float spawnInterval;
    }

    /// <summary>
    /// Describes one enemy type's share of a wave. A roll r from 0 to 1 selects this type when
    /// spawnRangeBottom &lt;= r &lt;= spawnRangeTop, and the three multipliers scale the stats of
    /// the spawned enemy.
    /// </summary>
    public struct EnemySpawnDataStruct
    {
        public string enemyType;
        public float spawnRangeTop, spawnRangeBottom;
        public float healthMultiplier, damageMultiplier, armorCoefMultiplier;
    }
    /// <summary>
    /// Each bracket tests a whole-number range with inclusive ends. A fractional number between
    /// brackets such as 5.5, anything below 1 and anything above 100 match no bracket, so the plan
    /// comes back with only the wave number, count and interval set.
    /// </summary>
    public WaveDataStruct GenerateWave(float waveNumber)
    {
        
        WaveDataStruct wdStruct = new WaveDataStruct();
        wdStruct.waveNumber = waveNumber;
        // The curve is sampled at the wave number itself, so its time axis is in waves, and the
        // result may be fractional.
        wdStruct.enemyCount = waveData.EnemyCountCurve.Evaluate(waveNumber);
        wdStruct.spawnInterval = waveData.spawnInterval;


        // Waves 1 to 5 use only BaseNerd, whose band from 0 to 1 covers every roll, and spawn at
        // the top portal.
        if (waveNumber >= 1 && waveNumber <= 5)
        {
            EnemySpawnDataStruct enemyType1 = new EnemySpawnDataStruct();
            enemyType1.enemyType = "BaseNerd";
            enemyType1.spawnRangeTop = 1;
            enemyType1.spawnRangeBottom = 0;

            // Every type in a bracket reads the same three curves at the same wave, so all types
            // in that bracket scale identically.
            enemyType1.healthMultiplier = waveData.HealthMultiplierCurve.Evaluate(waveNumber);
            enemyType1.damageMultiplier = waveData.DamageMultiplierCurve.Evaluate(waveNumber);
            enemyType1.armorCoefMultiplier = waveData.ArmorCoefMultiplierCurve.Evaluate(waveNumber);

            wdStruct.enemies = new EnemySpawnDataStruct[1];
            wdStruct.enemies[0] = enemyType1;

            

            // The portal alternates from one bracket to the next: Top, Bottom, Top, Bottom, Top.
            wdStruct.portalBehaviour = "Top";
        }


        //6 to 10
        else if (waveNumber >= 6 && waveNumber <= 10)
        {
            // Waves 6 to 10 give BigNerd rolls from 0 to 0.1 and BaseNerd rolls from 0.1 to 1, so
            // about one spawn in ten is a BigNerd; a roll of exactly 0.1 lies in both bands.
            EnemySpawnDataStruct enemyType1 = new EnemySpawnDataStruct();
            enemyType1.enemyType = "BaseNerd";
            enemyType1.spawnRangeTop = 1;
            enemyType1.spawnRangeBottom = 0.1f;

            enemyType1.healthMultiplier = waveData.HealthMultiplierCurve.Evaluate(waveNumber);
            enemyType1.damageMultiplier = waveData.DamageMultiplierCurve.Evaluate(waveNumber);
            enemyType1.armorCoefMultiplier = waveData.ArmorCoefMultiplierCurve.Evaluate(waveNumber);


            EnemySpawnDataStruct enemyType2 = new EnemySpawnDataStruct();
            enemyType2.enemyType = "BigNerd";
            enemyType2.spawnRangeTop = 0.1f;
            enemyType2.spawnRangeBottom = 0;

            enemyType2.healthMultiplier = waveData.HealthMultiplierCurve.Evaluate(waveNumber);
            enemyType2.damageMultiplier = waveData.DamageMultiplierCurve.Evaluate(waveNumber);
            enemyType2.armorCoefMultiplier = waveData.ArmorCoefMultiplierCurve.Evaluate(waveNumber);

            wdStruct.enemies = new EnemySpawnDataStruct[2];
            wdStruct.enemies[0] = enemyType1;
            wdStruct.enemies[1] = enemyType2;

            wdStruct.portalBehaviour = "Bottom";
        }


        //11 to 20
        else if (waveNumber >= 11 && waveNumber <= 20)
        {
            // Waves 11 to 20 widen the BigNerd band to 0 to 0.2, which is about one spawn in five.
            EnemySpawnDataStruct enemyType1 = new EnemySpawnDataStruct();
            enemyType1.enemyType = "BaseNerd";
            enemyType1.spawnRangeTop = 1;
            enemyType1.spawnRangeBottom = 0.2f;

            enemyType1.healthMultiplier = waveData.HealthMultiplierCurve.Evaluate(waveNumber);
            enemyType1.damageMultiplier = waveData.DamageMultiplierCurve.Evaluate(waveNumber);
            enemyType1.armorCoefMultiplier = waveData.ArmorCoefMultiplierCurve.Evaluate(waveNumber);


            EnemySpawnDataStruct enemyType2 = new EnemySpawnDataStruct();
            enemyType2.enemyType = "BigNerd";
            enemyType2.spawnRangeTop = 0.2f;
            enemyType2.spawnRangeBottom = 0;

            enemyType2.healthMultiplier = waveData.HealthMultiplierCurve.Evaluate(waveNumber);
            enemyType2.damageMultiplier = waveData.DamageMultiplierCurve.Evaluate(waveNumber);
            enemyType2.armorCoefMultiplier = waveData.ArmorCoefMultiplierCurve.Evaluate(waveNumber);

            wdStruct.enemies = new EnemySpawnDataStruct[2];
            wdStruct.enemies[0] = enemyType1;
            wdStruct.enemies[1] = enemyType2;

            wdStruct.portalBehaviour = "Top";
        }


        //21 to 30
        else if (waveNumber >= 21 && waveNumber <= 30)
        {
            // Waves 21 to 30 use a BigNerd band of 0 to 0.3, roughly three spawns in ten.
            EnemySpawnDataStruct enemyType1 = new EnemySpawnDataStruct();
            enemyType1.enemyType = "BaseNerd";
            enemyType1.spawnRangeTop = 1;
            enemyType1.spawnRangeBottom = 0.3f;

            enemyType1.healthMultiplier = waveData.HealthMultiplierCurve.Evaluate(waveNumber);
            enemyType1.damageMultiplier = waveData.DamageMultiplierCurve.Evaluate(waveNumber);
            enemyType1.armorCoefMultiplier = waveData.ArmorCoefMultiplierCurve.Evaluate(waveNumber);


            EnemySpawnDataStruct enemyType2 = new EnemySpawnDataStruct();
            enemyType2.enemyType = "BigNerd";
            enemyType2.spawnRangeTop = 0.3f;
            enemyType2.spawnRangeBottom = 0;

            enemyType2.healthMultiplier = waveData.HealthMultiplierCurve.Evaluate(waveNumber);
            enemyType2.damageMultiplier = waveData.DamageMultiplierCurve.Evaluate(waveNumber);
            enemyType2.armorCoefMultiplier = waveData.ArmorCoefMultiplierCurve.Evaluate(waveNumber);

            wdStruct.enemies = new EnemySpawnDataStruct[2];
            wdStruct.enemies[0] = enemyType1;
            wdStruct.enemies[1] = enemyType2;

            wdStruct.portalBehaviour = "Bottom";
        }

        //31 to 100
        else if (waveNumber >= 31 && waveNumber <= 100)
        {
            // Waves 31 to 100 use a BigNerd band of 0 to 0.4; above wave 100 no bracket applies.
            EnemySpawnDataStruct enemyType1 = new EnemySpawnDataStruct();
            enemyType1.enemyType = "BaseNerd";
            enemyType1.spawnRangeTop = 1;
            enemyType1.spawnRangeBottom = 0.4f;

            enemyType1.healthMultiplier = waveData.HealthMultiplierCurve.Evaluate(waveNumber);
            enemyType1.damageMultiplier = waveData.DamageMultiplierCurve.Evaluate(waveNumber);
            enemyType1.armorCoefMultiplier = waveData.ArmorCoefMultiplierCurve.Evaluate(waveNumber);


            EnemySpawnDataStruct enemyType2 = new EnemySpawnDataStruct();
            enemyType2.enemyType = "BigNerd";
            enemyType2.spawnRangeTop = 0.4f;
            enemyType2.spawnRangeBottom = 0;

            enemyType2.healthMultiplier = waveData.HealthMultiplierCurve.Evaluate(waveNumber);
            enemyType2.damageMultiplier = waveData.DamageMultiplierCurve.Evaluate(waveNumber);
            enemyType2.armorCoefMultiplier = waveData.ArmorCoefMultiplierCurve.Evaluate(waveNumber);

            wdStruct.enemies = new EnemySpawnDataStruct[2];
            wdStruct.enemies[0] = enemyType1;
            wdStruct.enemies[1] = enemyType2;

            wdStruct.portalBehaviour = "Top";
        } 

        // The struct is returned by value, and any field not set above keeps its default.
        return wdStruct;
    }
}
