/*
 * Shows a prompt after the player runs out of lives, offering to refill lives with gold, go to the
 * lives store, or tweet for a life; if any extra life remains it goes straight to a level reset
 * instead. Begin wires the view's buttons to handlers that share the inputEnabled flag, so once
 * one of them commits to leaving, later presses are ignored. Paying or tweeting restores lives and
 * moves to stateOnYes, and declining moves to stateOnNo. Detours to the gold, lives or tweet
 * states carry a fresh copy of this state, with cat and cursor off, so the prompt can come back
 * afterwards.
 */
using UnityEngine;
using RenvaTra.Applications;
using RenvaTra.MultiTouch;

public class StateGameAskSaveMe : StateGUIBase
{
	private ApplicationState stateOnYes;
	private ApplicationState stateOnNo;
	private string levelName;
	private bool tryPlayCat;
	private GameDesign gameDesign;

	private ViewGameRunning viewGameRunning;
	private ViewGameAskSaveMe viewGameAskSaveMe;

	private bool inputEnabled = true;

	private bool setCursor;

	public StateGameAskSaveMe(ApplicationState stateOnYes, ApplicationState stateOnNo, string levelName, bool tryPlayCat = false, bool setCursor = false)
	{
		this.stateOnYes = stateOnYes;
		this.stateOnNo = stateOnNo;
		this.levelName = levelName;
		this.tryPlayCat = tryPlayCat;
		this.setCursor = setCursor;
	}

	public override void Begin()
	{
		// Skip this state if we still have extra lives
		if (session.gameSession.extraLives >= 0)
		{
			// An extraLives of 0 still counts as a life left, so only -1 or below reaches the
			// prompt; the reset keeps the checkpoint, resets the player and plays the countdown.
			ChangeState(new StateGameReset(session.gameSession.currentLevel.sceneName, false, true, true));
			return;
		}

		base.Begin();
		viewGameAskSaveMe = moduleGUI.viewManager.GetView<ViewGameAskSaveMe>();
		viewGameRunning = moduleGUI.viewManager.GetView<ViewGameRunning>();

		gameDesign = moduleGlobal.database.GetFirstAttribute<GameDesign>();
		// Shows the tier size with a plus sign, e.g. a livesPerBoughtTier of 3 reads "+3".
		viewGameAskSaveMe.textIncreaseMaxAmount.text = string.Format("+{0}", gameDesign.livesPerBoughtTier);
		viewGameAskSaveMe.textRefillCost.text = gameDesign.costRefillLives.ToString();

		viewGameAskSaveMe.buttonYes.onReleaseInside = (FingerSession finger) => { OnYes(); };
		viewGameAskSaveMe.buttonNo.onReleaseInside = (FingerSession finger) => { OnNo(); };
		viewGameAskSaveMe.buttonStore.onReleaseInside = (FingerSession finger) => { GotoStore(); };
		viewGameAskSaveMe.buttonTwitterPackSmall.onReleaseInside = (FingerSession finger) => { TweetForLife(); };

		// Exactly one of the two No captions is active, picked by whether the session is in Normal
		// mode.
		viewGameAskSaveMe.buttonNoNormalText.gameObject.SetActive(session.mode == ApplicationSession.Mode.Normal);
		viewGameAskSaveMe.buttonNoChallengeText.gameObject.SetActive(session.mode != ApplicationSession.Mode.Normal);

		if (tryPlayCat)
		{
			viewGameAskSaveMe.TryPlayCatIn();
		}

		moduleGUI.viewManager.SetShowingViews(viewGameRunning, viewGameAskSaveMe, moduleGUI.viewManager.GetView<ViewPointer>());

		if (setCursor)
		{
			// The marker's offset from the view origin is moved to screen centre, e.g. an offset
			// of (-100, 0) on a 1920x1080 screen puts the cursor at (860, 540).
			ControllerEmulatedFingerSession.SetPosition(viewGameAskSaveMe.cursorStartLocation.position - viewGameAskSaveMe.transform.position + new Vector3(Screen.width * 0.5f, Screen.height * 0.5f));
		}
	}

