// Stand-in for SpriteManager (Brady Wright): Sprite and SpriteBatch keep each quad's state; nothing is drawn (rendering).
using System.Collections.Generic;
using UnityEngine;

/// <summary>One quad of a SpriteBatch: position (offset), size, rotation, UVs, colour, draw layer.</summary>
public class Sprite
{
	public enum EnumAnchor { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public SpriteBatch manager;
	public Vector3 offset;
	public Color color = Color.white;
	public int drawLayer;
	public bool hidden;
	public EnumAnchor Anchor = EnumAnchor.Center;
	public float Scale = 1f;
	public Quaternion rotation = Quaternion.identity;
	public Vector2 lowerLeftUV;
	public Vector2 uvDimensions;
	public Vector2 sizeModifier = Vector2.one;

	public float Width { get; private set; }
	public float Height { get; private set; }

	public void SetSizeXY(float width, float height) { Width = width; Height = height; }
	public void SetSizeXZ(float width, float height) { Width = width; Height = height; }
	public void SetSizeModifier(float width, float height) { sizeModifier = new Vector2(width, height); }
	public void SetColor(Color c) { color = c; }
	public void SetPosition(Vector3 position) { offset = position; }
	public void SetPosition(Vector3 position, bool updatePositions) { offset = position; if (updatePositions && manager != null) manager.UpdatePositions(); }
	public void SetRotation(float angle) { rotation = Quaternion.AngleAxis(angle, Vector3.forward); }
	public void SetRotation(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle, axis); }
	public void SetDrawLayer(int layer) { drawLayer = layer; }

	/// <summary>Nearer the camera (smaller x + z) draws later, as the game's own draw-layer rule.</summary>
	public void SetDrawLayerFromPosition(Vector3 position) { drawLayer = -(int)((position.x + position.z) * 1000 + position.x - position.z); }

	public void SetUV(Vector2 lowerLeft, Vector2 dimensions) { lowerLeftUV = lowerLeft; uvDimensions = dimensions; }
	public void SetUV(SpriteElement element) { SetUV(element, element.UVs); }
	public void SetUV(SpriteElement element, Rect uv)
	{
		SetUV(new Vector2(uv.xMin, uv.yMin), new Vector2(uv.width, uv.height));
		SetSizeModifier(element.TrimRect.width / element.OriginalWidth, element.TrimRect.height / element.OriginalHeight);
	}

	/// <summary>The centre of the quad; the anchor is where offset sits on it.</summary>
	public Vector3 middle
	{
		get
		{
			int a = (int)Anchor;
			float dx = (1 - a % 3) * 0.5f * Width * sizeModifier.x * Scale, dy = (a / 3 - 1) * 0.5f * Height * sizeModifier.y * Scale;
			Quaternion q = manager != null ? manager.cameraRotation * rotation : rotation;
			return offset + q * new Vector3(dx, dy, 0f);
		}
	}
}

/// <summary>The batch (one mesh in the original) holding the sprites of one material.</summary>
public class SpriteBatch : MonoBehaviour
{
	public Material material;
	public int allocBlockSize = 10;
	public Quaternion cameraRotation = Quaternion.identity;
	private readonly List<Sprite> m_Sprites = new List<Sprite>();

	public int Count { get { return m_Sprites.Count; } }

	public Sprite AddSprite(float width, float height, Vector2 lowerLeftUV, Vector2 uvDimensions, Vector3 position)
	{
		var sprite = new Sprite { manager = this, offset = position };
		sprite.SetSizeXY(width, height);
		sprite.SetUV(lowerLeftUV, uvDimensions);
		m_Sprites.Add(sprite);
		return sprite;
	}

	public void RemoveSprite(Sprite sprite)
	{
		if (sprite != null && m_Sprites.Remove(sprite)) sprite.manager = null;
	}

	/// <summary>Would rebuild the mesh bounds and vertices; there is no mesh.</summary>
	public void UpdateBounds() { }
	public void UpdatePositions() { }
}
