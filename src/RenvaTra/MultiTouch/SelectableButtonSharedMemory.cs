namespace RenvaTra.MultiTouch
{
	/// <summary>
	/// Selection shared among all its instances: selecting one deselects the one selected before.
	/// </summary>
	public class SelectableButtonSharedMemory : SelectableButton
	{
		private static SelectableButtonSharedMemory current;

		public override void Select(SelectableButton pFrom, Direction pDirection)
		{
			if (current != null)
			{
				current.selected = false;
			}
			current = this;
			base.Select(pFrom, pDirection);
		}
	}
}
