// Stand-in for the game's string database asset: the English text of every key the code asks for.
using UnityEngine;
using RenvaTra.Globalization;

public static class GameStrings
{
	public static StringDatabase Create()
	{
		StringDatabase database = ScriptableObject.CreateInstance<StringDatabase>();
		database.name = "Strings";
		string[] texts =
		{
			"dialogue_level_1", "Not bad for a first try. The bird and I are watching.",
			"dialogue_level_2", "You jumped on the beat. Mostly.",
			"dialogue_level_3", "One more painting for my wall!",
			"cat_quote_win_first_game_complete", "You finished every level! Now do it without dying.",
			"info_no_internet", "No internet connection.",
			"info_connecting", "Connecting...",
			"info_nothing_to_restore", "There were no purchases to restore.",
			"info_purchases_restored", "Your purchases have been restored.",
			"info_everyplay_old_device", "Video recording is not supported on this device.",
			"tv_no_everyplay", "Watch Max",
			"tier_lives", "Extra lives {0}/{1}",
			"tier_flags", "Extra flags {0}/{1}",
			"tweet_life_1", "I need one more life!<b>Help me keep running to the beat.",
			"tweet_life_2", "Out of lives again.<b>One tweet and I'm back in the game!",
			"tweet_level_1", "Just finished another level!<b>Can you beat my time?",
			"tweet_level_2", "Another painting for the cat's wall.<b>Running to the beat never gets old.",
			"tweet_saved_bird", "I saved the bird from the cat!<b>Tweet tweet.",
		};
		for (int i = 0; i < texts.Length; i += 2)
			database.entries.Add(new StringDatabase.Entry { key = texts[i], language = "English", text = texts[i + 1] });
		return database;
	}
}
