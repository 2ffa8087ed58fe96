// Stand-in for the scenes SceneMain, ModuleGlobal, ModuleSplash and ModuleGame.
using UnityEngine;
using RenvaTra.Applications;
using RenvaTra.Privacy;
using Sequences;
using static SceneBuilders;

public static class SceneModules
{
	public static void BuildMain()
	{
		ApplicationMain main = Add<ApplicationMain>("Main", null);
		Set(main, "swagInventory", GameAssets.swagInventory);
		Set(main, "storeItems", GameAssets.storeItems);
		Set(main, "storeCurrencies", GameAssets.storeCurrencies);
		Go("AudioListener", null, typeof(BorrowedAudioListener));
		PrivacyHandler privacy = Set(Add<PrivacyHandler>("Privacy", null), "database", ScriptableObject.CreateInstance<SectionDatabase>());
		Set(privacy.gameObject.AddComponent<PrivacyBehaviour>(), "sectionType", SectionType.ADVERTISING);
	}

	public static void BuildGlobal()
	{
		ModuleGlobal module = Add<ModuleGlobal>("ModuleGlobal", null);
		module.database.attributes.Add(GameAssets.gameDesign);
		module.database.attributes.Add(GameAssets.signalMetronomeTick);
		module.database.attributes.AddRange(GameAssets.levels);
		Go("AchievementManager", null, typeof(AchievementManager));
		GameObject music = Go("Music", null);
		music.tag = MusicPlayer.TAG;
		Add<AudioSource>(MusicPlayer.TAG, music.transform);
		MusicPlayer player = music.AddComponent<MusicPlayer>();
		AudioClip start = Clip("Start", 45), stemClip = Clip("Stem", 30);
		Set(player, "menuMusic", Clip("Menu", 60));
		Set(player, "startMusic", start);
		Set(player, "randomMusic", new[] { start, Clip("Random1", 40), Clip("Random2", 50) });
		MusicStem[] stems = new MusicStem[17];
		for (int i = 0; i < stems.Length; i++)
		{
			stems[i] = Add<MusicStem>("Stem" + i, music.transform);
			Set(stems[i], "fadeCurve", AnimationCurve.Linear(0, 0, 1, 1));
			AudioSource source = stems[i].gameObject.AddComponent<AudioSource>();
			source.volume = 0;
			source.clip = stemClip;
			source.loop = true;
			source.Play();
		}
		Set(player, "stems", stems);
	}

	public static void BuildSplash()
	{
		Add<ModuleSplash>("ModuleSplash", null);
		Transform splash = Add<ViewSplash>("ViewSplash", Add<ViewManager>("ViewManager", null).transform).transform;
		Add<SequencePlayer>("SequenceIn", Go("_Sequences", splash).transform).sequence.length = 1;
	}

	public static void BuildModuleGame()
	{
		Add<ModuleGame>("ModuleGame", null);
	}

	static AudioClip Clip(string pName, int pSeconds)
	{
		return AudioClip.Create(pName, pSeconds * 44100, 1, 44100, false);
	}
}
