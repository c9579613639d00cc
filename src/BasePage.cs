/*
 * Base behaviour for pages: awake records the starting local position and gives it to the tween
 * helper, didInit turns on box colliders under the page and the tab footer, and exitRoot hides the
 * page before calling the overridable exit.
 */
using UnityEngine;

public class BasePage : MonoBehaviour
{
	private Origin _origin;

	public virtual void init() {
	}

	public virtual void didInit() {
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, true);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
	}

	public virtual void exit() {
	}

	public virtual void job() {
	}

	public void exitRoot() {
		RaldanoNGUIUtility.setActive(gameObject, false);
		exit();
	}

	private struct Origin {
		public Vector3 position;
	}

	public void awake() {
		_origin.position = gameObject.transform.localPosition;
		Utility.initTweenPosition(gameObject.GetComponent<TweenPosition>(), _origin.position);
	}
	public Vector3 getPosition() { return _origin.position; }

	// Use this for initialization
	void Start () {
	
	}
}