	public override void Update()
	{
		base.Update();
	}

	private void OnNo()
	{
		if (inputEnabled == false)
		{
			return;
		}

		// Cleared before the transition so that presses during the out-animation cannot queue a
		// second state change.
		inputEnabled = false;
		viewGameAskSaveMe.TransitionOut(() => { ChangeState(stateOnNo); });
	}

	private void OnYes()
	{
		if (inputEnabled == false)
		{
			return;
		}

		inputEnabled = false;

		// A true result means the gold was taken, so the balance read next is already reduced;
		// adding the cost back gives the starting value, e.g. 50 left after paying 20 animates the
		// counter from 70 to 50.
		if (Unibiller.DebitBalance("Gold", gameDesign.costRefillLives) == true)
		{
			int goldBalance = (int)Unibiller.GetCurrencyBalance("Gold");
			viewGameRunning.PlayDecreaseGold(goldBalance + gameDesign.costRefillLives, goldBalance);
			RestoreLivesToMax();
			viewGameAskSaveMe.TransitionOut(() => { ChangeState(stateOnYes); });
		}
		else
		{
			// Without enough gold, this state is left for the gold purchase prompt, which returns
			// to a fresh copy whose inputEnabled starts true again.
			ChangeState(new StateAskBuyGold(levelName, new StateGameAskSaveMe(stateOnYes, stateOnNo, levelName, false, false), new View[]{viewGameRunning}));
		}
	}

	private void GotoStore()
	{
		if (inputEnabled == false)
		{
			return;
		}

		inputEnabled = false;
		ChangeState(new StateAskBuyLives(levelName, new StateGameAskSaveMe(stateOnYes, stateOnNo, levelName, false, false), true));
	}

	private void RestoreLivesToMax()
	{
		// The text first shows the current count clamped at zero, then the gap to the maximum is
		// animated, e.g. a maximum of 5 with extraLives at -1 gives an increase of 6.
		int maxLives = moduleGlobal.database.GetFirstAttribute<GameDesign>().GetMaxLives();
		viewGameRunning.livesText.text = Mathf.Max(0, session.gameSession.extraLives).ToString("d2");
		viewGameRunning.PlayIncreaseLives(session.gameSession, maxLives, maxLives - session.gameSession.extraLives);
	}

	private void TweetForLife()
	{
		if (inputEnabled == false) return;

		// Input is only disabled when the tweet flow starts; with no connection the prompt stays
		// usable and a message is shown instead.
		if (CheckInternetConnection.HasAccessToInternet() == true)
		{
			inputEnabled = false;
			ChangeState(new StateTweetingPre(new StateGameAskSaveMe(stateOnYes, stateOnNo, levelName, false, false), AwardLife, ViewTweeting.Mode.LIFE, moduleGUI.viewManager.GetView<ViewGameRunning>()));
		}
		else
		{
			#region no internet
			ViewInfoMessage viewInfoMessage = moduleGUI.viewManager.GetView<ViewInfoMessage>();
			// The message button does nothing while the message animates in and only closes it
			// once that transition has finished.
			viewInfoMessage.button.onReleaseInside = (FingerSession x) => { };
			viewInfoMessage.TransitionIn(viewInfoMessage.keyNoInternet, () =>
			{
				viewInfoMessage.button.onReleaseInside = (FingerSession x) => { viewInfoMessage.TransitionOut(null); };
			});
			#endregion // no internet
		}
	}

	/// <summary>
	/// Passed as the tweet flow's callback, so it can run after this view has gone; in that case it
	/// changes state directly instead of transitioning the view out.
	/// </summary>
	private void AwardLife()
	{
		RestoreLivesToMax();

		if (viewGameAskSaveMe.state == View.State.SHOWING || viewGameAskSaveMe.state == View.State.TRANSITIONING_IN)
		{
			viewGameAskSaveMe.TransitionOut(() => { ChangeState(stateOnYes); });
		}
		else
		{
			ChangeState(stateOnYes);
		}
	}
}
