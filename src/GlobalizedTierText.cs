using UnityEngine;
using RenvaTra.Globalization;

/// <summary>
/// Writes the text of its key, formatted with current ({0}) and max ({1}), into the tk2dTextMesh on
/// its object.
/// </summary>
public class GlobalizedTierText : MonoBehaviour, ILanguageContextReciever
{
	public string key;
	public int current;
	public int max;
	[SerializeField]
	private StringDatabase database;

	public void SetLanguageDatabase(StringDatabase pDatabase)
	{
		database = pDatabase;
	}

	public void ApplyAllContexts()
	{
		GetComponent<tk2dTextMesh>().text = string.Format(database.GetFirstMatch(key, Globalizer.selectedLanguage), current, max);
	}
}
