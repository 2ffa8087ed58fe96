using UnityEngine;

namespace RenvaTra.Privacy
{
	/// <summary>
	/// Sets the user's privacy decisions in its database and tells every listener.
	/// </summary>
	public class PrivacyHandler : MonoBehaviour
	{
		public static PrivacyEvent OnPrivacyUpdated = new PrivacyEvent();
		public SectionDatabase database;

		public void SetSectionState(SectionType pType, PrivacyState pState)
		{
			database.GetSection(pType).state = pState;
			Privacy.SetDatabase(database);
			OnPrivacyUpdated.Invoke(pType, pState);
		}
	}
}
