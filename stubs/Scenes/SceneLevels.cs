// Stand-in for the level scenes.
public static class SceneLevels
{
	public static void Build(LevelObject pLevel) { }
}
