/*
 * Sound asset created from the Game/Sound menu, bundling a clip with name, volume, looping flag
 * and a category enum.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewSound", menuName = "Game/Sound")]
public class SoundData : ScriptableObject
{
    public string soundName;
    public AudioClip audioClip;
    public float volume;
    public bool loop;

    public enum category
    {
        Music,
        SFX,
        UI
    }
}
