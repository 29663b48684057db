/*
 * Game over buttons: each raises the UI press event, then loads either the menu or the game scene
 * by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverUI : MonoBehaviour
{

    public void OnBackToMenuButtonClick()
    {
        GameEvents.OnUIPress?.Invoke();
        SceneManager.LoadScene("MainMenu");
    }

    public void OnRestartButtonClick()
    {
        GameEvents.OnUIPress?.Invoke();
        SceneManager.LoadScene("MainScene");
    }
}
