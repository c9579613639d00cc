/*
 * Static helpers shared by the menus: adding a component only when missing, cloning prefabs under
 * a parent, building save folder paths, reading the first number out of an object name, offsetting
 * vectors and changing an object's active state after a delay.
 */
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// 共通ユーティリティ.
/// </summary>
public class RaldanoUtility
{
	/// <summary>コンポーネントがなければ追加する.</summary>
	public static T addComponentOnce<T>(GameObject obj) where T : Component
	{
		T comp = obj.GetComponent<T>();
		if (comp == null)
		{
			comp = obj.AddComponent<T>();
		}
		return comp;
	}

	public static T addComponentOnce<T>(string objName) where T : Component
	{
		// GameObject.Find sees only active objects, so an inactive or missing name reaches the
		// overload above with null.
		return addComponentOnce<T>(GameObject.Find(objName));
	}

	/// <summary>複製. 名前は元のまま (後で名前で探すため), 位置・大きさも元のローカル値. ACTIVE は元と違う時だけ (Awake が隠したものは隠れたまま).</summary>
	public static GameObject clone(GameObject prefab, Transform parent, bool active)
	{
		GameObject obj = (GameObject)Object.Instantiate(prefab);
		// Instantiate appends "(Clone)" to the name; restoring it keeps lookups by name, such as
		// MenuTab's, working.
		obj.name = prefab.name;
		// Setting the parent after Instantiate keeps the world position, so the local values are
		// copied again below.
		obj.transform.parent = parent;
		obj.transform.localPosition = prefab.transform.localPosition;
		obj.transform.localRotation = prefab.transform.localRotation;
		obj.transform.localScale = prefab.transform.localScale;
		if (prefab.activeSelf != active) obj.SetActive(active);
		return obj;
	}

	/// <summary>保存先フォルダ (区切り文字で終わる). なければ作る.</summary>
	public static string getDataSavePath(string path)
	{
		string dir = Application.persistentDataPath + "/";
		if (!string.IsNullOrEmpty(path))
		{
			// Trailing slashes are trimmed first, so "data" and "data/" both give
			// persistentDataPath + "/data/".
			dir += path.TrimEnd('/') + "/";
		}
		Directory.CreateDirectory(dir);
		return dir;
	}

	public static byte[] stringToByte(string str)
	{
		return Encoding.UTF8.GetBytes(str);
	}

	/// <summary>最初の数字の並び ("cell_00000002" → 2, "_box03" → 3, "-1" → -1). なければ 0.</summary>
	public static long stringToLong(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return 0;
		}
		int start = 0;
		// In "_box03" the scan skips "_box" to start 4, and the next loop stops at end 6, giving
		// "03", which is 3.
		while (start < str.Length && (str[start] < '0' || str[start] > '9'))
		{
			start++;
		}
		int end = start;
		while (end < str.Length && str[end] >= '0' && str[end] <= '9')
		{
			end++;
		}
		if (start == end)
		{
			return 0;
		}
		long value = long.Parse(str.Substring(start, end - start));
		// Only a '-' right before the digits counts, so "-1" gives -1, while "a-b1" gives 1.
		return (start > 0 && str[start - 1] == '-') ? -value : value;
	}

	public static int stringToInt(string str)
	{
		// Values outside the int range wrap in the cast.
		return (int)stringToLong(str);
	}

	/// <summary>v + (x, y, z).</summary>
	public static Vector3 v3(Vector3 v, float x, float y, float z)
	{
		return new Vector3(v.x + x, v.y + y, v.z + z);
	}

	/// <summary>delay 秒後に SetActive.</summary>
	public static void SetActiveDelay(MonoBehaviour owner, GameObject obj, float delay, bool active)
	{
		owner.StartCoroutine(setActiveDelay(obj, delay, active));
	}

	static IEnumerator setActiveDelay(GameObject obj, float delay, bool active)
	{
		yield return new WaitForSeconds(delay);
		// The object may have been destroyed during the wait; it is checked before use.
		if (obj != null)
		{
			obj.SetActive(active);
		}
	}

	public static void setMultiTouch(bool flag)
	{
		RaldanoNGUIUtility.setMultiTouch(flag);
	}
}
