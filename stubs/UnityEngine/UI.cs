/*
 * Stand-in for the Unity engine's UI: buttons with their click listeners and colour block,
 * images and text labels.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public Color selectedColor;
		public Color disabledColor;
	}

	public class ButtonClickedEvent
	{
		readonly List<Action> listeners = new List<Action>();

		public void AddListener(Action call)
		{
			listeners.Add(call);
		}

		internal void Invoke()
		{
			foreach (Action call in listeners.ToArray())
				call();
		}
	}

	public class Button : Component
	{
		public bool interactable = true;
		public ColorBlock colors;
		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

		/// <summary>Makes this the selected button of the UI.</summary>
		public void Select()
		{
			Host.selected = this;
		}

		/// <summary>A click by the player: nothing happens unless the button is shown and interactable.</summary>
		public void Click()
		{
			if (gameObject.activeInHierarchy && interactable)
				onClick.Invoke();
		}
	}

	public class Image : Component
	{
		public Color color = Color.white;
	}

	public class Text : Component
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>The scripts name this namespace; they load no scene.</summary>
	public static class SceneManager
	{
	}
}
