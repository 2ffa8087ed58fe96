/*
 * These tests check View transitions and ViewManager.SetShowingViews. A view moves from
 * TRANSITIONING_IN to SHOWING, or from TRANSITIONING_OUT to HIDING, and runs its callback when it
 * arrives; a request for the state a view already holds calls back at once. SetShowingViews
 * transitions listed views in and unlisted views out, leaving views already in the right state
 * alone.
 */
using System.Linq;
using RenvaTra.Applications;
using Xunit;
using static View.State;

public class ViewTests : GameTest
{
	[Fact]
	public void TransitionsPassThroughTheirStatesAndCallBack()
	{
		GoHome();
		View view = GetView<ViewLevelSelect>();
		int calls = 0;
		view.TransitionIn(() => calls++);
		Assert.Equal(TRANSITIONING_IN, view.state);
		Assert.True(view.gameObject.activeSelf);
		WaitUntil(() => view.state == SHOWING);
		Assert.Equal(1, calls);
		// The view is already showing, so the callback runs immediately.
		view.TransitionIn(() => calls++);
		Assert.Equal(2, calls);
		view.TransitionOut(() => calls++);
		Assert.Equal(TRANSITIONING_OUT, view.state);
		// The callback does not run while the transition is still in progress.
		GameHost.Frames(2);
		Assert.Equal(2, calls);
		WaitUntil(() => view.state == HIDING);
		Assert.Equal(3, calls);
		Assert.False(view.gameObject.activeSelf);
		view.TransitionOut(() => calls++);
		Assert.Equal(4, calls);
		view.Show();
		Assert.Equal(SHOWING, view.state);
		Assert.True(view.gameObject.activeSelf);
		view.TransitionOut(() => calls++);
		// Hiding partway through a transition-out drops its callback, so the count stays at 4.
		view.Hide();
		Assert.False(view.gameObject.activeSelf);
		GameHost.Wait(.5f);
		Assert.Equal(4, calls);
	}

	[Fact]
	public void SetShowingViewsTurnsOutUnlistedAndInListed()
	{
		GoHome();
		View home = WaitShown<ViewHome>(), wall = GetView<ViewWallpaper>(), select = GetView<ViewLevelSelect>();
		ViewManager manager = home.transform.parent.GetComponent<ViewManager>();
		// The home view is already showing, the select view is sent in, and the unlisted wallpaper
		// stays hidden.
		manager.SetShowingViews(home, select);
		Assert.Equal(SHOWING, home.state);
		Assert.Equal(TRANSITIONING_IN, select.state);
		Assert.Equal(HIDING, wall.state);
		manager.SetShowingViews(wall);
		Assert.Equal(SHOWING, wall.state);
		Assert.Equal(TRANSITIONING_OUT, home.state);
		Assert.Equal(TRANSITIONING_OUT, select.state);
		// The home view, which was transitioning out, is turned back in, while the select view
		// finishes hiding.
		manager.SetShowingViews(home, wall);
		Assert.Equal(TRANSITIONING_IN, home.state);
		WaitUntil(() => home.state == SHOWING && select.state == HIDING);
		Assert.Equal(new[] { wall, home }.OrderBy(p => p.name), manager.views.Where(p => p.state != HIDING).OrderBy(p => p.name));
	}
}
