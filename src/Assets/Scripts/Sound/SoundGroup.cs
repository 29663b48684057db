/*
 * Asset holding a named list of sounds, one of which can be picked at random.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "NewSoundGroup", menuName = "Game/SoundGroup")]
public class SoundGroup : ScriptableObject
{
    public string groupName;
    public List<SoundData> sounds;

    public SoundData GetRandomSound()
    {
        // The integer Range excludes sounds.Count, so any index it returns is valid, but an empty
        // list still throws on sounds[0].
        int index = Random.Range(0, sounds.Count);
        return sounds[index];
    }
}
