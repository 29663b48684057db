/*
 * Plays music and sound effects for the whole game as one persistent instance. The first
 * AudioManager kept in Awake survives scene loads, loads saved volumes and subscribes its handlers
 * to game, enemy and player events; any later copy destroys itself. Handlers map each event to a
 * SoundGroup, pick a random clip and play it on a free pooled source, or on a dedicated source for
 * data leaks. Menu and wave events decide which music track plays, and currentMusicTrack records
 * it.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private static AudioManager Instance;

    public AudioSource musicSource;
    public AudioSource[] sfxSources = new AudioSource[10];
    public AudioSource dataLeakSource;

    public float musicVolume;
    public float sfxVolume;

    public SoundData currentMusicTrack;

    [Header("Музыка")]
    public SoundData menuMusic;
    public SoundData gameMusic1;
    public SoundData gameMusic2;

    [Header("Звуки")]
    public SoundGroup hit;
    public SoundData uiFocus;
    public SoundGroup dataLeakSpawn;
    public SoundGroup shot;
    public SoundGroup playerDamaged;
    public SoundGroup uiPress;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            // Saved volumes default to 0.5 when no value has been stored yet.
            musicVolume = PlayerPrefs.GetFloat("musicVolume", 0.5f);
            sfxVolume = PlayerPrefs.GetFloat("sfxVolume", 0.5f);

            GameEvents.OnMenuOpened += HandleMenuOpened;
            GameEvents.OnWaveStarted += HandleWaveStarted;
            GameEvents.OnUIPress += HandleUIPress;
            GameEvents.OnPlayerDamaged += HandlePlayerDamaged;
            GameEvents.OnDataLeakSpawned += HandleDataLeakSpawned;
            EnemyEvents.OnEnemyHit += HandleEnemyHit;
            PlayerEvents.OnPlayerAttacked += HandlePlayerAttack;
            GameEvents.OnMusicVolumeChanged += HandleMusicVolumeChanged;
            GameEvents.OnSFXVolumeChanged += HandleSFXVolumeChanged;
        }
        else if (Instance != null)
        {
            Destroy(gameObject);
        }

    }

    void Start()
    {
        musicSource.volume = 0.7f * musicVolume;
    }

    void OnDestroy()
    {
        GameEvents.OnMenuOpened -= HandleMenuOpened;
        GameEvents.OnWaveStarted -= HandleWaveStarted;
        GameEvents.OnUIPress -= HandleUIPress;
        GameEvents.OnPlayerDamaged -= HandlePlayerDamaged;
        GameEvents.OnDataLeakSpawned -= HandleDataLeakSpawned;
        EnemyEvents.OnEnemyHit -= HandleEnemyHit;
        PlayerEvents.OnPlayerAttacked -= HandlePlayerAttack;
        GameEvents.OnMusicVolumeChanged -= HandleMusicVolumeChanged;
        GameEvents.OnSFXVolumeChanged -= HandleSFXVolumeChanged;

        // A destroyed duplicate must not clear the static reference held by the surviving
        // instance.
        if (this == Instance)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// PlayMusic never sets currentMusicTrack itself; its callers assign it right after, and that
    /// is what lets this check skip restarting a track that is already playing.
    /// </summary>
    public void PlayMusic(SoundData musicData)
    {
        if (currentMusicTrack == musicData)
            return;

        musicSource.clip = musicData.audioClip;
        musicSource.volume = musicData.volume * musicVolume;
        musicSource.Play();
    }

    public void StopMusic()
    {
        musicSource.Stop();
        currentMusicTrack = null;
    }

    public void PlaySFX(SoundData sfxData)
    {
        // Uses the first idle source; when every pooled source is busy, the sound is not played.
        foreach (AudioSource source in sfxSources)
        {
            if (!source.isPlaying)
            {
                source.clip = sfxData.audioClip;
                source.volume = sfxData.volume * sfxVolume;
                source.Play();
                break;
            }
        }
    }

    public void PlayDataLeakSFX(SoundData sfxData)
    {

        // With one dedicated source, a new data leak sound cuts off the previous one instead of
        // taking a pooled slot.
        dataLeakSource.clip = sfxData.audioClip;
        dataLeakSource.volume = sfxData.volume * sfxVolume;
        dataLeakSource.Play();

    }

    private void HandlePlayerAttack()
    {
        PlaySFX(shot.GetRandomSound());
    }
    private void HandleEnemyHit()
    {
        PlaySFX(hit.GetRandomSound());
    }

    private void HandleDataLeakSpawned()
    {
        PlayDataLeakSFX(dataLeakSpawn.GetRandomSound());
    }

    void HandlePlayerDamaged()
    {
        PlaySFX(playerDamaged.GetRandomSound());
    }

    void HandleUIPress()
    {
        PlaySFX(uiPress.GetRandomSound());
    }

    void HandleMenuOpened()
    {
        PlayMusic(menuMusic);
        currentMusicTrack = menuMusic;
    }

    /// <summary>
    /// The first wave after the menu switches to gameMusic1. Later waves change track only once the
    /// current one has finished, alternating gameMusic1 and gameMusic2.
    /// </summary>
    void HandleWaveStarted(float waveNumber)
    {
        if (currentMusicTrack == menuMusic)
        {
            PlayMusic(gameMusic1);
            currentMusicTrack = gameMusic1;
        }
        else if (!musicSource.isPlaying && currentMusicTrack == gameMusic1)
        {
            PlayMusic(gameMusic2);
            currentMusicTrack = gameMusic2;
        }
        else if (!musicSource.isPlaying && currentMusicTrack == gameMusic2)
        {
            PlayMusic(gameMusic1);
            currentMusicTrack = gameMusic1;
        }
        else if (!musicSource.isPlaying && currentMusicTrack == null)
        {
            PlayMusic(gameMusic1);
            currentMusicTrack = gameMusic1;
        }


    }

    void HandleMusicVolumeChanged(float value)
    {
        musicVolume = value;
        // Sets the raw value on the source; the track's own volume factor is applied again on the
        // next PlayMusic call.
        musicSource.volume = musicVolume;
    }

    void HandleSFXVolumeChanged(float value)
    {
        // Only affects sound effects started afterwards; sources already playing keep their
        // volume.
        sfxVolume = value;
    }
}
