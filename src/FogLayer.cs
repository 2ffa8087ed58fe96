using UnityEngine;


/// <summary>
/// Wrapper for scene setting fog, allowing some camera to render fog and others not.
/// </summary>
[AddComponentMenu("Rendering/Fog Layer")]
[RequireComponent(typeof(Camera))]
public class FogLayer : MonoBehaviour 
{
	public bool showFog = false;
	
	//Revert to scenes fog state if needed
	private bool revertFogState = false;

	public void OnPreRender()
	{
		// Saves the scene fog state before this camera renders and restores it afterwards, so
		// other cameras keep the scene setting.
		revertFogState = RenderSettings.fog;
		RenderSettings.fog = showFog;
	}

	public void OnPostRender()
	{
		RenderSettings.fog = revertFogState;
	}

}
