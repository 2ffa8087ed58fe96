// Stand-in for UnityEngine.Camera: an orthographic camera with viewport/world/screen conversions; nothing is drawn.
namespace UnityEngine;
public class Camera : Behaviour
{
	/// <summary>
	/// Always true and read-only here; Unity cameras start out perspective and can be switched.
	/// </summary>
	public bool orthographic => true;
	public float orthographicSize { get; set; } = 5;
	public float aspect => (float)Screen.width / Screen.height;
	public Vector3 WorldToViewportPoint(Vector3 position)
	{
		var v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
		return new Vector3(v.x / (2 * orthographicSize * aspect) + 0.5f, v.y / (2 * orthographicSize) + 0.5f, v.z);
	}
	public Vector3 ViewportToWorldPoint(Vector3 position) => transform.position + transform.rotation * new Vector3((position.x - 0.5f) * 2 * orthographicSize * aspect, (position.y - 0.5f) * 2 * orthographicSize, position.z);
	public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
}
