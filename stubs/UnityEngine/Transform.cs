// Stand-in for UnityEngine.Transform, RectTransform and Space (engine not available here).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 lp;
		internal Quaternion lr = Quaternion.identity;
		internal Vector3 ls = Vector3.one;

		internal Transform()
		{
		}

		internal virtual void CopyLocal(Transform from)
		{
			lp = from.lp;
			lr = from.lr;
			ls = from.ls;
		}

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value, true); }
		}

		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; (object)t != null; t = t.parentT)
				if (ReferenceEquals(t, p))
					return true;
			return false;
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == parentT)
				return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			Engine.RemoveRef(Siblings(), this);
			parentT = p;
			if ((object)p != null)
				p.children.Add(this);
			else if (gameObject.inScene)
				Engine.roots.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = (object)p != null ? p.lossyScale : Vector3.one;
				ls = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (gameObject.inScene)
				Engine.RefreshTree(gameObject);
		}

		static float Div(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		public Vector3 lossyScale
		{
			get { return (object)parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); }
		}

		List<Transform> Siblings()
		{
			return (object)parentT != null ? parentT.children : Engine.roots;
		}

		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < children.Count; i++)
				yield return children[i];
		}

		public Vector3 localPosition
		{
			get { return lp; }
			set { lp = value; }
		}

		public Quaternion localRotation
		{
			get { return lr; }
			set { lr = value; }
		}

		public Vector3 localScale
		{
			get { return ls; }
			set { ls = value; }
		}

		public Vector3 position
		{
			get { return (object)parentT == null ? lp : parentT.TransformPoint(lp); }
			set { lp = (object)parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)parentT == null ? lr : parentT.rotation * lr; }
			set { lr = (object)parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return lr.eulerAngles; }
			set { lr = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Vector3 o = TransformPoint(Vector3.zero);
				Vector3 x = TransformPoint(Vector3.right) - o, y = TransformPoint(Vector3.up) - o, z = TransformPoint(Vector3.forward) - o;
				Matrix4x4 m = new Matrix4x4();
				m.m00 = x.x; m.m01 = y.x; m.m02 = z.x; m.m03 = o.x;
				m.m10 = x.y; m.m11 = y.y; m.m12 = z.y; m.m13 = o.y;
				m.m20 = x.z; m.m21 = y.z; m.m22 = z.z; m.m23 = o.z;
				m.m33 = 1f;
				return m;
			}
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = lp + lr * Vector3.Scale(ls, p);
			return (object)parentT == null ? local : parentT.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if ((object)parentT != null)
				p = parentT.InverseTransformPoint(p);
			Vector3 q = Quaternion.Inverse(lr) * (p - lp);
			return new Vector3(Div(q.x, ls.x), Div(q.y, ls.y), Div(q.z, ls.z));
		}

		public Vector3 TransformDirection(Vector3 d)
		{
			return rotation * d;
		}

		public Vector3 TransformDirection(float x, float y, float z)
		{
			return rotation * new Vector3(x, y, z);
		}

		public Vector3 InverseTransformDirection(Vector3 d)
		{
			return Quaternion.Inverse(rotation) * d;
		}

		public void Translate(Vector3 translation)
		{
			Translate(translation.x, translation.y, translation.z, Space.Self);
		}

		public void Translate(float x, float y, float z)
		{
			Translate(x, y, z, Space.Self);
		}

		public void Translate(float x, float y, float z, Space relativeTo)
		{
			Vector3 v = new Vector3(x, y, z);
			position += relativeTo == Space.Self ? TransformDirection(v) : v;
		}

		public void Rotate(Vector3 eulers)
		{
			lr = lr * Quaternion.Euler(eulers);
		}

		public void Rotate(float x, float y, float z)
		{
			Rotate(new Vector3(x, y, z));
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0f)
				rotation = Quaternion.LookRotation(d);
		}

		public int GetSiblingIndex()
		{
			return Engine.IndexOf(Siblings(), this);
		}

		public void SetSiblingIndex(int index)
		{
			List<Transform> s = Siblings();
			int at = Engine.IndexOf(s, this);
			if (at < 0)
				return;
			s.RemoveAt(at);
			s.Insert(System.Math.Max(0, System.Math.Min(index, s.Count)), this);
		}

		public void SetAsFirstSibling()
		{
			SetSiblingIndex(0);
		}

		public void SetAsLastSibling()
		{
			SetSiblingIndex(int.MaxValue);
		}
	}

	public sealed class RectTransform : Transform
	{
		Vector2 size = new Vector2(100f, 100f);

		internal RectTransform()
		{
		}

		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		/// <summary>
		/// Stored on its own: setting it does not move the transform's local position, as it does
		/// in Unity.
		/// </summary>
		public Vector2 anchoredPosition { get; set; }

		internal override void CopyLocal(Transform from)
		{
			base.CopyLocal(from);
			RectTransform r = from as RectTransform;
			if ((object)r == null)
				return;
			size = r.size;
			anchorMin = r.anchorMin;
			anchorMax = r.anchorMax;
			pivot = r.pivot;
			anchoredPosition = r.anchoredPosition;
		}

		public Vector2 sizeDelta
		{
			get { return size; }
			set { size = value; }
		}

		public Rect rect
		{
			// Takes sizeDelta as the full size and ignores the anchors, unlike Unity, where
			// stretched anchors add part of the parent's size.
			get { return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y); }
		}

		public Vector2 offsetMin
		{
			// Unlike Unity, the anchors are left out, so this equals Unity's value only when
			// anchorMin and anchorMax coincide.
			get { return new Vector2(anchoredPosition.x - size.x * pivot.x, anchoredPosition.y - size.y * pivot.y); }
			set
			{
				Vector2 d = value - offsetMin;
				size = new Vector2(size.x - d.x, size.y - d.y);
				anchoredPosition = new Vector2(anchoredPosition.x + d.x * (1f - pivot.x), anchoredPosition.y + d.y * (1f - pivot.y));
			}
		}

		public Vector2 offsetMax
		{
			get { return new Vector2(anchoredPosition.x + size.x * (1f - pivot.x), anchoredPosition.y + size.y * (1f - pivot.y)); }
			set
			{
				Vector2 d = value - offsetMax;
				size = new Vector2(size.x + d.x, size.y + d.y);
				anchoredPosition = new Vector2(anchoredPosition.x + d.x * pivot.x, anchoredPosition.y + d.y * pivot.y);
			}
		}

		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			Rect r = rect;
			fourCornersArray[0] = TransformPoint(new Vector3(r.x, r.y, 0f));
			fourCornersArray[1] = TransformPoint(new Vector3(r.x, r.y + r.height, 0f));
			fourCornersArray[2] = TransformPoint(new Vector3(r.x + r.width, r.y + r.height, 0f));
			fourCornersArray[3] = TransformPoint(new Vector3(r.x + r.width, r.y, 0f));
		}
	}
}
