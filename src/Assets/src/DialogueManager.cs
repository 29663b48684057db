/*
 * Plays tutorial dialogue one line at a time, typing each line into the player or boss text box
 * according to its speaker. The typing coroutines set isTyping, which stops AdvanceDialogue from
 * skipping a line while it is being typed. They also show the continue indicator when they finish,
 * which Update needs before a mouse press can advance. After the last line, EndDialogue hides the
 * tutorial UI.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class DialogueManager : MonoBehaviour
{
    public DialogueData dialogueData;

    public int currentLineIndex = 0;
    public bool isTyping = false;

    public float typingSpeed;
    public TextMeshProUGUI bossText;
    public TextMeshProUGUI nerdosaurText;
    public GameObject tutorialUI;
    public GameObject continueIndicator;

    private void Update()
    {
        
        if (tutorialUI.activeInHierarchy && continueIndicator.activeInHierarchy)
        {
            // GetMouseButton stays true while the button is held, so holding it advances again
            // each time a line finishes typing.
            if(Input.GetMouseButton(0))
            {
                AdvanceDialogue();
            }
        }
    }

    public void StartDialogue()
    {
        currentLineIndex = 0;
        bossText.text = "";
        nerdosaurText.text = "";
        tutorialUI.SetActive(true);
        ShowCurrentLine();
    }

    private void ShowCurrentLine()
    {
        // A speaker other than "Player" or "Boss" starts no typing and leaves the continue
        // indicator as it was.
        if (dialogueData.lines[currentLineIndex].speaker == "Player")
        {
            StartCoroutine(TypePlayerText(dialogueData.lines[currentLineIndex].text));
            continueIndicator.SetActive(false);
        }

        else if (dialogueData.lines[currentLineIndex].speaker == "Boss")
        {
            StartCoroutine(TypeBossText(dialogueData.lines[currentLineIndex].text));
            continueIndicator.SetActive(false);
        }
    }

    public IEnumerator TypeBossText(string text) 
    { 
        isTyping = true; 
        // Only this box is cleared, so the player's box keeps showing its last line.
        bossText.text = ""; 
        foreach (char c in text) 
        {
            bossText.text += c; 
            // Realtime waits ignore Time.timeScale, so typing still runs while the game is paused.
            yield return new WaitForSecondsRealtime(typingSpeed); 
        } 
        isTyping = false;
        continueIndicator.SetActive(true);
    }

    public IEnumerator TypePlayerText(string text)
    {
        isTyping = true;
        nerdosaurText.text = "";
        foreach (char c in text)
        {
            nerdosaurText.text += c;
            yield return new WaitForSecondsRealtime(typingSpeed);
        }
        isTyping = false;
        continueIndicator.SetActive(true);
    }

    public void AdvanceDialogue()
    {
        if (!isTyping)
        {
            currentLineIndex++;
            // With 3 lines, advancing from index 2 makes it 3, which is not below Count, so the
            // dialogue ends.
            if(currentLineIndex < dialogueData.lines.Count)
            {
                ShowCurrentLine();
            }
            else
            {
                EndDialogue();
            }
        }
    }
    public void EndDialogue()
    {
        tutorialUI.SetActive(false);
        currentLineIndex = 0;
    }
}
