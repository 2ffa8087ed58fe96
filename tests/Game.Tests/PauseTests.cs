/*
 * Checks pausing a level by losing focus and by Escape: while paused, x, game time and the paused
 * flag stay frozen. Resume continues the run, restart resets position and timer and starts the
 * level-3 spike ball over, and leaving for level select clears the game session and the pause.
 */
using Xunit;

public class PauseTests : LevelTest
{
	/// <summary>
	/// Enters pause with pCommand and checks over 0.5 s that the player's x and game time stay
	/// unchanged while sheTime reports paused.
	/// </summary>
	void Pause(string pCommand)
	{
		Run(pCommand);
		WaitFor<StateGamePause>();
		WaitShown<ViewGamePause>();
		float x = X, time = game.time;
		GameHost.Wait(0.5f);
		Assert.Equal((x, time, true), (X, game.time, session.sheTime.paused));
	}

	[Fact]
	public void PauseResumesRestartsAndLeaves()
	{
		Select("ButtonLevel1");
		RunTo(3f);
		Pause("focus off");
		Run("tap ButtonResume");
		WaitFor<StateGameRunning>();
		RunTo(6f);
		Assert.False(session.sheTime.paused);
		Pause("key Escape");
		// RightArrow is still held from RunTo, so it is released before restarting.
		Run("up RightArrow");
		Run("tap ButtonRestart");
		WaitFor<StateGameRunning>();
		Assert.Equal(0f, X);
		// After restart the player is back at x 0 and the timer is under half a second.
		Assert.InRange(game.time, 0f, 0.5f);
		Pause("key Escape");
		Run("tap ButtonLevelSelect");
		WaitShown<ViewLevelSelect>();
		Assert.Null(game);
		Assert.False(session.sheTime.paused);
	}

	[Fact]
	public void RestartStartsTheSpikeBallCircleOver()
	{
		// Finishing levels 1 and 2 unlocks level 3.
		Reboot(2);
		Select("ButtonLevel3");
		UnityEngine.Transform ball = UnityEngine.Object.FindObjectOfType<TrapSpikeball>().transform;
		WaitUntil(() => ball.position.y > 4.3f);
		Pause("key Escape");
		Run("tap ButtonRestart");
		// Once the ball has risen above y 4.3 the level is restarted, and within a second the ball
		// must be back on its right side below y 3.
		WaitUntil(() => ball.position.x > 10.8f && ball.position.y < 3f, 1f);
	}
}
