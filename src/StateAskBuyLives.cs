/*
 * Pauses the level and offers the next max-lives upgrade tier for purchase through
 * StateStoreTryBuy. A null next tier means every tier is owned: the buy button is hidden and the
 * maxed animation loops instead. After a successful purchase the juice sequence plays, the lives
 * display is refilled to the new maximum, and returnOnBuy chooses between going back to the game
 * and reopening this dialog. Failed or other outcomes reopen a fresh copy of this state.
 */
using RenvaTra.Applications;
using System.Collections;
using UnityEngine;

public class StateAskBuyLives : StateGUIBase
{
	private string		levelName;
	private ApplicationState returnToState;
	/// <summary>
	/// Null when no further tier exists; TryBuyNextLivesTier and Begin both branch on it.
	/// </summary>
	private PurchasableItem nextLivesTier;
	/// <summary>
	/// If true, a successful purchase resumes the game; otherwise the dialog reopens to offer the
	/// following tier.
	/// </summary>
	private bool		returnOnBuy;

	//	Model
	GameDesign			gameDesign;

	LevelRoot			levelRoot;
	GameRoot			gameRoot;

	//	View
	ViewAskBuyLives		viewAskBuyLives;
	ViewGameRunning		viewGameRunning;

	public StateAskBuyLives(string levelName, ApplicationState returnToState, bool returnOnBuy)
	{
		this.levelName		= levelName;
		this.returnToState	= returnToState;
		this.returnOnBuy 	= returnOnBuy;
	}

	public override IEnumerable PreloadRoutine()
	{
		yield return base.PreloadRoutine();

		yield return LoadOrGetScene<GameRoot>("SceneGame", true, (x) => {gameRoot = x;});
		// Unlike the gold dialog, the level is always loaded, because Begin always pauses it.
		yield return LoadOrGetScene<LevelRoot>(levelName, true, (x) => {levelRoot = x;});
	}

	public override void Begin()
	{
		base.Begin();

		// Skipped when time is already paused, as it is when ReturnHere reopens this state.
		Pause();

		gameDesign				= moduleGlobal.database.GetFirstAttribute<GameDesign>();

		viewAskBuyLives			= moduleGUI.viewManager.GetView<ViewAskBuyLives>();
		viewGameRunning			= moduleGUI.viewManager.GetView<ViewGameRunning>();

		viewAskBuyLives.textLifeUpgrade.current = UnibillUtility.OwnedLifeTiers();
		// The upgrade counter has a fixed top of 5, shown against the tiers owned so far.
		viewAskBuyLives.textLifeUpgrade.max = 5;
		viewAskBuyLives.textLifeUpgrade.ApplyAllContexts();

		viewAskBuyLives.buttonBack.onReleaseInside = (finger) => 
		{
			ReturnToState();
		};

		viewAskBuyLives.buttonBuy.onReleaseInside = (finger) =>
		{
			TryBuyNextLivesTier();
		};

		nextLivesTier = UnibillUtility.GetNextLivesTier();
		viewAskBuyLives.textMaxLivesCost.text = UnibillUtility.ItemToPrice(nextLivesTier);

		int livesCurrentMax = gameDesign.GetMaxLives();
		int livesNextMax = gameDesign.GetMaxLivesNextTier();

		viewAskBuyLives.textLivesCurrent.SetRange(livesCurrentMax, livesNextMax);
		viewAskBuyLives.textLivesMax.SetRange(livesCurrentMax, livesNextMax);

		if(nextLivesTier == null)
		{
			viewAskBuyLives.textIncreaseNumber.text = string.Empty;
			viewAskBuyLives.textShowIncreasedNumber.text = string.Empty;

			viewAskBuyLives.animationInLoop.animationStateName = viewAskBuyLives.animationMaxedLoop;

			viewAskBuyLives.groupBuyButton.SetActive(false);
		}
		else
		{
			viewAskBuyLives.textIncreaseNumber.text = string.Format("+{0}", gameDesign.livesPerBoughtTier);
			viewAskBuyLives.textShowIncreasedNumber.text = string.Format("+{0}", gameDesign.livesPerBoughtTier);

			viewAskBuyLives.groupBuyButton.SetActive(true);
		}

		viewAskBuyLives.sequenceAdLoop.Play();


		int max = gameDesign.GetMaxLives();

		viewAskBuyLives.textLivesCurrent.text.text = max.ToString();
		viewAskBuyLives.textLivesMax.text.text = max.ToString();

		moduleGUI.viewManager.SetShowingViews(new View[]
		{
			viewGameRunning,
			viewAskBuyLives,
			moduleGUI.viewManager.GetView<ViewPointer>()
		});
	}

