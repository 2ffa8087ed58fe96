using System;

namespace RenvaTra.Privacy
{
	/// <summary>
	/// One privacy section and the user's decision on it.
	/// </summary>
	[Serializable]
	public class Section
	{
		public SectionType type;
		public PrivacyState state;

		public bool IsApproved { get { return state == PrivacyState.APPROVE; } }
	}
}
