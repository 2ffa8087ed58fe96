/*
 * Checks the main music and the stems. Menu music keeps playing past its clip end and is replaced
 * in a level by "Start" and then by random clips, never the same clip twice in a row. A stem fades
 * in while at least one requester holds it, fades out after the last request is removed, and stays
 * at its base volume as its ceiling.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MusicTests : GameTest
{
	/// <summary>
	/// An empty class whose instances serve only as distinct requesters, so requests from a and b
	/// on the same stem are told apart.
	/// </summary>
	class Requester : IStemRequest { }

	static MusicStem GetStem(int pIndex)
	{
		// Stems are children named "Stem" plus their index under the object tagged with
		// MusicPlayer.TAG.
		return GameObject.FindGameObjectWithTag(MusicPlayer.TAG).transform.Find("Stem" + pIndex).GetComponent<MusicStem>();
	}

	static float StemVolume(int pIndex)
	{
		return GetStem(pIndex).Volume;
	}

	[Fact]
	public void MenuMusicThenGameMusicFromADeckThatNeverRepeats()
	{
		WaitFor<StateIntroSequence>();
		AudioSource main = session.musicPlayer.mainMusic;
		// Seeks to 0.05 s before the clip end; ten frames later "Menu" is still playing, so the
		// clip carries on past its end.
		main.time = main.clip.length - .05f;
		GameHost.Frames(10);
		Assert.Equal("Menu", main.clip.name);
		Assert.True(main.isPlaying);
		GoHome();
		Assert.Equal("Menu", main.clip.name);
		Run("tap ButtonLevelSelect");
		WaitShown<ViewLevelSelect>();
		Run("tap ButtonLevel1");
		WaitFor<StateGameRunning>();
		Assert.Equal("Start", main.clip.name);
		Assert.True(main.isPlaying);
		List<string> played = new List<string> { main.clip.name };
		for (int i = 0; i < 40; i++)
		{
			session.musicPlayer.RandomizeNextGameMusic();
			session.musicPlayer.Play();
			played.Add(main.clip.name);
		}
		// The first two random clips after "Start" are Random1 and Random2 in either order, and
		// over 40 picks no third name appears.
		Assert.Equal(new[] { "Random1", "Random2" }, played.Skip(1).Take(2).OrderBy(p => p));
		Assert.Equal(3, played.Distinct().Count());
		for (int i = 1; i < played.Count; i++)
			Assert.NotEqual(played[i - 1], played[i]);
	}

	[Fact]
	public void StemFadesInWhileRequestedAndOutAfter()
	{
		WaitFor<StateIntroSequence>();
		WaitUntil(() => StemVolume(15) > 0.999f);
		Assert.IsType<StateIntroSequence>(state);
		GoHome();
		GameHost.Wait(1.5f);
		// Stem 15 is full during the intro and silent at home, where stem 1 is full.
		Assert.Equal(0f, StemVolume(15), 3);
		Assert.Equal(1f, StemVolume(1), 3);
		Requester a = new Requester(), b = new Requester();
		session.musicPlayer.AddStemRequest(a, 3);
		GameHost.Wait(0.5f);
		// Half a second after a request the stem is between 0.3 and 0.7, so a fade takes about a
		// second.
		Assert.InRange(StemVolume(3), 0.3f, 0.7f);
		session.musicPlayer.AddStemRequest(b, 3);
		GameHost.Wait(1f);
		session.musicPlayer.RemoveStemRequest(a, 3);
		GameHost.Wait(1.5f);
		// While b still holds stem 3, removing a keeps it at full volume.
		Assert.Equal(1f, StemVolume(3), 3);
		session.musicPlayer.RemoveStemRequest(b, 3);
		GameHost.Wait(0.5f);
		Assert.InRange(StemVolume(3), 0.3f, 0.7f);
		GameHost.Wait(1f);
		Assert.Equal(0f, StemVolume(3), 3);
		session.musicPlayer.AddStemRequest(a, 5);
		// A request added and removed on the same frame never lifts the stem above 0.
		session.musicPlayer.RemoveStemRequest(a, 5);
		GameHost.Wait(1.5f);
		Assert.Equal(0f, StemVolume(5), 3);
		// With a base volume of 0.7, a request brings stem 4 only up to 0.7.
		SceneBuilders.Set(GetStem(4), "baseVolume", .7f);
		session.musicPlayer.AddStemRequest(a, 4);
		GameHost.Wait(1.5f);
		Assert.Equal(.7f, StemVolume(4), 3);
		session.musicPlayer.RemoveStemRequest(a, 4);
		GameHost.Wait(1.5f);
		Assert.Equal(0f, StemVolume(4), 3);
	}
}
