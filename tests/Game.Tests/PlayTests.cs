/*
 * LevelTest adds helpers that start levels from level select and play them with keys, reading the
 * player and the HUD afresh each time. PlayTests uses them for a full run of level 2, touch
 * sliding, the metronome timing, the death awards and the life and flag tiers bought with items,
 * and the linking and validation of the level list.
 */
using System.Collections.Generic;
using System.Linq;
using RenvaTra.InCommon;
using UnityEngine;
using Xunit;

/// <summary>Starts levels from level select and plays them by keys.</summary>
public abstract class LevelTest : GameTest
{
	/// <summary>
	/// Looked up on each access, so after a respawn or reboot it returns the current scene's
	/// player.
	/// </summary>
	protected static Player player => Object.FindObjectOfType<GameRoot>().player;
	protected static float X => player.transform.position.x;
	protected GameSession game => session.gameSession;

	/// <summary>
	/// Reads the text of the named child of the game-running view, whether that view is shown or
	/// hidden.
	/// </summary>
	protected static string Hud(string pName) => GetView<ViewGameRunning>().transform.Find(pName).GetComponent<tk2dTextMesh>().text;

	/// <summary>Boots again on progress saved by an earlier run: the first pLevels levels finished without dying.</summary>
	protected void Reboot(int pLevels, int pGold = 0)
	{
		// Marks levels 1 to pLevels as finished in 100 s without deaths, and credits pGold gold
		// before booting.
		for (int i = 1; i <= pLevels; i++)
		{
			PlayerPrefs.SetFloat("Level_Level" + i + "_bestTime", 100f);
			PlayerPrefs.SetInt("Level_Level" + i + "_fewestDeaths", 0);
		}
		Unibiller.CreditBalance("Gold", pGold);
		GameHost.Boot();
	}

	protected void Select(string pButton)
	{
		GoHome();
		Run("tap ButtonLevelSelect");
		WaitShown<ViewLevelSelect>();
		Run("tap " + pButton);
		WaitFor<StateGameRunning>();
	}

	/// <summary>Holds RightArrow until x reaches pX or the run ends.</summary>
	protected void RunTo(float pX)
	{
		Run("down RightArrow");
		// Also stops when the state leaves StateGameRunning, such as on a death, so the wait does
		// not time out; RightArrow stays held for the caller to release.
		WaitUntil(() => X >= pX || !(state is StateGameRunning));
	}

	/// <summary>Runs to pX and jumps there, holding Space for 0.3 s.</summary>
	protected void JumpAt(float pX)
	{
		RunTo(pX);
		Run("down Space");
		GameHost.Wait(0.3f);
		Run("up Space");
	}

	protected void Die()
	{
		// x 1000 is not reached on the tested levels, so the run ends when the state leaves
		// StateGameRunning.
		RunTo(1000f);
		Run("up RightArrow");
	}

	/// <summary>On level 3: waits at x 5 until the spike ball rises on its right side, so the run under it is clear.</summary>
	protected void PassSpikeBall()
	{
		RunTo(5f);
		Run("up RightArrow");
		Transform ball = Object.FindObjectOfType<TrapSpikeball>().transform;
		// Waits for the ball to be on its right side between y 1.6 and 2.5 before the caller runs
		// on.
		WaitUntil(() => ball.position.x > 10.8f && ball.position.y > 1.6f && ball.position.y < 2.5f);
	}

	protected void LoseAllLives()
	{
		// Four deaths use up the 3 lives and one more, each one after waiting for the respawn.
		for (int i = 0; i < 4; i++)
		{
			WaitFor<StateGameRunning>();
			Die();
		}
		WaitFor<StateGameAskSaveMe>();
		WaitShown<ViewGameAskSaveMe>();
	}
}

public class PlayTests : LevelTest
{
	[Fact]
	public void LevelPlays()
	{
		Reboot(1, 40);
		Select("ButtonLevel2");
		// Level 2 starts with lives 03 of 3, no flags collected of 1, and 1 of 1 flags in the
		// pool.
		Assert.Equal(("03", "3", "0/1", "1/1"), (Hud("TextLives"), Hud("TextLivesMax"), Hud("TextFlags"), Hud("TextPoolFlags")));
		WaitUntil(() => Hud("TextGold") == "40");
		RunTo(5f);
		Die();
		Assert.Equal("02", Hud("TextLives"));
		WaitFor<StateGameRunning>();
		RunTo(18.5f);
		Run("down Space");
		GameHost.Wait(0.2f);
		Assert.True(player.transform.position.y > 1f);
		Run("up Space");
		RunTo(31f);
		// Reaching x 31 collects the level flag and restores lives to 03.
		Assert.Equal(("1/1", "03", 3), (Hud("TextFlags"), Hud("TextLives"), game.extraLives));
		Die();
		WaitFor<StateGameRunning>();
		// The next death respawns at x 30, and the camera's minimum x is 26; after the player runs
		// past 35 it is 36.
		Assert.Equal((30f, "02", "1/1"), (X, Hud("TextLives"), Hud("TextFlags")));
		FollowCamera follow = Object.FindObjectOfType<GameRoot>().followCamera;
		Assert.Equal(26f, follow.minX);
		float time = game.time;
		GameHost.Wait(1f);
		Assert.InRange(game.time - time, 0.9f, 1.1f);
		Assert.Matches(@"^00:\d\d\.\d\d$", Hud("TextTimer"));
		Assert.Equal(game.currentLevel.GetCurrentTimeAsString(), Hud("TextTimer"));
		RunTo(35f);
		Assert.Equal(36f, follow.minX);
	}

