/*
 * Base for shared objects kept across scene loads. createInstance creates the named GameObject
 * only when none exists yet. It then stores the name and addComponentOnce's result in static
 * fields.
 */
using UnityEngine;

public class RaldanoBaseShare : MonoBehaviour {
    //変数・ポインタ系				
    protected static Object _obj;
    protected static string _objectName = string.Empty;

    //メソッド		
    //インスタンスの作成；				
    protected static void createInstance<T>(string objectName = "__ShareObject") where T : MonoBehaviour {
        // If an object with that name already exists, nothing is created and the static fields
        // keep their earlier values.
        if (GameObject.Find(objectName) == null) {
            _objectName = objectName;
            GameObject wk = new GameObject(objectName);
            _obj = RaldanoUtility.addComponentOnce<T>(objectName);
            DontDestroyOnLoad(wk);
        }
    }
    //オブジェクト名を取得
    public static string getObjectName() {
        return _objectName;
    }
}
