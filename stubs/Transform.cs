// Stand-in for Unity 4's Transform: position, rotation and scale relative to a parent, so that
// children follow their parent; Translate along the object's own axes, Rotate by angles.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Holds local position, rotation and scale and derives world values from them; unlike Unity,
	/// which applies each ancestor's scale and rotation in turn, world points here use the world
	/// rotation with the product of all scales, so results differ for rotated children of
	/// non-uniformly scaled parents.
	/// </summary>
	public sealed class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform p;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return p; }
			set
			{
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				bool was = gameObject.activeInHierarchy;
				SetParentRaw(value);
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
				if (value != null && value.gameObject.prefab) Host.MarkPrefab(gameObject);
				foreach (GameObject g in Host.Hierarchy(gameObject))
				{
					if (!was && g.activeInHierarchy) Host.Activated(g);
					if (was && !g.activeInHierarchy) Host.Deactivated(g);
				}
			}
		}
		internal void SetParentRaw(Transform value)
		{
			if (p != null) p.children.Remove(this);
			p = value;
			if (p != null) p.children.Add(this);
		}
		public Transform root { get { return p == null ? this : p.root; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 lossyScale { get { return p == null ? localScale : Vector3.Scale(p.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return p == null ? localPosition : p.TransformPoint(localPosition); }
			set { localPosition = p == null ? value : p.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return p == null ? localRotation : p.rotation * localRotation; }
			set { localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }
		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (point - position), s = lossyScale;
			return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
		}
		/// <summary>Along the object's own axes.</summary>
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
	}
}
