/*
 * Builds a transform's path by joining ancestor names with '/', root first, e.g. "Root/Arm/Hand".
 */
using UnityEngine;

namespace RenvaTra.InCommon
{
	public static class TransformExtensions
	{
		public static string FullName(this Transform pTransform)
		{
			return pTransform.parent == null ? pTransform.name : pTransform.parent.FullName() + "/" + pTransform.name;
		}
	}
}
