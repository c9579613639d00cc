/*
 * Opens a card's skill dialog when its button is held longer than DIA_OPEN_TIME seconds, and
 * closes it on release. The static pressedIndex lets only one button track a press at a time, and
 * others are ignored until it is released. Long presses are blocked during the tutorial.
 */
using UnityEngine;

public class SkillButton : MonoBehaviour {
    const float DIA_OPEN_TIME = 0.7f;

	MainGameButton scMGB;
	GameState scGS;
	
	float startTime;
	public int iCardNum;

    public static int pressedIndex = -1;  //押されているボタンのインデックス

    GameObject objDiaSkill;

	// Use this for initialization
	void Start () {
		scGS = GameObject.Find("ScriptObject").GetComponent<GameState>();
		scMGB = scGS.scMGB;
        objDiaSkill = scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.Dialog_Skill);

        pressedIndex = -1;
	}
	
	// Update is called once per frame
	void Update () {
        //自分が押されてないかったらreturn
        if(pressedIndex != iCardNum) return;
		//長押し
        if(DIA_OPEN_TIME < Time.time - startTime && !objDiaSkill.activeSelf) scMGB.DiaSkillOpen(iCardNum);
	}

	//　押されているフラグを建てる
	void OnPress(bool isPressed) {
		if(scGS.isTutorial) return;//チュートリアル中は長押し禁止

		if(pressedIndex != -1 && pressedIndex != iCardNum) return;

		if(isPressed) {
			pressedIndex = iCardNum;
			startTime = Time.time;
		}else{
			scMGB.DiaSkillClose();
			pressedIndex = -1;
		}
	}
}
