/*
 * On destruction, reports the stone ID after the name's first underscore to
 * OperaSkills.StoneClosed.
 */
using UnityEngine;

public class StoneScript : MonoBehaviour {

    void OnDestroy() {

		GameObject obj = GameObject.Find("ScriptObject");
		if(obj != null){
			string[] objName = name.Split('_');
			int idNo = int.Parse( objName[1] );		// 岩のID
			obj.GetComponent<OperaSkills>().StoneClosed(idNo);
		}
    }
}
