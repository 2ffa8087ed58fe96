using UnityEngine;
using RenvaTra.Signals;

/// <summary>
/// Moves between its start and start + offset on every true beat, easing over moveTime of game time.
/// </summary>
public class PlatformMoving : TickReceiverBase
{
	[SerializeField]
	private Vector3 offset;
	[SerializeField]
	private float moveTime = 0.2f;
	private SheTimeProvider sheTime;
	private Vector3 start;
	private Vector3 from;
	private Vector3 to;
	private float moveStart;

	protected void Awake()
	{
		start = from = to = transform.localPosition;
	}

	public void Setup(SheTimeProvider pTime)
	{
		sheTime = pTime;
	}

	protected override void OnTickSignal(SignalObject signal, int beatPatternIndex)
	{
		from = transform.localPosition;
		to = to == start ? start + offset : start;
		moveStart = sheTime.Now();
	}

	public override void Reset()
	{
		base.Reset();
		transform.localPosition = from = to = start;
	}

	protected void Update()
	{
		// The level runs before the game start hands over the time.
		if(sheTime == null)
		{
			return;
		}
		float t = Mathf.Clamp01((sheTime.Now() - moveStart) / moveTime);
		transform.localPosition = Vector3.Lerp(from, to, t * t * (3f - 2f * t));
	}
}
