/*
 * Stores texts per key and language pair, and returns the first entry matching both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RenvaTra.Globalization
{
	/// <summary>
	/// Texts by key and language.
	/// </summary>
	public class StringDatabase : ScriptableObject
	{
		[Serializable]
		public class Entry
		{
			public string key;
			public string language;
			public string text;
		}

		public List<Entry> entries = new List<Entry>();

		public string GetFirstMatch(string pKey, string pLanguage)
		{
			// Null when no entry matches both; later duplicates are never reached.
			return entries.Find(p => p.key == pKey && p.language == pLanguage)?.text;
		}
	}
}
