// Stand-in for Unity's UI components (Text, Image, RawImage, Slider, ScrollRect) and the event
// system's drag interfaces and pointer data: they hold state; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}
	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
		/** Sizes the object's rectangle to the sprite's pixel size. */
		public void SetNativeSize()
		{
			// Unlike Unity, this leaves the anchors alone and applies no pixels-per-unit scaling.
			if (sprite != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
	}

	public class Slider : MonoBehaviour
	{
		float current;
		public float minValue { get; set; } = 0f;
		public float maxValue { get; set; } = 1f;
		/// <summary>
		/// Changing minValue or maxValue here leaves value as it was, whereas Unity's Slider clamps
		/// it again.
		/// </summary>
		public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
	}

	public class ScrollRect : MonoBehaviour
	{
		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

	public class BaseEventData { }
	public class PointerEventData : BaseEventData
	{
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
	}
}
