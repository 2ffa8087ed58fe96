/*
 * Tweet composer view. Validation binds its elements and checks that every life and level key
 * resolves to non-empty text in each used language. Setup shows the group and login controls for
 * the mode and login state, maps the mode's keys to text, picks a random key whose text is not
 * prohibited, and points the preview at it. Text is resolved through a chevron token parser, where
 * token b becomes a line break.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using RenvaTra.InCommon;
using RenvaTra.Globalization;

public class ViewTweeting : View
{
	private const int KEY_COOLDOWN = 10;

	public Transform	buttonLoginGroup;

	public DefaultButton	buttonLogin;

	public DefaultButton	buttonChangeUser;

	public DefaultButton	buttonTweet;

	public DefaultButton	buttonBack;

	public Globalizedtk2dTextMesh textTweetPreview;

	private GameObject groupLife;
	private GameObject groupLevel;

	public string 	currentTweet	{ get; private set; }

	[SerializeField]
	private StringDatabase 	stringDatabase;

	public string		savedBirdTweetKey;

	[SerializeField]
	private string[]		tweetKeysLife;

	[SerializeField]
	private string[]		tweetKeysLevel;

	private Dictionary<string, string>	tweets;

	private string chosenKey;

	protected override void OnValidateView(RenvaTra.InCommon.OperationResultHandler pResultHandler)
	{
		buttonLoginGroup 	= GetElement<Transform>("*/LoginBox");
		buttonLogin 		= GetElement<DefaultButton>("*/ButtonLogin");
		buttonChangeUser 	= GetElement<DefaultButton>("*/ButtonChangeUser");
		buttonTweet 		= GetElement<DefaultButton>("*/ButtonTweet");
		buttonBack 			= GetElement<DefaultButton>("*/ButtonBack");

		// Group lookups are null-checked, so a missing group leaves its field unset instead of
		// throwing here.
		Transform got = GetElement<Transform>("*/GroupLife");
		if(got != null) groupLife 	= got.gameObject;
		got = GetElement<Transform>("*/GroupLevel");
		if(got != null) groupLevel 	= got.gameObject;

		textTweetPreview 	= GetElement<Globalizedtk2dTextMesh>("*/TextBody");

		foreach (string key in tweetKeysLife)
		{
			// The database check runs for each key, so a missing database is reported once per
			// key.
			if(AssertNotNull(pObject: stringDatabase, pName: "stringDatabase"))
			{
				// Uses a fresh parser with the same token handler as KeyToString, so validation
				// resolves text the same way the runtime does.
				ChevronTokenParser parser 	= new ChevronTokenParser();
				parser.onChevronToken 	+= OnStringDataToken;

				Globalizer.usedLanguages.ForEach(p=>
					{
						string resolved 						= stringDatabase.GetFirstMatch(key, p);
						IEnumerable<ITokenPrimitive> tokens 	= parser.CreateTokens(resolved);
						resolved 							= parser.GetString(tokens);
						AssertTrue(!string.IsNullOrEmpty(resolved), string.Format("key {0} does not exist in language {1}", key, p));
					}
				);
			}
		}

		foreach (string key in tweetKeysLevel)
		{
			if(AssertNotNull(pObject: stringDatabase, pName: "stringDatabase"))
			{
				ChevronTokenParser parser 	= new ChevronTokenParser();
				parser.onChevronToken 	+= OnStringDataToken;

				Globalizer.usedLanguages.ForEach(p=>
					{
						string resolved 						= stringDatabase.GetFirstMatch(key, p);
						IEnumerable<ITokenPrimitive> tokens 		= parser.CreateTokens(resolved);
						resolved 							= parser.GetString(tokens);
						AssertTrue(!string.IsNullOrEmpty(resolved), string.Format("key {0} does not exist in language {1}", key, p));
					}
				);
			}
		}
	}

	protected override void OnViewEnabled()
	{
	}

	protected override void OnViewDisabled()
	{
	}

	public void Setup(bool loggedIn, string[] prohibitedPosts, Mode mode)
	{
		// LIFE and LEVEL each show exactly one group; SAVE_BIRD hides both.
		groupLife.SetActive(mode == Mode.LIFE);
		groupLevel.SetActive(mode == Mode.LEVEL);

		buttonLoginGroup.gameObject.SetActive(!loggedIn);
		buttonChangeUser.gameObject.SetActive(loggedIn);
		buttonTweet.gameObject.SetActive(loggedIn);

		switch (mode)
		{
			case Mode.LIFE:
				FillTweets(tweetKeysLife);
				break;
			case Mode.LEVEL:
				FillTweets(tweetKeysLevel);
				break;
			case Mode.SAVE_BIRD:
				FillTweets(new string[]{savedBirdTweetKey});
				break;
			default:
				break;
		}



		ChooseKey(prohibitedPosts);

		textTweetPreview.key 		= chosenKey;
		textTweetPreview.ApplyAllContexts();
	}

	public enum Mode
	{
		LIFE, LEVEL, SAVE_BIRD
	}

	private void FillTweets(string[] keys)
	{
		// Rebuilt on every Setup; Dictionary.Add throws if a key repeats.
		tweets 	= new Dictionary<string, string>();

		foreach (string key in keys)
		{
			tweets.Add(key, KeyToString(key));
		}
	}

	private void ChooseKey(string[] prohibitedPosts)
	{
		List<string> candidatePosts = new List<string>();

		// Candidates are compared by resolved text rather than by key, so prohibitedPosts must
		// hold text in the selected language.
		foreach(KeyValuePair<string, string> pair in tweets)
		{
		    candidatePosts.Add(pair.Value);
		}

		List<string> prohibited 	= new List<string>(prohibitedPosts);

		candidatePosts.RemoveAll(post=>
		{
			return prohibited.Contains(post);
		});

		// When every candidate is prohibited, the first life key is used whatever the mode.
		if(candidatePosts.Count == 0)
		{
			Debug.LogWarning("No possible tweets left!");
			chosenKey = tweetKeysLife[0];

		}
		else
		{
			string chosenPost 		= candidatePosts[UnityEngine.Random.Range(0, candidatePosts.Count)];

			// Maps the chosen text back to its key; if two keys share the same text, the last one
			// enumerated wins.
			foreach(KeyValuePair<string, string> pair in tweets)
			{
				if(pair.Value == chosenPost)
				{
					chosenKey 	= pair.Key;
					
				}
			}
		}

		// currentTweet is refreshed from the chosen key after every choice.
		UpdateTweet();
	}

	private void UpdateTweet()
	{
		// Without a database, currentTweet keeps its previous value.
		if(stringDatabase == null)
		{
			Debug.LogWarning("stringDatabase is null ;_;");
			return;
		}
		
		currentTweet		= KeyToString(chosenKey);
	}

	public string KeyToString(string key)
	{
		ChevronTokenParser parser 	= new ChevronTokenParser();
		parser.onChevronToken 		+= OnStringDataToken;

		// Looks up the key in the currently selected language, then expands its tokens through the
		// parser.
		string reference 		= stringDatabase.GetFirstMatch(key, Globalizer.selectedLanguage);
		IEnumerable<ITokenPrimitive> 	tokens 	= parser.CreateTokens(reference);

		reference 							= parser.GetString(tokens);

		// An empty result is logged but still returned.
		if(string.IsNullOrEmpty(reference))
		{
			Debug.LogWarning(string.Format("key {0} does not exist in language {1}", key, Globalizer.selectedLanguage));
		}

		return reference;
	}

	private string OnStringDataToken(IChevronToken pToken)
	{
		// Token b becomes a line break; any other token becomes a null character.
		if(pToken.key == "b") return "\n";
		return "\0";
	}
}
