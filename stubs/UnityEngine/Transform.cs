// Stand-in for UnityEngine.Transform: position, rotation and scale along a real parent chain; no engine runs here.
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine;
public class Transform : Component, IEnumerable
{
	internal Transform par;
	internal List<Transform> kids = new();
	public Vector3 localPosition { get; set; }
	public Quaternion localRotation { get; set; } = Quaternion.identity;
	public Vector3 localScale { get; set; } = Vector3.one;
	public Vector3 position
	{
		get => par is null ? localPosition : par.TransformPoint(localPosition);
		set => localPosition = par is null ? value : par.InverseTransformPoint(value);
	}
	public Quaternion rotation
	{
		get => par is null ? localRotation : par.rotation * localRotation;
		set => localRotation = par is null ? value : Quaternion.Inverse(par.rotation) * value;
	}
	/// <summary>
	/// Only a setter exists here, so reading localEulerAngles, which Unity allows, does not
	/// compile.
	/// </summary>
	public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value.x, value.y, value.z); }
	internal Vector3 lossyScale => par is null ? localScale : Vector3.Scale(par.lossyScale, localScale);
	public Transform parent { get => par; set => SetParent(value); }
	public Transform root => par is null ? this : par.root;
	public int childCount => kids.Count;
	public Transform GetChild(int index) => kids[index];
	public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
	public void SetParent(Transform p, bool worldPositionStays = true)
	{
		Vector3 pos = position, scale = lossyScale;
		var rot = rotation;
		gameObject.scene = gameObject.sceneName;
		par?.kids.Remove(this);
		par = p;
		p?.kids.Add(this);
		if (worldPositionStays)
		{
			position = pos;
			rotation = rot;
			localScale = p is null ? scale : Vector3.Scale(scale, Vector3.Inverse(p.lossyScale));
		}
		Engine.RefreshTree(gameObject);
	}
	public Transform Find(string n)
	{
		var t = this;
		foreach (var s in n.Split('/'))
			if ((t = t.kids.Find(k => k.name == s)) is null) return null;
		return t;
	}
	public Vector3 TransformPoint(Vector3 position)
	{
		position = localRotation * Vector3.Scale(localScale, position) + localPosition;
		return par is null ? position : par.TransformPoint(position);
	}
	public Vector3 InverseTransformPoint(Vector3 position)
	{
		if (par is not null) position = par.InverseTransformPoint(position);
		return Vector3.Scale(Vector3.Inverse(localScale), Quaternion.Inverse(localRotation) * (position - localPosition));
	}
}
