using System;
using System.Collections.Generic;

namespace RenvaTra.InCommon
{
	public static class IListExtensions
	{
		public static List<T> FindAll<T>(IList<T> pList, Predicate<T> pMatch)
		{
			List<T> found = new List<T>();
			foreach (T item in pList)
			{
				if (pMatch(item))
				{
					found.Add(item);
				}
			}
			return found;
		}

		public static T Random<T>(this IList<T> pList)
		{
			return pList[UnityEngine.Random.Range(0, pList.Count)];
		}
	}
}
