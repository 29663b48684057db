/*
 * Asset that holds a named dialogue as an ordered list of DialogueLine assets.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NewDialogueData", menuName = "Game/DialogueData")]
public class DialogueData : ScriptableObject
{
    public string dialogueName;
    public List<DialogueLine> lines;
}
