using System.Collections.Generic;

namespace RenvaTra.Globalization
{
	/// <summary>
	/// The languages the game ships and the one selected.
	/// </summary>
	public static class Globalizer
	{
		public static List<string> usedLanguages = new List<string> { "English" };

		public static string selectedLanguage = "English";
	}
}
