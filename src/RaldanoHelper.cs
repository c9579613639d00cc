/*
 * Static helpers for GameObject active flags, lookup by name, and random integers. A lookup that
 * finds nothing calls errorTrace and returns null.
 */
using System;
using UnityEngine;

public class RaldanoHelper
{
    public static void setActive(GameObject obj, bool flag)
    {
        obj.active = flag;
    }

    public static bool getActive(GameObject obj)
    {
        return obj.active;
    }

    public static bool getActiveInHierarchy(GameObject obj)
    {
        return obj.active;
    }

	public static GameObject find(string name)
	{
		GameObject obj = GameObject.Find(name);

		if (obj == null)
        {
            errorTrace("not find=", name);
			return null;
		}

		return obj;
	}

	public static GameObject findChildren(GameObject obj, string name)
	{
		// The returned list includes obj's own Transform, and the first Transform whose name
		// matches wins.
		Transform[] childList = obj.GetComponentsInChildren<Transform>();
		foreach (Transform child in childList)
		{
			if (child.name == name)
			{
				return child.gameObject;
			}
		}
        errorTrace("not find=", name);
        return null;
	}

    public static void errorTrace(string str1, string str2 = "")
    {
        try
        {
            throw new System.Exception();
        }
        catch (System.Exception)
        {
        }
    }

    public static int random(int max)
    {
        // The integer overload excludes max, so random(3) yields 0, 1 or 2.
        return UnityEngine.Random.Range(0, max);
    }
}
