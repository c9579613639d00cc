using UnityEngine;

/// <summary>
/// Lays its active children out in a row, centred, each as wide as its enabled sprites.
/// </summary>
public class AlignmentObject : MonoBehaviour
{
	public float space = 0.0f;		// 子の間隔

	/// <summary>Set true to re-align after the children changed; done in LateUpdate.</summary>
	public bool IsAlignment { get; set; }

	void LateUpdate()
	{
		if (IsAlignment) {
			DoAlignment();
		}
	}

	public void DoAlignment()
	{
		IsAlignment = false;
		float total = 0.0f;
		foreach (Transform t in transform) {
			if (t.gameObject.activeSelf) {
				total += width(t) + space;
			}
		}
		// 左端から順に、各子の中心へ
		float x = -(total - space) / 2.0f;
		foreach (Transform t in transform) {
			if (t.gameObject.activeSelf) {
				float w = width(t);
				Vector3 pos = t.localPosition;
				t.localPosition = new Vector3(x + w / 2.0f, pos.y, pos.z);
				x += w + space;
			}
		}
	}

	private float width(Transform t)
	{
		float w = 0.0f;
		foreach (UISprite s in t.GetComponentsInChildren<UISprite>()) {
			if (s.enabled) {
				w += s.transform.localScale.x;
			}
		}
		return w;
	}
}
