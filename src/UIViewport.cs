/*
 * Each LateUpdate, sets this camera's viewport to the screen rectangle between two world-space
 * markers as sourceCamera sees them, using the main camera by default. It also scales the
 * orthographic size by that rectangle's share of the screen height.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a camera object will make it render into the specified texture.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	
	private Camera mCam;
	
	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}
	
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{

			Vector3 topLeftPos = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomRightPos = sourceCamera.WorldToScreenPoint(bottomRight.position);
				
			// Screen y grows upward, so y and height come from the bottom-right marker. For
			// example, markers at screen y 600 and 300 on a 1000-pixel-high screen give y 0.3 and
			// height 0.3.
			Rect rect = new Rect(	
				topLeftPos.x / Screen.width,
				bottomRightPos.y / Screen.height, 
				(bottomRightPos.x - topLeftPos.x) / Screen.width,
				(topLeftPos.y - bottomRightPos.y) / Screen.height);
			
			// fullSize is the orthographic size used when the rectangle spans the full screen
			// height.
			float orthoSize = fullSize * rect.height;
			
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != orthoSize) mCam.orthographicSize = orthoSize;
		}
	}
}
