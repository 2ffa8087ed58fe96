using System;
using RenvaTra.MultiTouch;

/// <summary>
/// A store button for one item: a tap tries the item on, a press is also handed to extraOnPress.
/// </summary>
public class SwagStoreItemButton : SelectableButton
{
	public SwagItem item;
	public bool dissabled;
	public Action<FingerSession> extraOnPress;

	private void Start()
	{
		onPressed = finger => extraOnPress(finger);
		onReleaseInside = finger =>
		{
			if (!dissabled && item.availability >= SwagItem.Availability.UNLOCKED_NOT_BOUGHT)
			{
				GetComponentInParent<ViewSwagStore>().inventory.SetPreviewItem(item);
			}
		};
	}

	public void SetNeighboursFrom(SwagStoreItemButton[] pButtons, SelectableButton pUp, SelectableButton pDown, SelectableButton pLeft, SelectableButton pRight)
	{
		int i = Array.IndexOf(pButtons, this);
		up = pUp;
		down = pDown;
		left = i > 0 ? pButtons[i - 1] : pLeft;
		right = i < pButtons.Length - 1 ? pButtons[i + 1] : pRight;
	}
}
