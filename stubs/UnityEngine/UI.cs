// Stand-in for Unity's UI components (UnityEngine.UI): they hold their values, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class RawImage : Graphic { }

	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor, disabledColor;
	}

	public class UnityEvent
	{
		List<Action> m_Calls = new List<Action>();
		public void AddListener(Action a) { m_Calls.Add(a); }
		public void RemoveAllListeners() { m_Calls.Clear(); }
		public void Invoke() { foreach (Action a in m_Calls.ToArray()) a(); }
	}

	public class UnityEvent<T>
	{
		List<Action<T>> m_Calls = new List<Action<T>>();
		public void AddListener(Action<T> a) { m_Calls.Add(a); }
		public void RemoveAllListeners() { m_Calls.Clear(); }
		public void Invoke(T v) { foreach (Action<T> a in m_Calls.ToArray()) a(v); }
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.gray, disabledColor = Color.gray };
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class Toggle : Selectable
	{
		bool m_IsOn;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		public bool isOn { get { return m_IsOn; } set { if (m_IsOn != value) { m_IsOn = value; onValueChanged.Invoke(value); } } }
	}

	public class Slider : Selectable
	{
		float m_Value;
		public float minValue = 0f, maxValue = 1f;
		public bool wholeNumbers;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();
		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (wholeNumbers) v = Mathf.RoundToInt(v);
				if (m_Value != v) { m_Value = v; onValueChanged.Invoke(v); }
			}
		}
	}

	public class Scrollbar : Selectable
	{
		public float value, size = 1f;
		public int numberOfSteps;
	}

	public class InputField : Selectable
	{
		public string text = "";
		public int characterLimit;
	}

	public class Canvas : Behaviour { }
}
