// Stand-in for Unity's Transform and RectTransform: a flat 2D hierarchy (rotation about z only,
// which is all this game uses), not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentRaw;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentRaw; }
			set
			{
				Vector3 p = position, e = eulerAngles, s = lossyScale;
				if (parentRaw != null) parentRaw.children.Remove (this); else Engine.roots.Remove (gameObject);
				parentRaw = value;
				if (value != null) value.children.Add (this); else Engine.roots.Add (gameObject);
				position = p; eulerAngles = e;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3 (s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public Transform Find (string name)
		{
			// Only direct children are searched, by exact name, and '/' paths are not followed.
			// Unity's Transform.Find accepts a slash-separated path.
			foreach (Transform c in children) if (c.name == name && !c.destroyed) return c;
			return null;
		}

		public Vector3 lossyScale
		{
			get { return parentRaw == null ? localScale : Vector3.Scale (parentRaw.lossyScale, localScale); }
		}
		public Vector3 eulerAngles
		{
			// Angles are added per axis here. Unity composes rotations, which matches this only
			// for turns about z.
			get { return parentRaw == null ? localEulerAngles : parentRaw.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentRaw == null ? value : value - parentRaw.eulerAngles; }
		}
		public Vector3 position
		{
			get { return parentRaw == null ? localPosition : parentRaw.TransformPoint (localPosition); }
			set { localPosition = parentRaw == null ? value : parentRaw.InverseTransformPoint (value); }
		}

		Vector3 TransformPoint (Vector3 p)
		{
			Vector3 s = Vector3.Scale (lossyScale, p);
			float a = eulerAngles.z * Mathf.Deg2Rad;
			return position + new Vector3 (s.x * Mathf.Cos (a) - s.y * Mathf.Sin (a), s.x * Mathf.Sin (a) + s.y * Mathf.Cos (a), s.z);
		}
		Vector3 InverseTransformPoint (Vector3 w)
		{
			Vector3 d = w - position, s = lossyScale;
			float a = -eulerAngles.z * Mathf.Deg2Rad;
			Vector3 r = new Vector3 (d.x * Mathf.Cos (a) - d.y * Mathf.Sin (a), d.x * Mathf.Sin (a) + d.y * Mathf.Cos (a), d.z);
			return new Vector3 (r.x / s.x, r.y / s.y, r.z / s.z);
		}

		public void Rotate (Vector3 axis, float angle) { localEulerAngles += axis * angle; }
		public void Rotate (Vector3 eulers) { localEulerAngles += eulers; }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2 (100, 30);
	}
}
