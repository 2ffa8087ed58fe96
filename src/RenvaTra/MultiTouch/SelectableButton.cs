namespace RenvaTra.MultiTouch
{
	/// <summary>
	/// A button that a controller selects, with its neighbours in each direction.
	/// </summary>
	public class SelectableButton : InputListener
	{
		public enum Direction
		{
			Up, Down, Left, Right
		}

		public SelectableButton up;
		public SelectableButton down;
		public SelectableButton left;
		public SelectableButton right;

		public bool selected { get; protected set; }

		public virtual void Select(SelectableButton pFrom, Direction pDirection)
		{
			selected = true;
		}
	}
}
