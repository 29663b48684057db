/*
 * Shared static Action fields, some carrying a float or UpgradeData value; listeners attach with
 * += and senders invoke. A field nobody has set stays null, and invoking it then throws.
 */
using System;

public static class GameEvents
{
    public static Action OnMenuOpened;
    public static Action<float> OnWaveStarted;
    public static Action OnUIPress;
    public static Action OnPlayerDamaged;
    public static Action OnDataLeakSpawned;
    public static Action OnWaveCompleted;
    public static Action<float> OnMusicVolumeChanged;
    public static Action<float> OnSFXVolumeChanged;
    public static Action<UpgradeData> OnUpgradeSelected;
}
