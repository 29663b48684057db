/*
 * Asset holding one line of dialogue: who speaks and what they say.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewDialogueLine", menuName = "Game/DialogueLine")]
public class DialogueLine : ScriptableObject
{
    public string speaker;
    public string text;
}
