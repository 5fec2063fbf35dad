// Stand-in for the Unity engine, which can't be had here and is not rebuilt: renderers, an
// orthographic camera and box colliders, enough for the game's scripts to draw and pick.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public Material material;
	}

	public class LineRenderer : Renderer
	{
		/// <summary>
		/// When false the points are in the object's own space, as the board's lines are.
		/// </summary>
		public bool useWorldSpace = true;

		private Vector3[] mPositions = new Vector3[0];

		public int positionCount
		{
			get { return mPositions.Length; }
		}

		public void SetVertexCount(int count)
		{
			Array.Resize(ref mPositions, count);
		}

		public void SetPosition(int index, Vector3 position)
		{
			mPositions[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			return mPositions[index];
		}

		internal override Component CloneFor(GameObject o)
		{
			LineRenderer line = (LineRenderer)base.CloneFor(o);
			line.mPositions = (Vector3[])mPositions.Clone();
			return line;
		}
	}

	public class ParticleSystem : Component
	{
		public Color startColor;
		public float startSize;
	}

	/// <summary>
	/// A hit box centred on its object's world position and sized by its world scale.
	/// </summary>
	public class Collider : Component
	{
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>
		/// Finds the active collider under a ray cast along z, nearest the ray's origin.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject o in Engine.SceneObjects)
			{
				Collider c = o.GetComponent<Collider>();
				if (c == null || !o.activeInHierarchy)
				{
					continue;
				}
				Vector3 centre = o.transform.TransformPoint(Vector3.zero);
				Vector3 size = o.transform.lossyScale;
				float distance = centre.z - Math.Abs(size.z) / 2 - ray.origin.z;
				if (Math.Abs(ray.origin.x - centre.x) <= Math.Abs(size.x) / 2 && Math.Abs(ray.origin.y - centre.y) <= Math.Abs(size.y) / 2
					&& centre.z >= ray.origin.z && distance < nearest)
				{
					nearest = distance;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }
	}

	/// <summary>
	/// An orthographic camera: the screen's centre is at the camera, and the screen's height spans
	/// twice orthographicSize.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (GameObject o in Engine.SceneObjects)
				{
					Camera c = o.GetComponent<Camera>();
					if (c != null && o.tag == "MainCamera" && o.activeInHierarchy)
					{
						return c;
					}
				}
				return null;
			}
		}

		private float UnitsPerPixel
		{
			get { return orthographicSize * 2 / Screen.height; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 camera = transform.TransformPoint(Vector3.zero);
			return new Vector3(camera.x + (position.x - Screen.width / 2f) * UnitsPerPixel,
				camera.y + (position.y - Screen.height / 2f) * UnitsPerPixel, camera.z + position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 camera = transform.TransformPoint(Vector3.zero);
			return new Vector3((position.x - camera.x) / UnitsPerPixel + Screen.width / 2f,
				(position.y - camera.y) / UnitsPerPixel + Screen.height / 2f, position.z - camera.z);
		}
	}
}
