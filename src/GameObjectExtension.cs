// GameObjectExtension.cs
// go.setActive(...) style calls (MenuMonster_sinka), handed to the Utility helpers.
using UnityEngine;

/// <summary>
/// Extension methods so a GameObject can call the Utility and RaldanoNGUIUtility helpers directly,
/// e.g. go.setActive(true); each body only passes the object and flag on, and addBackButton returns
/// the helper's result.
/// </summary>
public static class GameObjectExtension
{
	public static RaldanoBackButton addBackButton(this GameObject obj) { return Utility.addBackButton(obj); }
	public static void setActive(this GameObject obj, bool flag) { RaldanoNGUIUtility.setActive(obj, flag); }
	public static void setBoxCollider(this GameObject obj, bool flag) { RaldanoNGUIUtility.setBoxCollider(obj, flag); }
	public static void setBoxColliderInChildren(this GameObject obj, bool flag) { RaldanoNGUIUtility.setBoxColliderInChildren(obj, flag); }
}
