// Stand-in for the Unity engine: UI components and the events they fire.
using System;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 theArg);

	public class UnityEvent {
		UnityAction itsCalls = () => { };

		public void AddListener(UnityAction theCall) {
			itsCalls += theCall;
		}

		public void Invoke() {
			itsCalls();
		}
	}

	public class UnityEvent<T0> {
		UnityAction<T0> itsCalls = theArg => { };

		public void AddListener(UnityAction<T0> theCall) {
			itsCalls += theCall;
		}

		public void Invoke(T0 theArg) {
			itsCalls(theArg);
		}
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Graphic : Behaviour {
		public Color color = new Color(1f, 1f, 1f);
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Text : Graphic {
		public string text = "";
	}

	public struct SpriteState {
		public Sprite highlightedSprite;
		public Sprite pressedSprite;
		public Sprite disabledSprite;
	}

	public class Selectable : Behaviour {
		public bool interactable = true;
		public Graphic targetGraphic;
		public SpriteState spriteState;
	}

	public class Button : Selectable {
		public readonly UnityEvent onClick = new UnityEvent();
	}

	public class Toggle : Selectable {
		public Graphic graphic;
	}

	/// <summary>
	/// Unlike Unity's Slider, changing minValue or maxValue here does not re-clamp the current
	/// value, and there is no wholeNumbers rounding.
	/// </summary>
	public class Slider : Selectable {
		public float minValue = 0f;
		public float maxValue = 1f;
		public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();
		float itsValue;

		// Setting the value clamps it and fires onValueChanged when it changes.
		public float value {
			get { return itsValue; }
			set {
				float theOld = itsValue;
				SetValueWithoutNotify(value);
				if (itsValue != theOld) {
					onValueChanged.Invoke(itsValue);
				}
			}
		}

		public void SetValueWithoutNotify(float theValue) {
			itsValue = Math.Max(minValue, Math.Min(maxValue, theValue));
		}
	}
}
