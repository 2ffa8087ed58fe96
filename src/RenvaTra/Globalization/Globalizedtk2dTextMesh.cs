using UnityEngine;

namespace RenvaTra.Globalization
{
	/// <summary>
	/// Writes the text of its key in the selected language into the tk2dTextMesh on its object.
	/// </summary>
	public class Globalizedtk2dTextMesh : MonoBehaviour, ILanguageContextReciever
	{
		public string key;
		[SerializeField]
		private StringDatabase database;

		private void OnEnable()
		{
			ApplyAllContexts();
		}

		public void SetLanguageDatabase(StringDatabase pDatabase)
		{
			database = pDatabase;
			ApplyAllContexts();
		}

		public void ApplyAllContexts()
		{
			GetComponent<tk2dTextMesh>().text = database.GetFirstMatch(key, Globalizer.selectedLanguage);
		}
	}
}
