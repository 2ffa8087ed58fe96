using System.Collections.Generic;
using UnityEngine;

namespace RenvaTra.Privacy
{
	/// <summary>
	/// The privacy sections; a section not yet stored is added undecided.
	/// </summary>
	public class SectionDatabase : ScriptableObject
	{
		public List<Section> sections = new List<Section>();

		public Section GetSection(SectionType pType)
		{
			Section section = sections.Find(p => p.type == pType);
			if (section == null)
			{
				section = new Section { type = pType };
				sections.Add(section);
			}
			return section;
		}
	}
}
