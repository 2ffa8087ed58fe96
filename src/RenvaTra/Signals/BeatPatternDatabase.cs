using UnityEngine;

namespace RenvaTra.Signals
{
	/// <summary>
	/// A pattern of beats: true where something happens.
	/// </summary>
	public class BeatPatternDatabase : ScriptableObject
	{
		public bool[] pattern;
	}
}
