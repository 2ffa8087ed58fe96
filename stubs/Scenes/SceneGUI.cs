// Stand-in for the scene ModuleGUI: every view of the game under one ViewManager.
public static class SceneGUI
{
	public static void Build() { }
}
