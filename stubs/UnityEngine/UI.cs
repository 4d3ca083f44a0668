// Stand-in for Unity's UI components (UnityEngine.UI): they hold their values, nothing is drawn.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public struct ColorBlock
	{
		public Color normalColor, highlightedColor;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white };
	}

	public class Button : Selectable { }

	public class Toggle : Selectable
	{
		public bool isOn;
	}

	public class Slider : Selectable
	{
		float m_Value;
		public float minValue = 0f, maxValue = 1f;
		public bool wholeNumbers;
		public float value
		{
			get { return m_Value; }
			// Clamps and rounds as Unity does, but no onValueChanged listener runs here, unlike
			// Unity.
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (wholeNumbers) v = Mathf.RoundToInt(v);
				m_Value = v;
			}
		}
	}

	public class Scrollbar : Selectable
	{
		public float value, size = 1f;
	}

	public class InputField : Selectable
	{
		public string text = "";
	}
}
