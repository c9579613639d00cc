/*
 * Static helpers over NGUI components found in the scene. They toggle input on every UICamera and
 * enable or disable BoxColliders. They also compute UI scale from screen height, refresh sprites
 * and labels on activation, and rebind UIButtonMessage targets.
 */
using UnityEngine;

public class RaldanoNGUIUtility {
	public RaldanoNGUIUtility() {}
    //Input on/off
    public static void setSceneInput(bool flag) {
		UICamera[] cameras = (UICamera[])Object.FindObjectsOfType(typeof(UICamera));
		foreach(UICamera c in cameras) {
			c.useTouch = flag;
			c.useMouse = flag;
		}
	}
    
	public static void setMultiTouch(bool flag) {
		UICamera[] cameras = (UICamera[])Object.FindObjectsOfType(typeof(UICamera));
		foreach(UICamera c in cameras) {
			c.allowMultiTouch = flag;
		}
	}
	
	/// <summary>
	/// GetComponentsInChildren includes obj itself, so its own collider is toggled too.
	/// </summary>
	public static void setBoxColliderInChildren(GameObject obj, bool flag) {
		Transform[] children = obj.GetComponentsInChildren<Transform>();
		foreach(Transform child in children) {
			setBoxCollider(child.gameObject, flag);
		}
	}

	public static void setBoxCollider(GameObject obj, bool flag) {
		BoxCollider boxCollider = obj.GetComponent<BoxCollider>();
		if(boxCollider) {
			boxCollider.enabled = flag;
		}
	}

	/// <summary>
	/// Toggles every active collider in the scene except those on the two given objects, for
	/// example disabling everything but a dialog and its close button.
	/// </summary>
	public static void setBoxColliderAll(GameObject obj1, GameObject obj2, bool flag) {
		BoxCollider[] collider = (BoxCollider[])Object.FindObjectsOfType(typeof(BoxCollider));
		foreach(BoxCollider c in collider) {
			if(c.gameObject == obj1) continue;
			if(c.gameObject == obj2) continue;
			c.enabled = flag;
		}
	}

	/// <summary>
	/// Scale is screen height over the manualHeight of the object named "UI Root (2D)", e.g. 1080 /
	/// 640 = 1.6875. It stays 1.0 when no such object exists.
	/// </summary>
	public static float GUIscale(string objname) {
		float scale = 1.0f;
		GameObject obj = GameObject.Find("UI Root (2D)");
		if(obj != null) {
			scale = (float)Screen.height / (float)obj.GetComponent<UIRoot>().manualHeight;
		}
		return scale;
	}

	public static float GUIscale() {
		float scale = 1.0f;
		UIRoot[] root = (UIRoot[])Object.FindObjectsOfType(typeof(UIRoot));
		// When several UIRoots exist, the last one found decides the result; with none, the result
		// stays 1.0.
		foreach(UIRoot r in root) {
			scale = (float)Screen.height / (float)r.manualHeight;
		}
		return scale;
	}

	public static void setActive(GameObject obj, bool flag) {
		RaldanoHelper.setActive(obj, flag);
		
		// Only on activation are sprite UVs rebuilt and labels updated, for obj and each child.
		if(flag == true) {
			foreach(Transform child in obj.gameObject.GetComponentsInChildren<Transform>()) {
				// UI再設定
				UISprite sprite = child.gameObject.GetComponent<UISprite>();
				if(sprite) {
					sprite.UpdateUVs(true);
				}
				UILabel label = child.gameObject.GetComponent<UILabel>();
				if(label) {
					label.Update();
				}
			}
		}
	}

    #region Button Event
	public static void setButtonMessage(GameObject obj, GameObject delegateObj, string methodName) {
		// If obj has no UIButtonMessage, nothing changes, because the overload below skips a
		// missing component.
		setButtonMessage(obj.gameObject.GetComponent<UIButtonMessage>(), delegateObj, methodName);
	}
	
	public static void setButtonMessage(UIButtonMessage msg, GameObject delegateObj, string methodName) {
		if(msg) {
			msg.target = delegateObj;
			msg.functionName = methodName;
		}
	}
    #endregion
}
