// Stand-in for 2D Toolkit (tk2d): sprites with a sprite collection (by id or name), clipped, sliced and tiled
// sprites, text meshes, buttons and UI items that send their message on a click, toggles, text input, scrollable
// area, the tk2d camera, and collections built at run time from a texture or an atlas text. No rendering.
// A finger down and up on a button or UI item clicks it (the nearest collider under the finger takes the touch).
// Missing art: a placeholder collection answers every sprite name or id with a blank 100 x 100 sprite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
	public Material material;
	public Rect region;
	public Vector3 size;
	public Bounds GetUntrimmedBounds() => new Bounds(Vector3.zero, size);
}

public class tk2dSpriteCollectionSize
{
	public float pixelsPerMeter = 1;
	public static tk2dSpriteCollectionSize ForTk2dCamera() => new tk2dSpriteCollectionSize();
	public static tk2dSpriteCollectionSize PixelsPerMeter(float ppm) => new tk2dSpriteCollectionSize { pixelsPerMeter = ppm };
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public List<tk2dSpriteDefinition> definitions = new List<tk2dSpriteDefinition>();
	public Material material;
	public Material[] materials = new Material[1];
	public bool premultipliedAlpha;
	public Texture2D texture;
	/// <summary>A placeholder for missing art: any name or id asked of it becomes a blank sprite.</summary>
	public bool placeholder;

	public tk2dSpriteDefinition[] spriteDefinitions => definitions.ToArray();

	static tk2dSpriteCollectionData placeholderCollection;
	/// <summary>The scenes' stand-in for their missing sprite collections.</summary>
	public static tk2dSpriteCollectionData Placeholder
	{
		get
		{
			if (!placeholderCollection)
			{
				var go = new GameObject("PlaceholderCollection");
				UnityEngine.Object.DontDestroyOnLoad(go);
				go.SetActive(false);
				placeholderCollection = go.AddComponent<tk2dSpriteCollectionData>();
				placeholderCollection.placeholder = true;
			}
			return placeholderCollection;
		}
	}

	public int GetSpriteIdByName(string name)
	{
		int id = definitions.FindIndex(d => d.name == name);
		if (id < 0 && placeholder)
		{
			definitions.Add(Blank(name));
			id = definitions.Count - 1;
		}
		return id;
	}

	internal tk2dSpriteDefinition Get(int id)
	{
		while (placeholder && id >= definitions.Count) definitions.Add(Blank(definitions.Count.ToString()));
		return id >= 0 && id < definitions.Count ? definitions[id] : null;
	}

	static tk2dSpriteDefinition Blank(string name) => new tk2dSpriteDefinition { name = name, size = new Vector3(100, 100, 0), region = new Rect(0, 0, 100, 100) };

	internal static tk2dSpriteCollectionData Create(Texture2D texture)
	{
		var data = new GameObject("SpriteCollection").AddComponent<tk2dSpriteCollectionData>();
		data.texture = texture;
		data.material = new Material(null) { mainTexture = texture };
		data.materials[0] = data.material;
		return data;
	}

	/// <summary>A collection over an atlas texture, from a plain atlas text: one sprite a line, "name x y w h".</summary>
	public static tk2dSpriteCollectionData CreateFromTexturePacker(tk2dSpriteCollectionSize size, string text, Texture2D texture)
	{
		tk2dSpriteCollectionData data = Create(texture);
		foreach (string line in text.Split('\n'))
		{
			string[] f = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (f.Length < 5) continue;
			float[] n = f.Skip(f.Length - 4).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
			string name = string.Join(" ", f.Take(f.Length - 4));
			data.definitions.Add(new tk2dSpriteDefinition { name = name, region = new Rect(n[0], n[1], n[2], n[3]), size = new Vector3(n[2], n[3], 0) / size.pixelsPerMeter, material = data.material });
		}
		return data;
	}
}

