// Stand-in for the scene SceneGame: the game root with player, cameras and pools.
public static class SceneGame
{
	public static void Build() { }
}
