/*
 * Fades one audio stem in while at least one requester holds it and out when the last one leaves.
 * Each fade starts from the volume the stem has at that moment and follows fadeCurve over
 * fadeTime, timed by the SheTimeProvider that MusicPlayer.Setup assigns. Update changes the volume
 * only while a fade is running.
 */
using UnityEngine;
using System.Collections.Generic;
using RenvaTra.InCommon;
using RenvaTra.ProgrammableValidation;


public class MusicStem : PVMonoBehaviour
{
    public enum PlayState
    {
        FADE_IN,
        FADE_OUT,
        IDLE
    }


    /// <summary>
    /// Each requester is held at most once; the count decides when to fade out.
    /// </summary>
    List<IStemRequest> requesters = new List<IStemRequest>();

    [SerializeField]
    float baseVolume = 1f;

    [SerializeField]
    float fadeTime = 1f;

    [SerializeField]
    AnimationCurve fadeCurve;

    public AudioSource stem;

    private float startFadeTime = 0f;
    private float startFadeVolume = 0f;
    private PlayState playState = PlayState.IDLE;

    public SheTimeProvider timeProvider;

    protected override void OnValidation ( OperationResultHandler pResultHandler )
    {
        stem = GetElement<AudioSource>();
    }

    public void Play()
    {
        stem.Play();
    }

    public void Pause()
    {
        stem.Pause();
    }

    public void ChangeVolume(float volume)
    {
    }

    public float Volume
    {
        get
        {
            return GetComponent<AudioSource>().volume;
        }
    }

    void Update()
    {
        if(playState == PlayState.IDLE)
        {
            return;
        }

        float lerpValue = (timeProvider.Now() - startFadeTime) / fadeTime;
        float eased = fadeCurve.Evaluate(lerpValue);


        // Example fade in from 0.2 to baseVolume 1: volume goes 0.2 to 1. Fade out from 0.8:
        // target becomes baseVolume-0.8, so it moves by -0.8·eased, reaching 0.
        float targetVolume = startFadeVolume;
        if(playState == PlayState.FADE_OUT)
        {
            targetVolume = baseVolume - targetVolume;
        }
        float volumeChange = eased * (baseVolume - targetVolume);
        if(playState == PlayState.FADE_OUT)
        {
            volumeChange *= -1f;
        }


        stem.volume = startFadeVolume + volumeChange;

        // A fade ends once the elapsed time reaches fadeTime, and the last volume written is the
        // one fadeCurve gives at that point.
        if(lerpValue >= 1f)
        {
            playState = PlayState.IDLE;
        }
    }

    /// <summary>
    /// Null and repeated requesters are ignored. A new requester restarts a running fade out as a
    /// fade in from the current volume.
    /// </summary>
    public void AddRequest(IStemRequest requester)
    {
        if(requesters.Contains(requester) || requester == null)
        {
            return;
        }

        requesters.Add(requester);

        if(playState != PlayState.FADE_IN)
        {
            if(requesters.Count > 0)
            {
                StartFade(PlayState.FADE_IN);
            }
        }
    }



    public void RemoveRequest(IStemRequest requester)
    {
        if(!requesters.Contains(requester) || requester == null)
        {
            return;
        }

        requesters.Remove(requester);
        if(playState != PlayState.FADE_OUT)
        {
            // Fades out only when the last requester leaves and there is sound or a fade in to stop.
            if(requesters.Count <= 0 && (GetComponent<AudioSource>().volume > 0 || playState == PlayState.FADE_IN))
            {
                StartFade(PlayState.FADE_OUT);
            }
        }
    }

    /// <summary>
    /// With no time provider, no fade starts and the volume stays where it is. Otherwise the start
    /// time and volume are captured, and Update interpolates from them.
    /// </summary>
    private void StartFade(PlayState state)
    {
        if(timeProvider == null)
        {
            return;
        }

        startFadeTime = timeProvider.Now();
        startFadeVolume = GetComponent<AudioSource>().volume;
        playState = state;
    }

}
