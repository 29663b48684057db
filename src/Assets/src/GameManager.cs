/*
 * Drives the game loop through gameState. Enabling it starts the first wave. A completed wave
 * shows upgrade choices, and choosing one applies it and starts the next wave. Player death stops
 * the wave manager, freezes time and shows the game over screen, while Escape toggles pause only
 * during play.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    [SerializeField] private WaveManager waveManager;
    [SerializeField] private UpgradeManager upgradeManager;
    [SerializeField] private UpgradeUI upgradeUI;
    [SerializeField] private GameOverUI gameOverUI;
    [SerializeField] private PauseUI pauseUI;

    /// <summary>
    /// Holds the number of the next wave to start; StartWave uses it and then increments it.
    /// </summary>
    public float currentWave = 1;

    public enum gameState
    {
       Pending,
       Playing,
       WaveComplete,
       UpgradeSelection,
       Paused,
       GameOver
    }

    public gameState currentState;

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TogglePause();
        }
    }

    private void Awake()
    {
        // Time.timeScale is global and survives scene loads, so without this reset a scene
        // reloaded after a pause or game over would stay frozen.
        Time.timeScale = 1;
    }

    void OnEnable()
    {
        PlayerEvents.OnDeath += HandlePlayerDeath;
        GameEvents.OnWaveCompleted += HandleWaveCompleted;
        GameEvents.OnUpgradeSelected += HandleUpgradeSelected;
        StartWave();
    }

    void OnDisable()
    {
        PlayerEvents.OnDeath -= HandlePlayerDeath;
        GameEvents.OnWaveCompleted -= HandleWaveCompleted;
        GameEvents.OnUpgradeSelected -= HandleUpgradeSelected;
    }

    private void StartWave()
    {

        // Listeners such as AudioManager learn of the wave before its enemies spawn.
        GameEvents.OnWaveStarted?.Invoke(currentWave);
        currentState = gameState.Playing;
        waveManager.SpawnWave(currentWave);
        currentWave++;

    }

    private void HandlePlayerDeath()
    {
        currentState = gameState.GameOver;
        waveManager.gameObject.SetActive(false);
        Time.timeScale = 0;
        gameOverUI.gameObject.SetActive(true);
    }

    private void HandleWaveCompleted()
    {
        currentState = gameState.WaveComplete;
        upgradeUI.ShowChoices(upgradeManager.GenerateChoices());

        // WaveComplete is replaced at once, so code outside this method only ever sees
        // UpgradeSelection.
        currentState = gameState.UpgradeSelection;
    }

    private void HandleUpgradeSelected(UpgradeData upgrade)
    {
        upgradeManager.ApplyUpgrade(upgrade);
        upgradeUI.HideChoices();
        
        StartWave();
    }

    public void TogglePause()
    {
        // In any other state, such as upgrade selection or game over, Escape does nothing.
        if (currentState == gameState.Playing)
        {
            currentState = gameState.Paused;
            Time.timeScale = 0;
            pauseUI.gameObject.SetActive(true);
        }
        else if (currentState == gameState.Paused)
        {
            currentState = gameState.Playing;
            Time.timeScale = 1;
            pauseUI.gameObject.SetActive(false);
        }
    }
}
