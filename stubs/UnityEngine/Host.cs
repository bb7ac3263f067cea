/*
 * Stand-in for the Unity engine: the host's side. It keeps the scene (its root objects), runs one
 * frame at a time and takes the player's taps. A frame gives each active component Start once
 * before its first Update, then Update; destroyed objects leave the scene after the updates and
 * again at the end of the frame; between the two, sphere contacts call OnCollisionEnter on both
 * objects, then OnDrawGizmos. An exception in a script is reported once on standard error and
 * the frame goes on, as in the engine's console.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();
		static Vector3? pendingTap;
		static readonly HashSet<string> reported = new HashSet<string>();

		/// <summary>The button selected last.</summary>
		public static Button selected { get; internal set; }

		/// <summary>What the gizmos drew in the last frame, one line of text each.</summary>
		public static IReadOnlyList<string> drawn => Gizmos.drawn;

		/// <summary>Every object in the scene, each root followed by its children depth first.</summary>
		public static IEnumerable<GameObject> Scene() =>
			roots.ToList().SelectMany(r => r.transform.Hierarchy()).Select(t => t.gameObject);

		internal static List<SphereCollider> Colliders() =>
			Scene().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<SphereCollider>()).ToList();

		/// <summary>Takes the object out of the scene, to serve as a prefab for Instantiate.</summary>
		public static GameObject Prefab(GameObject obj)
		{
			roots.Remove(obj);
			return obj;
		}

		/// <summary>A touch at a screen point, read by the next frame.</summary>
		public static void Tap(float x, float y)
		{
			pendingTap = new Vector3(x, y, 0);
		}

		/// <summary>Empties the scene, for a new one.</summary>
		public static void Reset()
		{
			roots.Clear();
			destroyed.Clear();
			touching.Clear();
			pendingTap = null;
			selected = null;
		}

		public static void Frame()
		{
			Input.tapped = pendingTap.HasValue;
			Input.mousePosition = pendingTap ?? Input.mousePosition;
			pendingTap = null;
			List<GameObject> scene = Scene().ToList();
			foreach (GameObject obj in scene)
			{
				foreach (MonoBehaviour script in obj.components.OfType<MonoBehaviour>().ToList())
				{
					if (!obj.activeInHierarchy)
						break;
					if (!script.started)
					{
						script.started = true;
						Call(script, "Start");
					}
					Call(script, "Update");
				}
			}
			Input.tapped = false;
			Sweep();

			var now = new HashSet<(SphereCollider, SphereCollider)>();
			List<SphereCollider> colliders = Colliders();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					var pair = (colliders[i], colliders[j]);
					if (!Physics.Overlap(pair.Item1, pair.Item2))
						continue;
					now.Add(pair);
					if (touching.Contains(pair))
						continue;
					Send(pair.Item1.gameObject, "OnCollisionEnter", new Collision(pair.Item2.gameObject));
					Send(pair.Item2.gameObject, "OnCollisionEnter", new Collision(pair.Item1.gameObject));
				}
			}
			touching = now;

			Gizmos.drawn.Clear();
			foreach (GameObject obj in Scene().Where(o => o.activeInHierarchy).ToList())
				Send(obj, "OnDrawGizmos");

			Sweep();
		}

		static void Sweep()
		{
			foreach (GameObject obj in destroyed)
			{
				if (obj.transform.parent != null)
					obj.transform.parent.children.Remove(obj.transform);
				roots.Remove(obj);
			}
			destroyed.Clear();
		}

		static void Send(GameObject obj, string method, params object[] args)
		{
			foreach (MonoBehaviour script in obj.components.OfType<MonoBehaviour>().ToList())
				Call(script, method, args);
		}

		static void Call(MonoBehaviour script, string method, params object[] args)
		{
			MethodInfo found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				found?.Invoke(script, args);
			}
			catch (TargetInvocationException e)
			{
				string report = $"{script.GetType().Name}.{method}: {e.InnerException.GetType().Name}: {e.InnerException.Message}";
				if (reported.Add(report))
					Console.Error.WriteLine(report);
			}
		}
	}
}
