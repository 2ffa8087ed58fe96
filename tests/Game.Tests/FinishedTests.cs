/*
 * Plays levels 2 and 3 with the LevelFlow helpers and finishes level 3, which leads to the
 * game-finished state. There each Continue tap moves from the ending sequence to the transition
 * and then to the credits, and the game ends up at home.
 */
using UnityEngine;
using Xunit;

public class FinishedTests : LevelFlow
{
	[Fact]
	public void EndingSkipsToCreditsThenHome()
	{
		Played(2);
		Played(3);
		Finish(3, L3);
		Run("tap ButtonContinue");
		WaitFor<StateGameFinished>();
		ViewGameFinished finished = WaitShown<ViewGameFinished>();
		Transform ending = finished.sequenceEnding.moveTransform, credits = finished.sequenceCredits.moveTransform;
		// Sequences start with the mover at the negated x of their first target, so the mover's x
		// leaving this value shows that a sequence has started.
		float start = -finished.sequenceEnding.elements[0].target.localPosition.x;
		Run("tap ButtonContinue");
		WaitUntil(() => finished.sequenceTransition.moveTransform.localPosition.x != start);
		Run("tap ButtonContinue");
		// The credits mover is still at its start on the second tap; once it moves, the ending
		// mover must be back at its start.
		Assert.Equal(start, credits.localPosition.x);
		WaitUntil(() => credits.localPosition.x != start);
		Assert.Equal(start, ending.localPosition.x);
		Assert.IsType<StateGameFinished>(state);
		GoHome();
	}
}
