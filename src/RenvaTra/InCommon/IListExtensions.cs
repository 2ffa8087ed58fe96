/*
 * List helpers: a filtered copy of a list, and a random element.
 */
using System;
using System.Collections.Generic;

namespace RenvaTra.InCommon
{
	public static class IListExtensions
	{
		public static List<T> FindAll<T>(IList<T> pList, Predicate<T> pMatch)
		{
			return new List<T>(pList).FindAll(pMatch);
		}

		public static T Random<T>(this IList<T> pList)
		{
			// The int Range excludes its max, so any index from 0 to Count-1 can come up; an empty
			// list has no valid index.
			return pList[UnityEngine.Random.Range(0, pList.Count)];
		}
	}
}
