// Stand-in for the Unity engine: Transform (hierarchy, names, local and world placement).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// World position, rotation and scale are rebuilt on each read from the parents, with scales
	/// multiplied axis by axis, so a rotated parent of uneven scale gives other values than Unity,
	/// which composes full matrices.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform par;
		[NonSerialized] internal readonly List<Transform> kids = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => par; set => SetParent(value, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == par) return;
			for (var a = p; a != null; a = a.par) if (a == this) return;
			Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
			bool before = go.activeInHierarchy;
			par?.kids.Remove(this);
			par = p;
			p?.kids.Add(this);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				var ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			if (go.activeInHierarchy != before) Engine.Propagate(go, !before);
		}
		static float Div(float a, float b) => b == 0 ? a : a / b;
		public Transform root { get { var t = this; while (t.par != null) t = t.par; return t; } }
		public int childCount => kids.Count;
		public Transform GetChild(int i) => kids[i];
		public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
		public Transform Find(string path) => Engine.FindPath(this, path, true);
		public Transform FindChild(string path) => Find(path);

		public Vector3 lossyScale => par == null ? localScale : Vector3.Scale(par.lossyScale, localScale);
		public Quaternion rotation
		{
			get => par == null ? localRotation : par.rotation * localRotation;
			set => localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value;
		}
		public Vector3 position
		{
			get => par == null ? localPosition : par.TransformPoint(localPosition);
			set => localPosition = par == null ? value : par.InverseTransformPoint(value);
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 up => rotation * Vector3.up;
		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var v = Quaternion.Inverse(rotation) * (p - position); var s = lossyScale;
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}
	}
}
