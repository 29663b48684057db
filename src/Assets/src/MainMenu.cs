/*
 * Main menu buttons start the game scene, quit, or run the tutorial dialogue from a
 * DialogueManager on the same object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public DialogueManager dialogueManager;

    private void Start()
    {
        dialogueManager = GetComponent<DialogueManager>();
        GameEvents.OnUIPress?.Invoke();
        // Raising OnMenuOpened is what starts the menu music in AudioManager.
        GameEvents.OnMenuOpened?.Invoke();
    }
    public void OnPlayButtonClick()
    {
        GameEvents.OnUIPress?.Invoke();
        SceneManager.LoadScene("MainScene");
    }

    public void OnQuitButtonClick()
    {
        GameEvents.OnUIPress?.Invoke();
        Application.Quit();
    }

    public void OnTutorialButtonClick()
    {
        GameEvents.OnUIPress?.Invoke();
        dialogueManager.StartDialogue();
    }
}
