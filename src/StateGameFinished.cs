/*
 * Plays an ending sequence, then a transition sequence, then credits, and returns to the home
 * screen once the credits are under way and Continue runs. The transitionStarted and
 * creditsStarted flags track the stage: Continue during the ending jumps to the transition, does
 * nothing during the transition, and leaves during the credits. End stops all three sequences so
 * none keeps playing if the state is left early.
 */
using UnityEngine;
using RenvaTra.Applications;
using RenvaTra.MultiTouch;

public class StateGameFinished : StateGUIBase
{
	private ViewGameFinished viewGameFinished;

	private bool creditsStarted;
	private bool transitionStarted;

	public StateGameFinished()
	{
	}

	public override void Begin()
	{
		base.Begin();
		viewGameFinished = moduleGUI.viewManager.GetView<ViewGameFinished>();
		viewGameFinished.buttonContinue.onReleaseInside = (FingerSession finger) => { Continue(); };

		ViewWallpaper viewWallpaper = moduleGUI.viewManager.GetView<ViewWallpaper>();

		moduleGUI.viewManager.SetShowingViews(viewWallpaper, viewGameFinished, moduleGUI.viewManager.GetView<ViewPointer>());

		creditsStarted = false;
		transitionStarted = false;

		viewGameFinished.sequenceEnding.SampleStart();
		viewGameFinished.sequenceCredits.SampleStart();
		viewGameFinished.sequenceEnding.Play(TransitionToCredits);
	}

	public override void End()
	{
		base.End();
		viewGameFinished.sequenceEnding.Stop();
		viewGameFinished.sequenceTransition.Stop();
		viewGameFinished.sequenceCredits.Stop();
	}

	private void TransitionToCredits()
	{
		// This also runs from Continue, so it does nothing once the transition has begun.
		if (transitionStarted == true)
		{
			return;
		}

		transitionStarted = true;
		viewGameFinished.sequenceTransition.Play(StartCredits);
	}

	private void StartCredits()
	{
		// The ending is stopped only when credits begin, so it stays in place under the
		// transition.
		viewGameFinished.sequenceEnding.Stop();
		creditsStarted = true;
		// When the credits finish they call Continue, which finds both flags set and leaves for
		// the home screen.
		viewGameFinished.sequenceCredits.Play(Continue);
	}

	private void Continue()
	{
		if (transitionStarted == false)
		{
			TransitionToCredits();
		}
		else if (creditsStarted == true)
		{
			viewGameFinished.TransitionOut(() =>
			{
				ChangeState(new StateHome(session, moduleGlobal.database.GetFirstAttribute<GameDesign>().levels, false, false));
			});
		}
	}
}
