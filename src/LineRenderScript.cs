using UnityEngine;

/// <summary>
/// 発射ライン. Draws the aim arc on this object's LineRenderer from the values the shooter sets
/// while dragging: start (poss_y, poss_z), arc height, forward width, and reach (how much of the
/// arc is drawn).
/// </summary>
public class LineRenderScript : MonoBehaviour
{
	private const int POINT = 16;

	public float poss_y = 1.02f;
	public float poss_z = 0.82f;
	public float height = 5.14f;
	public float width = 3.26f;
	public float reach = 0.7f;

	private LineRenderer _line;

	void Start()
	{
		_line = GetComponent<LineRenderer>();
		if (_line != null) {
			_line.SetVertexCount(POINT);
		}
	}

	void Update()
	{
		if (_line == null) {
			return;
		}
		for (int i = 0; i < POINT; i++) {
			float t = reach * i / (POINT - 1);
			_line.SetPosition(i, new Vector3(0.0f, poss_y + 4.0f * height * t * (1.0f - t), poss_z + width * t));
		}
	}
}
