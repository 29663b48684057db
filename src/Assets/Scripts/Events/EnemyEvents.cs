/*
 * Shared static Action fields; code subscribes with += and raises them by invoking.
 */
using System;
using UnityEngine;

public static class EnemyEvents
{
    public static Action OnEnemyHit;
    public static Action<GameObject> OnEnemyReachedBase;
}
