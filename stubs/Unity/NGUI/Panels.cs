// Stand-in for the NGUI 2.x roots and layout (UIRoot, UICamera, UIPanel, UIGrid, UIDraggablePanel, UIDraggablePanel2 with
// UIListItem, UICenterOnChild): settings are kept, grids lay out their children, list panels make one item per index.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 960;
}

public class UICamera : MonoBehaviour
{
	public bool useTouch = true, useMouse = true, allowMultiTouch = true;
}

public class UIPanel : MonoBehaviour
{
	// Clipping area: x, y centre and z, w size.
	public Vector4 clipRange;
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f, cellHeight = 200f;
	public int maxPerLine;	// cells per row; 0 lays out one column
	public bool sorted, repositionNow;

	void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

	// Active children (by name when sorted) in rows of maxPerLine, left to right, top to bottom.
	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform t in transform) if (t.gameObject.activeSelf) list.Add(t);
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		int per = maxPerLine > 0 ? maxPerLine : 1;
		for (int i = 0; i < list.Count; i++)
			list[i].localPosition = new Vector3(cellWidth * (i % per), -cellHeight * (i / per), list[i].localPosition.z);
	}
}

public class UIDraggablePanel : MonoBehaviour
{
	[SerializeField] Vector3 mMoved;

	// Scrolls the contents: the panel moves and its clipping area moves the other way.
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = GetComponents<UIPanel>().Length > 0 ? GetComponents<UIPanel>()[0] : null;
		if (p != null) p.clipRange = new Vector4(p.clipRange.x - relative.x, p.clipRange.y - relative.y, p.clipRange.z, p.clipRange.w);
		mMoved += relative;
	}

	public void ResetPosition() { MoveRelative(-mMoved); }
}

public class UIListItem
{
	public GameObject Target;
	public int index;
}

// A list panel that makes its items from a template.
public class UIDraggablePanel2 : UIDraggablePanel
{
	public delegate void ChangeIndexDelegate(UIListItem item, int index);
	public GameObject TemplatePrefab;
	public UIGrid Grid;
	readonly List<GameObject> mItems = new List<GameObject>();

	// Replaces the items: clones the template once per index under the grid and hands each to the callback.
	public void Init(int count, ChangeIndexDelegate callback)
	{
		foreach (GameObject g in mItems) if (g != null) DestroyImmediate(g);
		mItems.Clear();
		GameObject template = TemplatePrefab;
		if (template == null) { template = transform.Find("Item").gameObject; template.SetActive(false); }
		Transform parent = Grid != null ? Grid.transform : transform;
		for (int i = 0; i < count; i++)
		{
			GameObject g = (GameObject)Instantiate(template);
			g.transform.parent = parent;
			g.transform.localPosition = Vector3.zero;
			g.transform.localRotation = Quaternion.identity;
			g.transform.localScale = template.transform.localScale;
			g.SetActive(true);
			mItems.Add(g);
			if (callback != null) callback(new UIListItem { Target = g, index = i }, i);
		}
		if (Grid != null) Grid.Reposition();
	}
}

public class UICenterOnChild : MonoBehaviour
{
	// The child the panel rests on: the first active one.
	public GameObject centeredObject
	{
		get { foreach (Transform t in transform) if (t.gameObject.activeSelf) return t.gameObject; return null; }
	}
}
