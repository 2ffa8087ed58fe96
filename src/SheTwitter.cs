using System;

/// <summary>
/// The game's Twitter account access over the Twitter SDK.
/// </summary>
public class SheTwitter
{
	public bool IsLoggedIn { get { return Twitter.IsLoggedIn(); } }

	public void Login(Action pOnSuccess, Action pOnFail)
	{
		Twitter.LogIn(pOnSuccess, pOnFail);
	}

	public void Logout()
	{
		Twitter.LogOut();
	}

	public void Post(string pMessage, Action<object> pOnSuccess, Action pOnFail)
	{
		Twitter.Post(pMessage, pOnSuccess, pOnFail);
	}

	public void GetRecentPosts(Action<string[]> pOnSuccess, Action pOnFail)
	{
		Twitter.UserTimeline(pOnSuccess, pOnFail);
	}
}