	[Fact]
	public void AFingerSlidingOntoTheRightHalfStopsTheRunAndJumps()
	{
		Select("ButtonLevel1");
		Run("hold ButtonLeftScreen");
		GameHost.Wait(0.3f);
		Run("slide ButtonLeftScreen ButtonRightScreen");
		float x = X;
		GameHost.Wait(0.2f);
		// Sliding onto the right half stops the run at once, so x stays exactly the same, and
		// makes the player jump above y 0.5.
		Assert.True(x > 1f && X == x && player.transform.position.y > 0.5f);
		Run("release ButtonRightScreen");
		Assert.Empty(player.fingersAction);
	}

	[Fact]
	public void MetronomeTicksAt108BpmOfTheMusic()
	{
		Select("ButtonLevel1");
		AudioSource music = session.musicPlayer.mainMusic;
		// At 108 bpm a beat lasts 60 / 108 ≈ 0.556 s.
		float beat = 60f / 108f, start = music.time;
		List<float> ticks = new List<float>();
		Object.FindObjectOfType<ModuleGlobal>().signalMetronomeTick.AddListener(p => ticks.Add(music.time), "test");
		Metronome metronome = session.metronomeWorld;
		metronome.Reset();
		// Reset fires one tick at once and sets the next beat a full beat away.
		Assert.Single(ticks);
		Assert.Equal(beat, metronome.GetTimeUntilNextBeat(), 3);
		WaitUntil(() => music.time >= start + 10 * beat - 0.02f);
		// Ten beats after the start, less 0.02 s, there are 10 ticks, and the 11th follows within
		// 3 frames.
		Assert.Equal(10, ticks.Count);
		GameHost.Frames(3);
		Assert.Equal(11, ticks.Count);
		Assert.InRange(metronome.GetTimeUntilNextBeat(), beat - 0.06f, beat);
		metronome.Pause();
		GameHost.Wait(1.2f);
		Assert.Equal(11, ticks.Count);
		metronome.StartOrResume();
		GameHost.Wait(0.56f);
		// No tick fires during the 1.2 s pause; 0.56 s after resuming, just over one beat, exactly
		// one more has fired.
		Assert.Equal(12, ticks.Count);
		Die();
		WaitFor<StateGameRunning>();
		ticks.Clear();
		GameHost.Wait(3f);
		Assert.InRange(ticks.Count, 5, 6);
		// After the respawn every tick falls within 0.05 s after a multiple of the beat in music
		// time.
		Assert.All(ticks, p => Assert.InRange(p % beat, 0f, 0.05f));
	}

	static GameDesign Design => Object.FindObjectOfType<ModuleGlobal>().database.GetFirstAttribute<GameDesign>();

	static (int, int, int, int) Tiers() => (Design.GetMaxLives(), Design.GetMaxLivesNextTier(), Design.GetMaxFlags(), Design.GetMaxFlagsNextTier());

	[Fact]
	public void DeathAwardsAndTiers()
	{
		GoHome();
		// AwardForDeath gives 10, 0, 25, 100 and 0 gold for deaths 1, 2, 5, 25 and 26.
		Assert.Equal(new[] { 10, 0, 25, 100, 0 }, new[] { 1, 2, 5, 25, 26 }.Select(Design.AwardForDeath));
		Assert.Equal((3, 5, 1, 2), Tiers());
		foreach (string item in new[] { "lives1", "lives2", "flags1" })
			Unibiller.SetOwnedForTest(item, 1);
		Assert.Equal((7, 9, 2, 3), Tiers());
		foreach (string item in new[] { "lives3", "lives4", "lives5", "flags2", "flags3" })
			Unibiller.SetOwnedForTest(item, 1);
		// The base tiers are (3, 5, 1, 2), owning lives1, lives2 and flags1 gives (7, 9, 2, 3),
		// and once every item is owned the next tier equals the maximum.
		Assert.Equal((13, 13, 5, 5), Tiers());
	}

	[Fact]
	public void LevelLinkingAndValidation()
	{
		GoHome();
		GameDesign design = Design;
		List<LevelObject> levels = design.levels.Select(p => p.level).ToList();
		Assert.Equal((1, null, levels[1]), (levels[0].levelNumber, levels[0].requiredLevel, levels[0].nextLevel));
		Assert.Equal((3, levels[1], null), (levels[2].levelNumber, levels[2].requiredLevel, levels[2].nextLevel));
		List<string> fails = new List<string>();
		OperationResultHandler handler = p => { if (!p.success) fails.Add(p.message); };
		design.OnValidation(handler);
		Assert.Empty(fails);
		design.levels.Add(design.levels[0]);
		design.levels.RemoveAt(0);
		design.levels[1] = new GameDesign.LevelOrderObject { level = levels[2], dialogueKey = "none" };
		// The list is now [L2, L3, L1], with L3 carrying dialogueKey "none"; SetupLevels numbers
		// and links the levels by this order.
		design.SetupLevels();
		Assert.Equal((1, null, levels[2]), (levels[1].levelNumber, levels[1].requiredLevel, levels[1].nextLevel));
		// L1, now last, is number 3, requires L3 and has no next level, and L3 has the dialogue
		// key from its order entry.
		Assert.Equal((3, levels[2], null, "none"), (levels[0].levelNumber, levels[0].requiredLevel, levels[0].nextLevel, levels[2].dialogueKey));
		int count = design.rewards[1].rewards.Count;
		design.rewards[1].rewards.Add(new GameDesign.Reward());
		design.OnValidation(handler);
		// The unknown dialogue key and the null reward added at index count are both reported.
		Assert.Equal(new[] { "key none does not exist in language English", "Rewards[1, " + count + "] has null as reward!" }, fails);
		fails.Clear();
		design.levels.Clear();
		design.rewards.Clear();
		design.OnValidation(handler);
		Assert.Equal(new[] { "No levels? that can't be right" }, fails);
	}
}
