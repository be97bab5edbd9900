/*
 * Stand-in for Unity's UI (UnityEngine.UI) and its events: texts, buttons, an input field and images
 * as plain components; the host clicks a button by invoking its onClick.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		List<Action> calls = new List<Action> ();

		public void AddListener (Action call)
		{
			calls.Add (call);
		}

		public void Invoke ()
		{
			foreach (Action call in calls.ToArray ()) {
				call ();
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent ();
		public bool interactable = true;
	}

	public class InputField : Behaviour
	{
		public string text = string.Empty;
		public UnityEvent onEndEdit = new UnityEvent ();
	}

	public class Image : Behaviour
	{
		public Color color = new Color (1, 1, 1, 1);
	}
}
