using System;

namespace Sequences
{
	/// <summary>
	/// An authored animation; only its length in seconds drives the player here.
	/// </summary>
	[Serializable]
	public class Sequence
	{
		public float length;
	}
}
