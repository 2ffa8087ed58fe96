/*
 * Maps world x positions onto a bar of the given local length. Setup fixes the start and goal x,
 * rebuilds one mark per unlocked checkpoint and places the player mark. Later calls move the
 * player and tombstone marks.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bar from the level start to the goal with marks for the checkpoints, the player and the last tombstone.
/// </summary>
public class Minimap : MonoBehaviour
{
	[SerializeField]
	private float length = 10f;
	[SerializeField]
	private Transform markCheckpointTemplate;
	[SerializeField]
	private Transform markPlayer;
	[SerializeField]
	private Transform markTombstone;
	private float startX;
	private float goalX;

	private List<Transform> checkpointMarks = new List<Transform>();

	public void Setup(Checkpoint[] pCheckpoints, float pStartX, float pGoalX, Player pPlayer)
	{
		startX 	= pStartX;
		goalX 	= pGoalX;

		// Old marks are destroyed and the list is cleared first, so calling Setup again does not
		// pile up marks.
		checkpointMarks.ForEach(p => Destroy(p.gameObject));
		checkpointMarks.Clear();
		foreach (Checkpoint checkpoint in pCheckpoints)
		{
			if(checkpoint.Locked) continue;
			Transform mark = Instantiate(markCheckpointTemplate, markCheckpointTemplate.parent);
			mark.gameObject.SetActive(true);
			Place(mark, checkpoint.transform.position.x);
			checkpointMarks.Add(mark);
		}

		UpdateMinimap(pPlayer.transform.position.x);
	}

	public void UpdateMinimap(float pPlayerX)
	{
		Place(markPlayer, pPlayerX);
	}

	public void UpdateTombstone(float pX)
	{
		markTombstone.gameObject.SetActive(true);
		Place(markTombstone, pX);
	}

	public void ResetTombstone()
	{
		markTombstone.gameObject.SetActive(false);
	}

	private void Place(Transform pMark, float pX)
	{
		// InverseLerp clamps to 0..1. With start 0, goal 200 and length 10, an x of 50 gives 2.5,
		// and any x past the goal stays at 10.
		pMark.localPosition = new Vector3(Mathf.InverseLerp(startX, goalX, pX) * length, pMark.localPosition.y, pMark.localPosition.z);
	}
}