namespace tk2dRuntime
{
	public static class SpriteCollectionGenerator
	{
		/// <summary>A collection of one sprite: the region of the texture.</summary>
		public static tk2dSpriteCollectionData CreateFromTexture(Texture texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor)
		{
			tk2dSpriteCollectionData data = tk2dSpriteCollectionData.Create(texture as Texture2D);
			data.definitions.Add(new tk2dSpriteDefinition { name = texture.name, region = region, size = new Vector3(region.width, region.height, 0) / size.pixelsPerMeter, material = data.material });
			return data;
		}
	}
}

/// <summary>Holds a reference to a collection, as the editor's collection object does.</summary>
public class tk2dSpriteCollection : MonoBehaviour
{
	public tk2dSpriteCollectionData spriteCollection;
}

public class tk2dBaseSprite : MonoBehaviour, ISizedSprite
{
	public tk2dSpriteCollectionData Collection;
	int id;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public int SortingOrder;

	tk2dSpriteCollectionData Current => Collection ? Collection : (Collection = tk2dSpriteCollectionData.Placeholder);

	public int spriteId
	{
		get => id;
		set => SetSprite(value);
	}
	public tk2dSpriteDefinition CurrentSprite => Current.Get(id);

	public void SetSprite(int newId) => SetSprite(Current, newId);
	public void SetSprite(string name) => SetSprite(Current, name);
	public void SetSprite(tk2dSpriteCollectionData collection, int newId)
	{
		Collection = collection;
		if (Current.Get(newId) == null) Debug.LogError("tk2dSprite: sprite id " + newId + " is not in " + Current.name);
		else id = newId;
	}
	public bool SetSprite(tk2dSpriteCollectionData collection, string name)
	{
		Collection = collection;
		int found = Current.GetSpriteIdByName(name);
		if (found < 0)
		{
			Debug.LogError("tk2dSprite: sprite " + name + " is not in " + Current.name);
			return false;
		}
		id = found;
		return true;
	}
	public int GetSpriteIdByName(string name) => Current.GetSpriteIdByName(name);

	public virtual Vector3 LocalSize => Vector3.Scale(CurrentSprite?.size ?? Vector3.zero, scale);
	public Bounds GetBounds() => new Bounds(Vector3.zero, LocalSize);
	public Bounds GetUntrimmedBounds() => GetBounds();
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite
{
	/// <summary>The visible part, as fractions of the sprite (0..1).</summary>
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(100, 100);
	public override Vector3 LocalSize => Vector3.Scale(dimensions, scale);
}

public class tk2dTiledSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(100, 100);
	public override Vector3 LocalSize => Vector3.Scale(dimensions, scale);
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public TextAnchor anchor = TextAnchor.MiddleCenter;
	public Vector3 scale = Vector3.one;
	public int SortingOrder;
}

/// <summary>The old tk2d button: a click sends messageName to targetObject and raises ButtonPressedEvent.</summary>
public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);
	public event ButtonHandlerDelegate ButtonPressedEvent;
	public GameObject targetObject;
	public string messageName = "";

	void Update() => tk2dTouch.Update();

	public void Click()
	{
		if (!isActiveAndEnabled) return;
		ButtonPressedEvent?.Invoke(this);
		if (targetObject && messageName.Length > 0) targetObject.SendMessage(messageName);
	}
}

/// <summary>A tk2d UI item: a press and release send the configured messages to sendMessageTarget, with the item
/// as argument, and raise the events.</summary>
public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnDownMethodName = "";
	public string SendMessageOnUpMethodName = "";
	public string SendMessageOnClickMethodName = "";
	public string SendMessageOnReleaseMethodName = "";
	public event Action OnDown, OnUp, OnClick, OnRelease;
	public event Action<tk2dUIItem> OnClickUIItem;

	void Update() => tk2dTouch.Update();

	public void Click()
	{
		if (!isActiveAndEnabled) return;
		OnDown?.Invoke();
		Send(SendMessageOnDownMethodName);
		OnUp?.Invoke();
		Send(SendMessageOnUpMethodName);
		OnRelease?.Invoke();
		Send(SendMessageOnReleaseMethodName);
		OnClick?.Invoke();
		OnClickUIItem?.Invoke(this);
		Send(SendMessageOnClickMethodName);
	}

	void Send(string method)
	{
		if (sendMessageTarget && method.Length > 0) sendMessageTarget.SendMessage(method, this, SendMessageOptions.RequireReceiver);
	}
}

