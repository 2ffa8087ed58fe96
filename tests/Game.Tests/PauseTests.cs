using Xunit;

public class PauseTests : LevelTest
{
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
		Run("up RightArrow");
		Run("tap ButtonRestart");
		WaitFor<StateGameRunning>();
		Assert.Equal(0f, X);
		Assert.InRange(game.time, 0f, 0.5f);
		Pause("key Escape");
		Run("tap ButtonLevelSelect");
		WaitShown<ViewLevelSelect>();
		Assert.Null(game);
		Assert.False(session.sheTime.paused);
	}
}
