/*
 * Makes this object the follow target of the tagged BorrowedAudioListener, polling each frame
 * while no object carries that tag and stopping once one is found.
 */
using UnityEngine;

using RenvaTra.InCommon;

public class AudioListenerHolder : MonoBehaviour
{
	private Transform currentListener;

	private bool keepChecking = false;

	private void OnEnable()
	{
		Check();
	}

	private void Check()
	{
		GameObject got = GameObject.FindGameObjectWithTag(BorrowedAudioListener.TAG);
		if(got == null)
		{
			// Update retries until the tagged object appears.
			keepChecking = true;
			return;
		}
		keepChecking = false;

		BorrowedAudioListener listener = got.GetComponent<BorrowedAudioListener>();
		if(listener == null)
		{
			Debug.LogError(string.Format("{0} taged with '{1}' but is not a BorrowedAudioListener", got.transform.FullName(), BorrowedAudioListener.TAG));
			return;
		}
		listener.target = transform;
	}

	private void Update()
	{
		if(keepChecking)
		{
			Check();
		}
	}
}
