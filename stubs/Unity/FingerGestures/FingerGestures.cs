// Stand-in for the FingerGestures input library: the gesture events the game listens to. There are
// no touches here, so nothing raises them.
using System;
using UnityEngine;

public class FingerGestures
{
	public enum SwipeDirection { Right, Left, Up, Down }

	public static event Action<int, Vector2, SwipeDirection, float> OnFingerSwipe;
	public static event Action<Vector2, Vector2> OnDragBegin;
	public static event Action<Vector2, Vector2> OnDragMove;
	public static event Action<Vector2> OnDragEnd;
}
