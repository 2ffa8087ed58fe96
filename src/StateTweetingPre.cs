using System;
using System.Collections.Generic;
using RenvaTra.Applications;

/// <summary>
/// Waits on Twitter for the signed-in user's recent posts, then opens StateTweeting with them as
/// the posts not to repeat (none when signed out or when the read fails).
/// </summary>
public class StateTweetingPre : StateGUIBase
{
	private ApplicationState returnToState;
	private Action onSuccess;
	private ViewTweeting.Mode mode;
	private View[] requiredViews;

	public StateTweetingPre(ApplicationState pReturnToState, Action pOnSuccess, ViewTweeting.Mode pMode, params View[] pRequiredViews)
	{
		returnToState	= pReturnToState;
		onSuccess		= pOnSuccess;
		mode			= pMode;
		requiredViews	= pRequiredViews;
	}

	public override void Begin()
	{
		base.Begin();

		List<View> views = new List<View>(requiredViews);
		views.Add(moduleGUI.viewManager.GetView<ViewWaitingForTwitter>());
		views.Add(moduleGUI.viewManager.GetView<ViewPointer>());
		moduleGUI.viewManager.SetShowingViews(views.ToArray());

		if(session.sheTwitter.IsLoggedIn)
			session.sheTwitter.GetRecentPosts(GotoTweeting, () => GotoTweeting(new string[0]));
		else
			GotoTweeting(new string[0]);
	}

	private void GotoTweeting(string[] pPosts)
	{
		ChangeState(new StateTweeting(returnToState, onSuccess, pPosts, mode, requiredViews));
	}
}
