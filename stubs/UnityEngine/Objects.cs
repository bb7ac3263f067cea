/*
 * Stand-in for the Unity engine: game objects, components, transforms and the attributes the
 * scripts carry. A GameObject made with new joins the scene; Instantiate copies a whole hierarchy
 * with its components; Destroy takes effect at the end of the frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public static GameObject Instantiate(GameObject original) =>
			Instantiate(original, original.transform.position, original.transform.rotation);

		/// <summary>
		/// Copies the object, its children and their components. Field values are copied, lists as
		/// new lists, and references into the copied hierarchy point at the copies.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<object, object>();
			GameObject copy = Clone(original, null, copies);
			copy.name = original.name + "(Clone)";
			foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
			{
				for (Type type = pair.Key.GetType(); type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), copies));
				}
			}
			copy.transform.rotation = rotation;
			copy.transform.position = position;
			return copy;
		}

		static GameObject Clone(GameObject original, Transform parent, Dictionary<object, object> copies)
		{
			var copy = new GameObject(original.name) { activeSelf = original.activeSelf };
			copy.transform.SetParent(parent);
			copy.transform.Place(original.transform.position, original.transform.rotation);
			copy.transform.localScale = original.transform.localScale;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach (Component component in original.components.Where(c => !(c is Transform)))
			{
				var added = (Component)Activator.CreateInstance(component.GetType());
				added.gameObject = copy;
				copy.components.Add(added);
				copies[component] = added;
			}
			foreach (Transform child in original.transform.children)
				Clone(child.gameObject, copy.transform, copies);
			return copy;
		}

		static object Remap(object value, Dictionary<object, object> copies)
		{
			if (value is Object && copies.TryGetValue(value, out object copy))
				return copy;
			if (value is IList list && value.GetType().IsGenericType)
			{
				var fresh = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					fresh.Add(Remap(item, copies));
				return fresh;
			}
			return value;
		}

		/// <summary>Removes the object and its children from the scene at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Host.destroyed.Add((GameObject)obj);
		}
	}

	public sealed class GameObject : Object
	{
		public string name;
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.roots.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>Null list fields get a new empty list, as the engine's serializer gives them.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>) && field.GetValue(component) == null)
					field.SetValue(component, Activator.CreateInstance(field.FieldType));
			}
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>An active object in the scene with that name, or null.</summary>
		public static GameObject Find(string name) => Host.Scene().FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		/// <summary>This object's components first, then its children's, depth first.</summary>
		public T[] GetComponentsInChildren<T>() =>
			transform.Hierarchy().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	/// <summary>
	/// World position and rotation are kept on each transform; moving or turning a parent carries
	/// its children along.
	/// </summary>
	public class Transform : Component
	{
		Vector3 worldPosition;
		Quaternion worldRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		public Transform parent { get; private set; }
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get => worldPosition;
			set
			{
				Vector3 shift = value - worldPosition;
				foreach (Transform t in Hierarchy())
					t.worldPosition += shift;
			}
		}

		public Quaternion rotation
		{
			get => worldRotation;
			set => Turn(value * Quaternion.Inverse(worldRotation));
		}

		/// <summary>Turns by angle degrees about axis, taken in this transform's own frame.</summary>
		public void Rotate(Vector3 axis, float angle)
		{
			Turn(worldRotation * Quaternion.AngleAxis(angle, axis) * Quaternion.Inverse(worldRotation));
		}

		void Turn(Quaternion turn)
		{
			turn = Quaternion.Normalize(turn);
			Vector3 pivot = worldPosition;
			foreach (Transform t in Hierarchy())
			{
				t.worldPosition = pivot + turn * (t.worldPosition - pivot);
				t.worldRotation = turn * t.worldRotation;
			}
		}

		internal void Place(Vector3 position, Quaternion rotation)
		{
			worldPosition = position;
			worldRotation = rotation;
		}

		/// <summary>Keeps the world position; a child leaves the list of scene roots.</summary>
		public void SetParent(Transform newParent)
		{
			if (parent != null)
				parent.children.Remove(this);
			else
				Host.roots.Remove(gameObject);
			parent = newParent;
			if (parent != null)
				parent.children.Add(this);
			else
				Host.roots.Add(gameObject);
		}

		internal float lossyScale => localScale.x * (parent == null ? 1 : parent.lossyScale);

		/// <summary>This transform, then its children depth first.</summary>
		internal List<Transform> Hierarchy()
		{
			var all = new List<Transform> { this };
			for (int i = 0; i < all.Count; i++)
				all.InsertRange(i + 1, all[i].children);
			return all;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspectorAttribute : Attribute
	{
	}
}
