/*
 * Pause menu buttons. Continue goes through GameManager.TogglePause so that state, time scale and
 * the panel change together, while restart and quit load scenes by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseUI : MonoBehaviour
{
    [SerializeField] private GameManager gameManager;
    public void OnContinueButtonClick()
    {
        GameEvents.OnUIPress?.Invoke();
        gameManager.TogglePause();
    }

    public void OnRestartButtonClick()
    {
        GameEvents.OnUIPress?.Invoke();
        SceneManager.LoadScene("MainScene");
    }

    public void OnQuitButtonClick()
    {
        GameEvents.OnUIPress?.Invoke();
        SceneManager.LoadScene("MainMenu");
    }
}
