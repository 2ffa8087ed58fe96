// Stand-in for the scenes SceneMain, ModuleGlobal, ModuleSplash and ModuleGame.
public static class SceneModules
{
	public static void BuildMain() { }
	public static void BuildGlobal() { }
	public static void BuildSplash() { }
	public static void BuildModuleGame() { }
}
