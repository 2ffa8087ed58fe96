using UnityEngine;

namespace RenvaTra.InCommon
{
	public static class TransformExtensions
	{
		/// <summary>
		/// The '/'-separated path of names from the root down to pTransform.
		/// </summary>
		public static string FullName(this Transform pTransform)
		{
			return pTransform.parent == null ? pTransform.name : pTransform.parent.FullName() + "/" + pTransform.name;
		}
	}
}