	public override void End()
	{
		base.End();

		// The sequence's end is sampled before it stops, so the ad loop is left at its last pose
		// when the state ends.
		viewAskBuyLives.sequenceAdLoop.SampleEnd();
		viewAskBuyLives.sequenceAdLoop.Stop();
	}

	void TryBuyNextLivesTier()
	{
		// Guards against a tap reaching here when everything is already owned.
		if(nextLivesTier == null)
			return;

		ClearButtonCallbacks();

		if(viewAskBuyLives.sequenceAdLoop.isPlaying)
		{
			viewAskBuyLives.sequenceAdLoop.SampleEnd();
			viewAskBuyLives.sequenceAdLoop.Stop();
		}

		ChangeState(new StateStoreTryBuy("StateAskBuyLives", nextLivesTier, OnBuyMaxLives, ReturnHere, ReturnHere));
	}

	void ReturnHere()
	{
		ChangeState(new StateAskBuyLives(levelName, returnToState, returnOnBuy));
	}

	void OnBuyMaxLives()
	{
		// Stopped first so the Play below starts from the beginning.
		if(viewAskBuyLives.sequenceJuice.isPlaying)
		{
			viewAskBuyLives.sequenceJuice.Stop();
		}
			
		// Hidden during the juice animation so the buy button cannot be tapped again.
		viewAskBuyLives.groupBuyButton.SetActive(false);

		if(returnOnBuy)
		{
			viewAskBuyLives.sequenceJuice.Play(()=>
			{
				viewGameRunning.livesMaxText.text = gameDesign.GetMaxLives().ToString();
				RestoreLivesToMax();
				ReturnToState();
			});
		}
		else
		{
			viewAskBuyLives.sequenceJuice.Play(()=>
			{
				viewGameRunning.livesMaxText.text = gameDesign.GetMaxLives().ToString();
				RestoreLivesToMax();
				ReturnHere();
			});
		}
	}

	void ClearButtonCallbacks()
	{
		viewAskBuyLives.buttonBuy.onReleaseInside = (finger) =>
		{};
		viewAskBuyLives.buttonBack.onReleaseInside = (finger) => 
		{};
	}

	void RestoreLivesToMax()
	{
		int livesMax = gameDesign.GetMaxLives();
		// For example, a maximum of 5 with 2 extra lives gives a delta of 3; the text first shows
		// "02" and the increase animation fills it to 5.
		int livesDelta = livesMax - session.gameSession.extraLives;

		// Clamped at 0 and padded to two digits.
		viewGameRunning.livesText.text = Mathf.Max(0, session.gameSession.extraLives).ToString("d2");
		viewGameRunning.PlayIncreaseLives(session.gameSession, livesMax,livesDelta);
	}

	void ReturnToState()
	{
		ClearButtonCallbacks();

		// Unlike the gold dialog, this always goes through Resume, since a level is always loaded
		// here.
		Resume();
	}

	void Pause()
	{
		if(session.sheTime.paused)
			return;

		gameRoot.player.Pause();

		foreach(TrapSpikeball ball in levelRoot.spikeBalls)
		{
			ball.Pause();
		}

		gameRoot.worldGUICamera.enabled = false;

		foreach(Component comp in gameRoot.poolFireball.poolHome.inUse)
		{
			if(comp is Fireball)
				(comp as Fireball).Pause();
		}

		foreach(Component comp in gameRoot.poolFireballLarge.poolHome.inUse)
		{
			if(comp is FireballLarge)
				(comp as FireballLarge).Pause();
		}

		session.sheTime.paused = true;

		Debug.Log("StateAskBuyLives::Pause::musicPlayer.Pause()");

		session.musicPlayer.Pause();
	}

	void Resume()
	{
		// Level objects, time and music resume only after the out transition, and the state change
		// follows them.
		viewAskBuyLives.TransitionOut(()=>
		{
			gameRoot.player.Resume();
			
			foreach(TrapSpikeball ball in levelRoot.spikeBalls)
			{
				ball.Resume();
			}
			
			foreach(Component comp in gameRoot.poolFireball.poolHome.inUse)
			{
				if(comp is Fireball)
					(comp as Fireball).StartOrResume();
			}
			
			foreach(Component comp in gameRoot.poolFireballLarge.poolHome.inUse)
			{
				if(comp is FireballLarge)
					(comp as FireballLarge).StartOrResume();
			}
			
			session.sheTime.paused = false;
			Debug.Log("StateAskBuyLives::Resume::musicPlayer.Play()");

			session.musicPlayer.Play();

			ChangeState(returnToState);
		});
	}
}
