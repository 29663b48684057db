/*
 * Shows the current wave number while enabled, subscribing to the wave-start event on enable and
 * unsubscribing on disable.
 */
using UnityEngine;
using TMPro;
public class WaveText : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text;


    private void OnEnable()
    {
        GameEvents.OnWaveStarted += HandleWaveStarted;
    }


    private void OnDisable()
    {
        
        GameEvents.OnWaveStarted -= HandleWaveStarted;
    }


    private void HandleWaveStarted(float waveNumber)
    {
        // The cast truncates, so 3.7 is shown as 3.
        int intWaveNumber = (int)waveNumber; 
        text.text = $"Волна: {intWaveNumber}";
    }
}
