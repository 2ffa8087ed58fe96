/*
 * Adds GUI module loading after the global module so subclasses can use moduleGUI.
 */
using System.Collections;

public class StateGUIBase : StateBase
{
	protected ModuleGUI moduleGUI;

	public StateGUIBase()
	{
	}

	public override IEnumerable PreloadRoutine()
	{
		yield return base.PreloadRoutine();

		// Load the GUI module
		yield return LoadOrGetModule<ModuleGUI>("ModuleGUI",(x) => {moduleGUI = x;});
	}
}
