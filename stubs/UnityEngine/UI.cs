// Stand-in for Unity's UI (UnityEngine.UI), its events (UnityEngine.Events) and the EventSystems namespace: state only, nothing drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 arg0);

	[Serializable]
	public class UnityEvent {
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener (UnityAction call) { calls.Add(call); }
		public void Invoke () { foreach (UnityAction call in calls.ToArray()) call(); }
	}

	[Serializable]
	public class UnityEvent<T0> {
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener (UnityAction<T0> call) { calls.Add(call); }
		public void Invoke (T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Slider : MonoBehaviour {
		float current;
		public Slider.SliderEvent onValueChanged = new Slider.SliderEvent();
		/// <summary>
		/// Nothing is clamped here; Unity's Slider clamps the value to its min and max (0 to 1 by
		/// default) before storing it and invoking onValueChanged.
		/// </summary>
		public float value {
			get { return current; }
			set { if (current == value) return; current = value; onValueChanged.Invoke(value); }
		}
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }
	}

	public class Button : MonoBehaviour {
		public bool interactable = true;
		public Button.ButtonClickedEvent onClick = new Button.ButtonClickedEvent();
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }
	}

	[Serializable]
	public class RectOffset {
		public int left, right, top, bottom;
	}

	public class GridLayoutGroup : MonoBehaviour {
		public Vector2 cellSize = new Vector2(100, 100);
		public Vector2 spacing;
		public RectOffset padding = new RectOffset();
	}

	public class ScrollRect : MonoBehaviour {
		public Vector2 normalizedPosition;
	}

	public class ContentSizeFitter : MonoBehaviour { }
}
