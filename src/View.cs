using System;
using UnityEngine;
using RenvaTra.InCommon;
using RenvaTra.ProgrammableValidation;
using Sequences;

/// <summary>
/// A screen part; its object is active only while not HIDING. Views start hidden: Awake deactivates
/// an object that is active in the scene (it is validated first, so states can fill it while hidden).
/// </summary>
public class View : PVMonoBehaviour
{
	public enum State { HIDING, TRANSITIONING_IN, SHOWING, TRANSITIONING_OUT }

	public State state { get; private set; }

	public SequencePlayer sequenceIn;
	public SequencePlayer sequenceOut;

	protected override void Awake()
	{
		base.Awake();
		// A first activation from TransitionIn/Show has already left HIDING, so it stays active.
		if(state == State.HIDING)
			gameObject.SetActive(false);
	}

	protected override void OnValidation(OperationResultHandler pResultHandler)
	{
		sequenceIn	= GetElement<SequencePlayer>("*/_Sequences/SequenceIn");
		sequenceOut	= GetElement<SequencePlayer>("*/_Sequences/SequenceOut");
		OnValidateView(pResultHandler);
	}

	public void TransitionIn(Action pOnComplete)
	{
		if(state == State.SHOWING)
		{
			pOnComplete?.Invoke();
			return;
		}
		Enter(State.TRANSITIONING_IN);
		Play(sequenceIn, () =>
		{
			state = State.SHOWING;
			pOnComplete?.Invoke();
		});
	}

	public void TransitionOut(Action pOnComplete = null)
	{
		if(state == State.HIDING)
		{
			pOnComplete?.Invoke();
			return;
		}
		Enter(State.TRANSITIONING_OUT);
		Play(sequenceOut, () =>
		{
			Hide();
			pOnComplete?.Invoke();
		});
	}

	public void Show()
	{
		Enter(State.SHOWING);
	}

	public void Hide()
	{
		StopSequences();
		if(state == State.HIDING)
			return;
		state = State.HIDING;
		gameObject.SetActive(false);
		OnViewDisabled();
	}

	protected GameObject Group(string pPath)
	{
		return GetElement<Transform>(pPath).gameObject;
	}

	private void Enter(State pState)
	{
		StopSequences();
		State was = state;
		state = pState;
		if(was == State.HIDING)
		{
			gameObject.SetActive(true);
			OnViewEnabled();
		}
	}

	private void Play(SequencePlayer pSequence, Action pOnComplete)
	{
		if(pSequence == null)
			pOnComplete();
		else
			pSequence.Play(pOnComplete);
	}

	private void StopSequences()
	{
		if(sequenceIn != null) sequenceIn.Stop();
		if(sequenceOut != null) sequenceOut.Stop();
	}

	private void Update()
	{
		if(state == State.SHOWING)
			UpdateView();
	}

	protected virtual void OnValidateView(OperationResultHandler pResultHandler)
	{
	}

	protected virtual void OnViewEnabled()
	{
	}

	protected virtual void OnViewDisabled()
	{
	}

	protected virtual void UpdateView()
	{
	}
}
