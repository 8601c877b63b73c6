// Stand-in for Unity's UI (UnityEngine.UI): images, texts, buttons and a scroll view. Nothing is drawn;
// the example's `show` prints what they hold.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	// Clicks are the example's `send` commands (a button's OnClick).
	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	// Dragging the pointer over the view scrolls its content, which is held inside the view as Unity's
	// elastic scroll view brings it back.
	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;

		internal static ScrollRect At(Vector3 point)
		{
			foreach (ScrollRect s in Object.FindObjectsOfType<ScrollRect>())
				if (s.enabled && ((RectTransform)s.transform).Contains(point))
					return s;
			return null;
		}

		internal void Drag(float dy)
		{
			content.position = content.position + new Vector3(0, dy, 0);
			Clamp();
		}

		void LateUpdate() { Clamp(); }

		void Clamp()
		{
			float view = ((RectTransform)transform).sizeDelta.y;
			float top = view / 2 - content.sizeDelta.y / 2;
			float bottom = Mathf.Max(top, content.sizeDelta.y / 2 - view / 2);
			content.localPosition = new Vector3(content.localPosition.x, Mathf.Clamp(content.localPosition.y, top, bottom), content.localPosition.z);
		}
	}
}
