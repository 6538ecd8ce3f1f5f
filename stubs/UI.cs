// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): Image,
// Text, Slider and Button, and ExecuteEvents, which calls every active component of the target
// object that implements the interface.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		private Sprite shown;
		public float fillAmount = 1;

		public Sprite sprite
		{
			get { return shown; }
			set {
				if (shown != value && !PlayerLoop.Building) {
					PlayerLoop.Print("sprite " + gameObject.name + ": " + (value == null ? "none" : value.name));
				}
				shown = value;
			}
		}
	}

	public class Text : Graphic
	{
		private string shown;

		public string text
		{
			get { return shown; }
			set {
				if (shown != value && !PlayerLoop.Building) {
					PlayerLoop.Print("text " + gameObject.name + ": " + value);
				}
				shown = value;
			}
		}
	}

	public class Slider : Behaviour
	{
		/// <summary>
		/// This is a plain field, not clamped to a range as Unity's slider value is.
		/// </summary>
		public float value;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent
		{
			private readonly List<Action> listeners = new List<Action>();

			public void AddListener(Action call)
			{
				listeners.Add(call);
			}

			public void Invoke()
			{
				listeners.ToList().ForEach(call => PlayerLoop.Safe(call));
			}
		}

		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

		/// <summary>
		/// This gives the Image on the button's own object, where Unity gives its target graphic as
		/// an Image.
		/// </summary>
		public Image image { get { return GetComponent<Image>(); } }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public class BaseEventData
	{
	}

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T>(T handler, BaseEventData eventData);

		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			if (target == null) {
				return false;
			}
			List<T> handlers = target.components.Where(c => !(c is Behaviour) || ((Behaviour)c).isActiveAndEnabled).OfType<T>().ToList();
			handlers.ForEach(handler => PlayerLoop.Safe(() => functor(handler, eventData)));
			return handlers.Count > 0;
		}
	}
}
