using UnityEngine;

/// <summary>
/// A level's button; its child "Lock" shows while the level is locked.
/// </summary>
public class LevelSelectButton : DefaultButton
{
	public LevelObject levelObject;

	public void Setup(bool pUnlocked)
	{
		transform.Find("Lock").gameObject.SetActive(!pUnlocked);
	}
}
