/*
 * Collects every View under its object, inactive ones too, on Awake, and makes exactly the listed
 * views shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RenvaTra.Applications
{
	/// <summary>
	/// Holds the views below it and transitions them in and out.
	/// </summary>
	public class ViewManager : MonoBehaviour
	{
		public List<View> views;

		private void Awake()
		{
			views = new List<View>(GetComponentsInChildren<View>(true));
		}

		public T GetView<T>() where T : View
		{
			return views.Find(p => p is T) as T;
		}

		public void SetShowingViews(params View[] pViews)
		{
			foreach (View view in views)
			{
				// A view transitioning in counts as shown, so listing it again does not restart
				// it; a listed view in any other state is transitioned in.
				bool shown = view.state == View.State.SHOWING || view.state == View.State.TRANSITIONING_IN;
				bool listed = Array.IndexOf(pViews, view) >= 0;
				if (shown && !listed)
				{
					view.TransitionOut();
				}
				else if (!shown && listed)
				{
					view.TransitionIn(null);
				}
			}
		}
	}
}
