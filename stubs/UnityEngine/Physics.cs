/*
 * Stand-in for the Unity engine: sphere colliders and their contacts, the camera's orthographic
 * ray, raycasts, taps read as mouse input, and gizmos recorded as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		internal Vector3 center => transform.position;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal float worldRadius => radius * transform.lossyScale;
	}

	/// <summary>What a script's OnCollisionEnter gets: the other object.</summary>
	public class Collision
	{
		public GameObject gameObject { get; }
		public Transform transform => gameObject.transform;

		internal Collision(GameObject other) { gameObject = other; }
	}

	public static class Physics
	{
		/// <summary>The nearest active sphere collider that the ray meets.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (SphereCollider sphere in Host.Colliders())
			{
				Vector3 toCenter = sphere.center - ray.origin;
				float along = Vector3.Dot(toCenter, ray.direction);
				float apart = Vector3.Dot(toCenter, toCenter) - along * along;
				float r = sphere.worldRadius;
				if (apart > r * r)
					continue;
				float enter = along - MathF.Sqrt(r * r - apart);
				if (enter < 0)
					enter = along + MathF.Sqrt(r * r - apart);
				if (enter >= 0 && enter < nearest)
				{
					nearest = enter;
					hitInfo.point = ray.origin + ray.direction * enter;
					hitInfo.collider = sphere;
				}
			}
			return hitInfo.collider != null;
		}

		internal static bool Overlap(SphereCollider a, SphereCollider b)
		{
			float reach = a.worldRadius + b.worldRadius;
			Vector3 gap = a.center - b.center;
			return Vector3.Dot(gap, gap) < reach * reach;
		}
	}

	public class Camera : Component
	{
		public static Camera main => Host.Scene().Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		/// <summary>Orthographic: one screen unit is one world unit, the ray runs along +z from z = -100.</summary>
		public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, -100), Vector3.forward);
	}

	public static class Input
	{
		internal static bool tapped;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button) => button == 0 && tapped;
	}

	public static class Gizmos
	{
		public static Color color;
		internal static readonly List<string> drawn = new List<string>();

		public static void DrawLine(Vector3 from, Vector3 to)
		{
			drawn.Add($"line {from} {to} {color}");
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
			drawn.Add($"sphere {center} {radius:F2} {color}");
		}
	}
}
