// Stand-in for the NGUI 2.x widgets (UIWidget, UISprite, UISlicedSprite, UILabel, UIFont, UITexture, UISpriteAnimation):
// they hold their state; nothing is drawn.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	[SerializeField] Color mColor = Color.white;
	[SerializeField] Pivot mPivot = Pivot.Center;
	[SerializeField] int mDepth;

	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public virtual void MakePixelPerfect() { }
	public void MarkAsChanged() { }
	public void Update() { }
	public void OnUpdate() { }
}

public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }
	[SerializeField] string mSpriteName = "";
	[SerializeField] float mFillAmount = 1f;

	public virtual Type type { get { return Type.Simple; } set { } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
	public void UpdateUVs(bool force) { }
}

public class UISlicedSprite : UISprite
{
	public override Type type { get { return Type.Sliced; } set { } }
}

// A font: only its size (pixels) is read.
public class UIFont : MonoBehaviour
{
	internal static readonly UIFont Default = new UIFont();
	public int size = 24;
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	public int lineWidth;
	public UIFont font = UIFont.Default;

	public string text { get { return mText; } set { mText = value ?? ""; } }

	// Each glyph counts half the font size wide; lines wrap at lineWidth when it is set.
	float CharWidth { get { return (font != null ? font.size : 24) * 0.5f; } }
	string[] Lines { get { return mText.Replace("\r", "").Split('\n'); } }

	public int getLineCount()
	{
		int n = 0;
		foreach (string l in Lines) n += lineWidth > 0 ? Math.Max(1, (int)Math.Ceiling(l.Length * CharWidth / lineWidth)) : 1;
		return n;
	}

	// Size in units of the font size: width of the longest line, height in lines.
	public Vector2 relativeSize
	{
		get
		{
			int w = 0;
			foreach (string l in Lines) w = Math.Max(w, l.Length);
			return new Vector2(w * 0.5f, getLineCount());
		}
	}
}

public class UITexture : UIWidget
{
	[SerializeField] Texture mTex;
	[SerializeField] Material mMat;

	public Texture mainTexture { get { return mTex; } set { mTex = value; } }
	public Material material
	{
		get { if (mMat == null) mMat = new Material(Shader.Find("Unlit/Transparent Colored")); return mMat; }
		set { mMat = value; }
	}
	public Shader shader { get { return material.shader; } set { material.shader = value; } }
}

// Plays a sprite's frames; here it only keeps its enabled state.
public class UISpriteAnimation : MonoBehaviour { }