/// <summary>Touches on buttons and UI items, as tk2d's camera raycast: a press and a release on the same one click it.</summary>
static class tk2dTouch
{
	static GameObject pressed;
	static int frame = -1;

	internal static void Update()
	{
		bool down = Input.GetMouseButtonDown(0), up = Input.GetMouseButtonUp(0);
		if (frame == Time.frameCount || !down && !up) return;
		frame = Time.frameCount;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		GameObject top = null;
		float nearest = float.MaxValue;
		foreach (GameObject g in Engine.Objects)
		{
			Collider c = g.GetComponent<Collider>();
			bool live = g.GetComponents<tk2dUIItem>().Any(i => i.isActiveAndEnabled) || g.GetComponents<tk2dButton>().Any(b => b.isActiveAndEnabled);
			if (live && c != null && c.Raycast(ray, out RaycastHit hit, float.MaxValue) && hit.distance < nearest) { top = g; nearest = hit.distance; }
		}
		if (down) pressed = top;
		else if (top != null && top == pressed)
		{
			pressed = null;
			top.GetComponent<tk2dUIItem>()?.Click();
			top.GetComponent<tk2dButton>()?.Click();
		}
	}
}

/// <summary>A toggle: a click on its UI item flips IsOn, unless it is in a group, which chooses among its buttons.</summary>
public class tk2dUIToggleButton : MonoBehaviour
{
	public tk2dUIItem uiItem;
	public bool IsOn, isInToggleGroup;
	void Awake() { if (!isInToggleGroup) uiItem.OnClick += () => IsOn = !IsOn; }
}

public class tk2dUIToggleControl : tk2dUIToggleButton { }

/// <summary>A click on one of its buttons selects it; a change is sent to sendMessageTarget as SendMessageOnChangeMethodName.</summary>
public class tk2dUIToggleButtonGroup : MonoBehaviour
{
	public tk2dUIToggleButton[] toggleBtns = new tk2dUIToggleButton[0];
	public GameObject sendMessageTarget;
	public string SendMessageOnChangeMethodName = "";
	public int SelectedIndex;

	void Awake()
	{
		for (int i = 0; i < toggleBtns.Length; i++)
		{
			int index = i;
			toggleBtns[i].uiItem.OnClick += () =>
			{
				if (index == SelectedIndex) return;
				SelectedIndex = index;
				for (int j = 0; j < toggleBtns.Length; j++) toggleBtns[j].IsOn = j == index;
				if (sendMessageTarget && SendMessageOnChangeMethodName.Length > 0) sendMessageTarget.SendMessage(SendMessageOnChangeMethodName, this);
			};
		}
	}
}

/// <summary>A text input: its Text shows in inputLabel, as tk2d's does.</summary>
public class tk2dUITextInput : MonoBehaviour
{
	public tk2dTextMesh inputLabel;
	string text = "";
	public string Text
	{
		get => text;
		set { text = value; if (inputLabel) inputLabel.text = value; }
	}
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public GameObject contentContainer;
	public float ContentLength;
}

public class tk2dCamera : MonoBehaviour
{
	static tk2dCamera instance;
	/// <summary>The scene's tk2d camera; one is made with a Camera when the scene has none.</summary>
	public static tk2dCamera Instance
	{
		get
		{
			if (!instance) instance = UnityEngine.Object.FindObjectOfType<tk2dCamera>() ?? Camera.main.gameObject.AddComponent<tk2dCamera>();
			return instance;
		}
	}
	public Rect ScreenExtents => new Rect(0, 0, Screen.width, Screen.height);
}

public static class tk2dSystem
{
	public static string CurrentPlatform = "1x";
}
