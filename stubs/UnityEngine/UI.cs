// Stand-in for the Unity engine: UnityEngine.UI, the UI components (text, images, buttons, scroll views).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		Color m_Color = Color.white;

		public Color color { get { return m_Color; } set { m_Color = value; } }
	}

	public class Text : Graphic
	{
		string m_Text = "";

		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}

	public class Image : Graphic
	{
		public enum Type
		{
			Simple,
			Sliced,
			Tiled,
			Filled
		}

		public enum FillMethod
		{
			Horizontal,
			Vertical,
			Radial90,
			Radial180,
			Radial360
		}

		public enum Origin360
		{
			Bottom,
			Right,
			Top,
			Left
		}

		Sprite m_Sprite;
		Type m_Type;
		FillMethod m_FillMethod = FillMethod.Radial360;
		float m_FillAmount = 1f;
		int m_FillOrigin;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Type type { get { return m_Type; } set { m_Type = value; } }
		public FillMethod fillMethod { get { return m_FillMethod; } set { m_FillMethod = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
		public int fillOrigin { get { return m_FillOrigin; } set { m_FillOrigin = value; } }

		// Sizes the image to its sprite's pixels; the blank placeholder sprites carry no pixel size, so the size stays.
		public void SetNativeSize()
		{
		}
	}

	public class Selectable : UIBehaviour
	{
		bool m_Interactable = true;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
	}

	// The Player's click calls onClick.Invoke().
	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } }
	}

	public class ScrollRect : UIBehaviour
	{
		public class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
		Vector2 m_NormalizedPosition;

		public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } }

		// Moving the view tells the onValueChanged listeners.
		public Vector2 normalizedPosition
		{
			get { return m_NormalizedPosition; }
			set
			{
				if (m_NormalizedPosition.x == value.x && m_NormalizedPosition.y == value.y)
					return;
				m_NormalizedPosition = value;
				m_OnValueChanged.Invoke(value);
			}
		}
	}

	public class Scrollbar : Selectable
	{
		float m_Value;
		float m_Size = 0.2f;
		int m_NumberOfSteps;

		/// <summary>
		/// The value is only clamped to 0..1 and never snapped to numberOfSteps, unlike Unity,
		/// where a step count above one rounds it to the nearest step.
		/// </summary>
		public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
		public float size { get { return m_Size; } set { m_Size = Mathf.Clamp01(value); } }
		public int numberOfSteps { get { return m_NumberOfSteps; } set { m_NumberOfSteps = value; } }
	}
}
