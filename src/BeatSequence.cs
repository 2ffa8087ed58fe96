using UnityEngine;
using System.Collections.Generic;
using RenvaTra.ProgrammableValidation;
using RenvaTra.InCommon;
using System;
using RenvaTra.ChainReactions;


//! Moves a transform through a sequence of targets
/*!
Each element waits for its pause duration, then moves to the next target over its transition duration. The callback is invoked once the last pause is over.
*/
[Serializable]
public class BeatSequence : PVMonoBehaviour
{
    /// <summary>
    /// Moved in local space to the negated local position of each target.
    /// </summary>
    public Transform moveTransform;

    [Serializable]
    public struct BeatSequenceElement
    {
        public Transform target;
        public int beatAtomTransitionDuration;
        public int beatAtomPauseDuration;

        public BeatSequenceElement(Transform target, int beatAtomTransitionDuration, int beatAtomPauseDuration)
        {
            this.target = target;
            this.beatAtomTransitionDuration = beatAtomTransitionDuration;
            this.beatAtomPauseDuration = beatAtomPauseDuration;
        }

    }

    public List<BeatSequenceElement> elements = new List<BeatSequenceElement>();

    public AnimationCurve transitionCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

    private Action onComplete = null;

    ChainReaction chain = new ChainReaction();
    private bool isPlaying = false;

    protected override void OnValidation ( OperationResultHandler pHandler )
    {
        AssertNotNull(moveTransform, "MoveTransform");
    }

    //!Play the sequence with callback for when the sequence is complete
    public void Play(Action onComplete)
    {
        this.onComplete = onComplete;

        Vector2[] targets = new Vector2[elements.Count];
        for(int i = 0 ; i < targets.Length ; i++)
        {
            // Targets are negated, so the transform moves opposite to each target's offset.
            targets[i] = -elements[i].target.localPosition;
        }

        SampleStart();

        // Converts beat atoms to chain time: 36 atoms give about 5.
        float secondsPerBeatAtom = 0.1388889f;
        chain.Clear();
        for(int i = 0 ; i < elements.Count - 1 ; i++)
        {
            // Copy of the loop index so each lambda keeps its own element.
            int savedIndex = i;

            chain.AddDelay(elements[savedIndex].beatAtomPauseDuration * secondsPerBeatAtom);
            chain.Add(new ChainReactionLerpEvent<float>(0f, 1f, elements[savedIndex].beatAtomTransitionDuration * secondsPerBeatAtom, Mathf.Lerp, ( lerpValue ) =>
                    {
                        // The curve scales the offset to the next target, so a curve ending at 1
                        // lands on it.
                        moveTransform.localPosition = targets[savedIndex] + transitionCurve.Evaluate(lerpValue) * (targets[savedIndex + 1] - targets[savedIndex]);
                    }
                    ));
        }

        // Only the last element's pause is used; its transition is ignored. An empty list fails
        // here.
        chain.AddDelay(elements[elements.Count - 1].beatAtomPauseDuration * secondsPerBeatAtom);
        chain.AddAction(OnComplete);

        isPlaying = true;
    }

    public void SampleStart()
    {
        moveTransform.localPosition = -elements[0].target.localPosition;
    }

    /// <summary>
    /// Completes at once and still fires the callback.
    /// </summary>
    public void Finish()
    {
        Stop();
        OnComplete();
    }

    public void Stop()
    {
        isPlaying = false;
        chain.Clear();
    }


    void OnComplete()
    {
        if(onComplete != null)
        {
            onComplete();
        }
    }


    void Update()
    {
        if(isPlaying)
        {
            chain.Update();
        }
    }
}
