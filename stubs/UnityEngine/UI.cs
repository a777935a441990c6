// Stand-in for Unity's UnityEvents, event system and UI components: they hold what they show,
// and a click reaches a Button as an IPointerClickHandler.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal UnityEventBase Copy()
		{
			UnityEventBase copy = (UnityEventBase)MemberwiseClone();
			copy.CopyListeners();
			return copy;
		}

		protected abstract void CopyListeners();
	}

	public class UnityEvent : UnityEventBase
	{
		private List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray()) call();
		}

		protected override void CopyListeners() => listeners = new List<UnityAction>(listeners);
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		private List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => listeners.Add(call);

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
		}

		protected override void CopyListeners() => listeners = new List<UnityAction<T0>>(listeners);
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
	}

	public class Text : Component { public string text; }

	public class Slider : Component { public float value; }

	public class InputField : Component { public string text = ""; }

	public class Button : Component, IPointerClickHandler
	{
		public UnityEvent onClick = new UnityEvent();
		public bool interactable = true;

		/// <summary>
		/// Only interactable is checked here; Unity's Button also ignores clicks while inactive.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			if (interactable) onClick.Invoke();
		}
	}
}
