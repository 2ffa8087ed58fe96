using UnityEngine;

/// <summary>
/// Counts the shown integer from one number to another over a short time.
/// </summary>
public class TickingTk2dText : MonoBehaviour
{
	public tk2dTextMesh text;

	[SerializeField]
	private float duration = .5f;

	private int from;
	private int to;
	private float time = -1;

	public void SetRange(int from, int to)
	{
		this.from	= from;
		this.to		= to;
		time		= 0;
	}

	private void Update()
	{
		if(time < 0)
			return;
		time = Mathf.Min(time + Time.deltaTime, duration);
		text.text = Mathf.RoundToInt(Mathf.Lerp(from, to, time / duration)).ToString();
		if(time >= duration)
			time = -1;
	}
}
