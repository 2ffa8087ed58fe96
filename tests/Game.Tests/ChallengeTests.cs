/*
 * Plays the challenge modes from start to finish. In the one-life challenge, dying sends the
 * player back to level 1, and the furthest level reached is saved. In the time attack, finished
 * level times are added up, the sum resets to zero when the run is abandoned, and the fastest
 * total is saved. Finish drives the player through the running level using the jump positions in
 * jumps, indexed by level number minus one, and WaitForLevel polls until the given level is
 * running.
 */
using UnityEngine;
using Xunit;

public class ChallengeTests : LevelTest
{
	/// <summary>
	/// Player x positions at which to jump, one array per level: level 1 needs one jump, level 2
	/// two and level 3 three.
	/// </summary>
	static readonly float[][] jumps = { new[] { 11f }, new[] { 18.5f, 37.5f }, new[] { 15.3f, 39.2f, 53.5f } };

	/// <summary>Plays the running level to its goal and returns its time.</summary>
	float Finish()
	{
		int level = game.currentLevel.levelNumber;
		// Level 3 calls PassSpikeBall before its jumps.
		if (level == 3)
			PassSpikeBall();
		foreach (float x in jumps[level - 1])
			JumpAt(x);
		RunTo(Object.FindObjectOfType<LevelRoot>().goal.position.x);
		// Reaching the goal must already have stopped the level stopwatch; the time is read before
		// the state leaves StateGameRunning.
		Assert.False(game.stopwatch.IsRunning);
		float time = game.time;
		WaitUntil(() => !(state is StateGameRunning));
		Run("up RightArrow");
		return time;
	}

	void WaitForLevel(int pLevel)
	{
		WaitUntil(() => state is StateGameRunning && game.currentLevel.levelNumber == pLevel);
	}

	[Fact]
	public void OneLifeDeathGoesBackToLevel1()
	{
		Reboot(3);
		Select("ButtonOneLifeChallenge");
		Die();
		Assert.IsType<StateGameReset>(state);
		WaitFor<StateGameRunning>();
		Finish();
		WaitForLevel(2);
		// After finishing level 1, the mode is still the one-life challenge and the saved furthest
		// level is 1.
		Assert.Equal((ApplicationSession.Mode.OneLifeChallange, 1), (session.mode, PlayerPrefs.GetInt("FurthestOneLifeChallenge")));
		Run("key Escape");
		WaitShown<ViewGamePause>();
		// Restarting from the pause menu also goes back to level 1.
		Run("tap ButtonRestart");
		WaitForLevel(1);
		Finish();
		WaitForLevel(2);
		// Dying on level 2 sends the player back to level 1, standing at x 0.
		Die();
		WaitForLevel(1);
		Assert.Equal(0f, X);
	}

	[Fact]
	public void TimeAttackAddsLevelTimesAndKeepsTheFastest()
	{
		// A slow stored record, so that the total of this run must replace it.
		PlayerPrefs.SetFloat("FastestTimeAttack", 1000f);
		Reboot(3);
		Select("ButtonTimeAttack");
		float total = Finish();
		WaitForLevel(2);
		// After one level, the session total equals that level's time.
		Assert.Equal(total, session.totalChallengeTime);
		GameHost.Wait(1f);
		// One second into level 2, the HUD timer shows the level 1 total as formatted by the
		// level's own formatter.
		Assert.Equal(game.currentLevel.GetCurrentTimeAsString(total), Hud("TextTimer"));
		JumpAt(18.5f);
		RunTo(31f);
		// Losing every life shows the challenge text on the No button; choosing No restarts at
		// level 1 and resets the total to zero.
		LoseAllLives();
		Assert.True(GetView<ViewGameAskSaveMe>().buttonNoChallengeText.gameObject.activeSelf);
		Run("tap ButtonNo");
		WaitForLevel(1);
		Assert.Equal(0f, session.totalChallengeTime);
		total = Finish();
		WaitForLevel(2);
		total += Finish();
		WaitForLevel(3);
		total += Finish();
		WaitFor<StateHome>();
		// The three level times add up to the session total, the new fastest time and the saved
		// record, because each of them replaced the slower 1000.
		Assert.Equal((total, total, total), (session.totalChallengeTime, session.fastestTimeAttack, PlayerPrefs.GetFloat("FastestTimeAttack")));
	}
}
