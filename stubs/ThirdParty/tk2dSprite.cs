// Stands in for 2D Toolkit's sprite and text components (tk2dBaseSprite, tk2dSprite,
// tk2dTextMesh), its UI items (tk2dUIItem, tk2dUIDragItem), tk2dCamera and tk2dSystem.
// Nothing is drawn: a sprite keeps its collection, sprite id, colour, scale and sorting order,
// and its bounds come from the sprite's size in its collection (pixels / pixels per meter) and
// the transform's world position and scale.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData collection;
	public int spriteId;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public int SortingOrder;

	void Awake()
	{
		// The sprite's renderer, which Unity adds with the sprite.
		if (GetComponent<MeshRenderer>() == null)
			gameObject.AddComponent<MeshRenderer>();
	}

	public tk2dSpriteDefinition GetCurrentSpriteDef()
	{
		if (collection == null || spriteId < 0 || spriteId >= collection.spriteDefinitions.Length)
			return null;
		return collection.spriteDefinitions[spriteId];
	}

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}

	public bool SetSprite(string spriteName)
	{
		return SetSprite(collection, spriteName);
	}

	public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		int id = newCollection == null ? -1 : newCollection.GetSpriteIdByName(spriteName);
		if (id < 0) {
			Debug.Log("tk2dSprite " + name + ": no sprite \"" + spriteName + "\" in the collection");
			return false;
		}
		collection = newCollection;
		spriteId = id;
		return true;
	}

	/** The sprite's box in the world. */
	public Bounds GetBounds()
	{
		tk2dSpriteDefinition def = GetCurrentSpriteDef();
		Vector3 s = Vector3.Scale(transform.lossyScale, scale);
		s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
		return new Bounds(transform.position, def == null ? Vector3.zero : Vector3.Scale(def.size, s));
	}

	/** The same box: the atlases hold no trimmed sprites. */
	public Bounds GetUntrimmedBounds()
	{
		return GetBounds();
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

/**
 * A pressable item: the pointer (the first touch, else the mouse; the camera maps a screen pixel
 * to a world unit) going down over its collider presses the frontmost item there, which sends its
 * down message, with the item itself, to sendMessageTarget; going up sends the release message.
 * While pressed, the drag items that name it follow the pointer.
 */
public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnDownMethodName = "";
	public string SendMessageOnReleaseMethodName = "";

	bool isPressed;

	void Update()
	{
		Vector3 p = Input.mousePosition;
		bool down = Input.GetMouseButtonDown(0), held = Input.GetMouseButton(0), up = Input.GetMouseButtonUp(0);
		if (Input.touchCount > 0) {
			Touch t = Input.touches[0];
			p = t.position;
			down = t.phase == TouchPhase.Began;
			up = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
			held = !up;
		}
		if (down && Frontmost(p) == this) {
			isPressed = true;
			foreach (tk2dUIDragItem drag in FindObjectsOfType<tk2dUIDragItem>())
				if (drag.uiItem == this && drag.enabled) drag.Press(p);
			Send(SendMessageOnDownMethodName);
		} else if (isPressed && (held || up)) {
			foreach (tk2dUIDragItem drag in FindObjectsOfType<tk2dUIDragItem>())
				if (drag.uiItem == this && drag.enabled) drag.Follow(p);
			if (up) {
				isPressed = false;
				Send(SendMessageOnReleaseMethodName);
			}
		}
	}

	/** The active item whose collider holds the point, nearest the camera (smallest z). */
	static tk2dUIItem Frontmost(Vector3 p)
	{
		tk2dUIItem found = null;
		foreach (tk2dUIItem item in FindObjectsOfType<tk2dUIItem>()) {
			Collider c = item.GetComponent<Collider>();
			if (!item.enabled || c == null || !c.enabled) continue;
			Bounds b = c.bounds;
			if (p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y && (found == null || b.center.z < found.GetComponent<Collider>().bounds.center.z))
				found = item;
		}
		return found;
	}

	void Send(string method)
	{
		if (sendMessageTarget != null && !string.IsNullOrEmpty(method))
			sendMessageTarget.SendMessage(method, this, SendMessageOptions.DontRequireReceiver);
	}
}

/** Moves its object with the pointer while its item is pressed, keeping the offset and the depth. */
public class tk2dUIDragItem : MonoBehaviour
{
	public tk2dUIItem uiItem;

	Vector3 offset;

	internal void Press(Vector3 p) { offset = transform.position - new Vector3(p.x, p.y, transform.position.z); }
	internal void Follow(Vector3 p) { transform.position = new Vector3(p.x + offset.x, p.y + offset.y, transform.position.z); }
}

public class tk2dCamera : MonoBehaviour
{
	static tk2dCamera instance;

	/** The scene's tk2d camera (the first one found while none is known). */
	public static tk2dCamera Instance
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType<tk2dCamera>();
			return instance;
		}
	}

	/** The visible area in world units: the screen, as the camera maps a pixel to a unit. */
	public Rect ScreenExtents { get { return new Rect(0, 0, Screen.width, Screen.height); } }
}

public static class tk2dSystem
{
	/** "2x" picks the @2x atlases (LoadingSceneScript sets it); "1x" until then. */
	public static string CurrentPlatform = "1x";
}
