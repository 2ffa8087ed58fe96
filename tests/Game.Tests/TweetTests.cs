/*
 * These tests post to Twitter from the save-me screen and the result screen. They check the post
 * text against the English strings, the saved timeline, the refilled lives, the gold balance and
 * the saved-bird flag. Tweet waits for the tweeting state; when the session is not logged in, it
 * checks that the tweet button is absent and logs in first. timeline splits the saved posts on the
 * U+001E record separator, and Post turns each <b> tag into a newline so that strings match the
 * posted text.
 */
using System.Collections.Generic;
using RenvaTra.Globalization;
using UnityEngine;
using Xunit;

public class TweetTests : LevelFlow
{
	static ViewTweeting tweeting => GetView<ViewTweeting>();
	static string[] timeline => PlayerPrefs.GetString("Twitter_timeline").Split('\u001e');
	static string Post(string pKey) => GameAssets.strings.GetFirstMatch(pKey, "English").Replace("<b>", "\n");

	void Tweet()
	{
		WaitFor<StateTweeting>();
		if (!session.sheTwitter.IsLoggedIn)
		{
			Assert.Null(GameHost.Find("ButtonTweet"));
			Run("tap ButtonLogin");
		}
		Run("tap ButtonTweet");
	}

	[Fact]
	public void LifePostFromSaveMeRestoresLives()
	{
		Start(1);
		Run("down RightArrow");
		WaitUntil(() => player.transform.position.x > 5f);
		// The F key kills the player; the test then waits up to 60 seconds for the save-me offer.
		Run("key F");
		WaitFor<StateGameAskSaveMe>(60f);
		Run("up RightArrow");
		WaitShown<ViewGameAskSaveMe>();
		Run("tap ButtonTwitterPackSmall");
		Tweet();
		// The post is one of the two life texts, and it becomes the only entry in the timeline.
		Assert.Contains(tweeting.currentTweet, new[] { Post("tweet_life_1"), Post("tweet_life_2") });
		Assert.Equal(new[] { tweeting.currentTweet }, timeline);
		WaitFor<StateGameRunning>();
		// Posting refills lives to the maximum, which is shown with two digits.
		Assert.Equal(design.GetMaxLives(), session.gameSession.extraLives);
		Assert.Equal(design.GetMaxLives().ToString("d2"), GetView<ViewGameRunning>().livesText.text);
		Assert.False(session.savedTweetBird);
	}

	[Fact]
	public void SaveBirdPostFromResultSavesBirdAfterCancelAndNoInternet()
	{
		Finish(1, L1);
		int paid = gold;
		// Without a network, the Twitter button shows the no-internet message and the game stays
		// on the result screen.
		Application.internetReachability = NetworkReachability.NotReachable;
		Run("tap ButtonTwitter");
		Assert.Equal(Post("info_no_internet"), WaitShown<ViewInfoMessage>().GetComponentInChildren<tk2dTextMesh>().text);
		Assert.IsType<StateGameResult>(state);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Run("tap ButtonTwitter");
		WaitFor<StateTweeting>();
		Assert.Equal(Post("tweet_saved_bird"), tweeting.currentTweet);
		// Backing out of the tweeting screen does not save the bird.
		Run("tap ButtonBack");
		WaitFor<StateGameResult>();
		Assert.False(session.savedTweetBird);
		Run("tap ButtonTwitter");
		Tweet();
		WaitFor<StateGameResult>();
		Assert.True(session.savedTweetBird);
		Assert.Equal(1, PlayerPrefs.GetInt("SavedTweetBird"));
		Assert.Equal(new[] { Post("tweet_saved_bird") }, timeline);
		// Posting from the result screen leaves gold unchanged.
		Assert.Equal(paid, gold);
	}

	[Fact]
	public void EarlierPostsAreNotRepeatedAndSaveTheBird()
	{
		// Seeds a logged-in user and a timeline of earlier posts, which the reboot loads.
		PlayerPrefs.SetString("Twitter_user", "player");
		PlayerPrefs.SetString("Twitter_timeline", Post("tweet_saved_bird") + '\u001e' + Post("tweet_level_1"));
		GameHost.Boot();
		Finish(1, L1);
		Run("tap ButtonTwitter");
		WaitFor<StateTweeting>();
		// A saved-bird post already in the timeline sets the flag as soon as tweeting opens.
		Assert.True(session.savedTweetBird);
		Assert.Equal(1, PlayerPrefs.GetInt("SavedTweetBird"));
		// Texts already in the timeline are skipped: level 1 was posted, so level 2 is offered,
		// and then life 1 after that.
		Assert.Equal(Post("tweet_level_2"), tweeting.currentTweet);
		Run("tap ButtonTweet");
		WaitFor<StateGameResult>();
		Run("tap ButtonTwitter");
		WaitFor<StateTweeting>();
		Assert.Equal(Post("tweet_life_1"), tweeting.currentTweet);
		Run("tap ButtonBack");
		WaitFor<StateGameResult>();
		Run("tap ButtonTwitter");
		GameHost.Wait(1f);
		// After the cancel, a further tap on the Twitter button leaves the game on the result
		// screen.
		Assert.IsType<StateGameResult>(state);
	}
}

public class ChevronTokenParserTests
{
	[Fact]
	public void TokensGoToTheCallbackTheRestStays()
	{
		ChevronTokenParser parser = new ChevronTokenParser();
		List<string> keys = new List<string>();
		// The callback's return value replaces each token: "b" becomes a newline and any other key
		// is uppercased.
		parser.onChevronToken = p => { keys.Add(p.key); return p.key == "b" ? "\n" : p.key.ToUpper(); };
		Assert.Equal("a\nbNAMEc", parser.GetString(parser.CreateTokens("a<b>b<name>c")));
		Assert.Equal(new[] { "b", "name" }, keys);
		Assert.Equal("\n\n", parser.GetString(parser.CreateTokens("<b><b>")));
		// Chevrons that do not enclose a token stay as literal text, and empty input gives an
		// empty string.
		Assert.Equal("x > y <z", parser.GetString(parser.CreateTokens("x > y <z")));
		Assert.Equal("", parser.GetString(parser.CreateTokens("")));
	}
}
