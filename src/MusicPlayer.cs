/*
 * Plays the main music, moving from one clip to a queued next clip. Callers choose the next clip
 * with SetNextMusicMenu, ResetNextGameMusic or RandomizeNextGameMusic, then start it with Play or
 * PlayIfNew. Update starts nextClip again whenever playback stops while playing is wanted, so a
 * clip repeats until a different one is queued. Stem requests are passed to the MusicStem at the
 * given index.
 */
using UnityEngine;
using RenvaTra.Signals;
using RenvaTra.ChainReactions;
using System.Collections.Generic;
using RenvaTra.InCommon;
using RenvaTra.ProgrammableValidation;

public class MusicPlayer : PVMonoBehaviour
{
    public const string TAG = "MainMusic";


    [SerializeField]
    AudioClip menuMusic;

    [SerializeField]
    AudioClip startMusic;



    [SerializeField]
    AudioClip[] randomMusic;

    [SerializeField]
    MusicStem[] stems;

    AudioClip nextClip = null;
    public AudioSource mainMusic { get; private set; }
    /// <summary>
    /// Holds the clips not yet drawn in the current shuffle round.
    /// </summary>
    List<AudioClip> clipDeck = new List<AudioClip>();

    protected override void OnValidation ( OperationResultHandler pResultHandler )
    {
        mainMusic = GetElement<AudioSource>(TAG);
    }


    public float volume
    {
        get
        {
            return mainMusic.volume;
        }

        set
        {
            ChangeVolume(value);
        }

    }

    bool playMainMusic = true;

    /// <summary>
    /// Starts menu music, queued to loop, only when nothing has been assigned yet; the stems fade
    /// on sheTime.
    /// </summary>
    public void Setup(SheTimeProvider sheTime)
    {
        foreach(MusicStem stem in stems) stem.timeProvider = sheTime;
        if(mainMusic.clip == null)
        {
            mainMusic.clip = nextClip = menuMusic;
            mainMusic.Play();
        }
    }

    public void SetNextMusicMenu()
    {
        nextClip = menuMusic;
    }

    /// <summary>
    /// Refills the deck without startMusic, so startMusic plays first and is not drawn again in the
    /// first round.
    /// </summary>
    public void ResetNextGameMusic()
    {
        clipDeck.Clear();
        clipDeck.AddRange(randomMusic);
        if(clipDeck.Contains(startMusic))
        {
            clipDeck.Remove(startMusic);
        }

        nextClip = startMusic;
    }

    /// <summary>
    /// Example: clips A, B and C, with C queued and the deck empty. The deck refills as A and B, B
    /// is drawn, and C is added back, leaving A and C. This prevents the same clip from playing
    /// twice in a row across a refill.
    /// </summary>
    public void RandomizeNextGameMusic()
    {
        AudioClip lastClip = null;
        if(clipDeck.Count == 0)
        {
            clipDeck.AddRange(randomMusic);
            if(clipDeck.Contains(nextClip))
            {
                clipDeck.Remove(nextClip);
                lastClip = nextClip;
            }
        }

        nextClip = clipDeck.Random();
        clipDeck.Remove(nextClip);

        if(lastClip != null)
        {
            clipDeck.Add(lastClip);
        }



    }

    /// <summary>
    /// Restarts only when a different clip is queued, so calling it with the current clip does not
    /// restart that clip.
    /// </summary>
    public void PlayIfNew()
    {
        if(nextClip != mainMusic.clip)
        {
            Play();
        }
    }

    void Update()
    {
        if(playMainMusic)
        {
            if(!mainMusic.isPlaying)
            {
                mainMusic.clip = nextClip;
                mainMusic.Play();
            }
        }
        else
        {
            if(mainMusic.isPlaying)
            {
                mainMusic.Pause();
            }
        }
    }

    /// <summary>
    /// After Play, the call to Update finds the source playing and does nothing. Its job is to
    /// apply the playMainMusic flag at once.
    /// </summary>
    public void Play()
    {
        mainMusic.clip = nextClip;
        mainMusic.Play();
        playMainMusic = true;
        Update();

    }

    /// <summary>
    /// Clearing playMainMusic keeps Update from restarting the clip on later frames.
    /// </summary>
    public void Pause()
    {
        mainMusic.Pause();
        playMainMusic = false;
        Update();
    }


    private void ChangeVolume(float volume)
    {
        mainMusic.volume = volume;
    }

    /// <summary>
    /// The stem index must be within the stems array set in the inspector.
    /// </summary>
    public void AddStemRequest(IStemRequest requester, int stem)
    {
        stems[stem].AddRequest(requester);
    }

    public void RemoveStemRequest(IStemRequest requester, int stem)
    {
        stems[stem].RemoveRequest(requester);
    }
}
