/*
 * Checks that a flag becomes the respawn checkpoint only when it is placed standing still on fixed
 * ground: not in mid-jump, not past the one flag in the pool, and not on a moving platform. A
 * death respawns at the flag and keeps it used, a restart returns it to the pool, and buying a
 * flag tier mid-level opens that tier's checkpoint.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FlagTests : LevelTest
{
	[Fact]
	public void PlacedFlagBecomesTheCheckpoint()
	{
		Select("ButtonLevel1");
		JumpAt(3f);
		Run("key F");
		// A flag key pressed in mid-jump places nothing: the pool still shows 1/1.
		Assert.Equal((0, "1/1"), (game.usedPoolFlags, Hud("TextPoolFlags")));
		RunTo(8f);
		Run("up RightArrow");
		GameHost.Wait(0.5f);
		float flag = X;
		Run("key F");
		// Placed while standing, the flag uses the only pool slot and the checkpoint moves to the
		// player's x.
		Assert.Equal((1, "0/1", flag), (game.usedPoolFlags, Hud("TextPoolFlags"), player.currentCheckpoint.transform.position.x));
		RunTo(10f);
		Run("up RightArrow");
		GameHost.Wait(0.5f);
		Run("key F");
		// With the pool empty, a second flag key changes neither the count nor the checkpoint.
		Assert.Equal((1, flag), (game.usedPoolFlags, player.currentCheckpoint.transform.position.x));
		Die();
		WaitFor<StateGameRunning>();
		Assert.Equal((flag, 1), (X, game.usedPoolFlags));
		Run("key Escape");
		WaitShown<ViewGamePause>();
		Run("tap ButtonRestart");
		WaitFor<StateGameRunning>();
		// Restart respawns at x 0 and returns the flag, so the HUD shows 1/1 again.
		Assert.Equal((0f, 0, "1/1"), (X, game.usedPoolFlags, Hud("TextPoolFlags")));
	}

	[Fact]
	public void NoFlagOnMovingGround()
	{
		Reboot(2);
		Select("ButtonLevel3");
		PassSpikeBall();
		// Skips PlatformMovingTriggered, which is a subclass of PlatformMoving, so the platform
		// found is one that moves on its own.
		Transform platform = Object.FindObjectsOfType<PlatformMoving>().First(p => !(p is PlatformMovingTriggered)).transform;
		RunTo(13f);
		Run("up RightArrow");
		WaitUntil(() => platform.localPosition.y < -1.5f);
		// Waits for the platform to dip below -1.5 and come back exactly to -1, then runs onto it
		// at x 19.
		WaitUntil(() => platform.localPosition.y == -1f);
		RunTo(19f);
		Run("up RightArrow");
		GameHost.Wait(0.2f);
		Run("key F");
		// The player stands on the platform at y 0, yet no flag was used.
		Assert.Equal((platform, 0f, 0), (player.lastGroundedTransform, player.transform.position.y, game.usedPoolFlags));
	}

	[Fact]
	public void FlagTierBoughtMidLevelOpensItsCheckpoint()
	{
		Reboot(1);
		Select("ButtonLevel2");
		Run("tap ButtonFlags");
		WaitShown<ViewAskBuyFlags>();
		Unibiller.SetOwnedForTest("flags1", 1);
		Run("tap ButtonBack");
		WaitFor<StateGameRunning>();
		// Owning flags1 while the level runs must activate the level's last checkpoint once the
		// game resumes.
		Assert.True(Object.FindObjectOfType<LevelRoot>().checkpoints.Last().gameObject.activeInHierarchy);
	}
}
