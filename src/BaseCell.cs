using UnityEngine;

/// <summary>
/// Every member is const, so callers have these values compiled in; changing one needs every
/// referencing assembly rebuilt.
/// </summary>
public class BaseCell : MonoBehaviour
{
	/// <summary>
	/// Lowercase name, so Unity never calls this as Awake; only explicit calls reach it.
	/// </summary>
	public virtual void awake() {
	}

	// Use this for initialization
	void Start () {
	
	}
}
