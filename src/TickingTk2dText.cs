using UnityEngine;

/// <summary>
/// Shows an integer counted from one number to another as a sequence samples it.
/// </summary>
public class TickingTk2dText : MonoBehaviour
{
	public tk2dTextMesh text;

	private int from;
	private int to;

	public void SetRange(int from, int to)
	{
		this.from	= from;
		this.to		= to;
		Sample(0);
	}

	public void Sample(float pAt)
	{
		text.text = Mathf.RoundToInt(Mathf.Lerp(from, to, pAt)).ToString();
	}
}
