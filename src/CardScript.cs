/*
 * Turns a tap on a card into a selection, acting on release only. In the start idle phase, the
 * first card tapped becomes the player's first card. In the pusher game, and in the tutorial once
 * its flag reaches 5, a card is played only if it is not already selected and its coin count is
 * above zero. Taps are ignored while either skill flag is set. SetCardIndexAndNum must run first
 * so iCardNum and the texture are in place.
 */
using UnityEngine;

public class CardScript : MonoBehaviour {

	GameState scGS;
	CardGameState scCGS;
    CreateCoin scCreCoin;
    OperaSkills scOpeSkill;

	public bool isSelected;
	public int DragMonsterID;
	public int iCardNum;

	// Use this for initialization
	void Start () {
		scGS = GameObject.Find("ScriptObject").GetComponent<GameState>();
		isSelected = false;
		scCGS = scGS.scCGS;
		scCreCoin = scGS.scCreCoin;
        scOpeSkill = scGS.scOpeSkill;
	}

	void OnPress (bool isPressed) {
        if (scOpeSkill.isChangeBan) return;
        if (scOpeSkill.cutInFlag) return;

		if(!isPressed){
			switch(scGS.GamePhase){
			case GameState.GAME_PHASE.START_IDLE:
				// -1 means no first card has been chosen yet, so only the first card released here
				// takes the slot.
				if(scGS.isFirstSelectCard == -1) {
				    scGS.isFirstSelectCard = iCardNum;
					isSelected = true;
				    scCGS.SetPlayerCardFirst(iCardNum);
				}
				break;
			case GameState.GAME_PHASE.PUSHER_GAME:
				// isSelected keeps a card from being sent twice, and fontCardCoin is indexed by
				// this card's number.
				if(!isSelected 
                   	&& 0 < scCreCoin.fontCardCoin[iCardNum].Value ) {
				    scCGS.SetPlayerCard(iCardNum);
				    isSelected = true;
				}
				break;
            case GameState.GAME_PHASE.TUTORIAL:
                if(Share.get().save.tutorialFlg < 5) break;//チュートリアルのフラグが５に行くまでスロット制限
                if(!isSelected 
                   && 0 < scCreCoin.fontCardCoin[iCardNum].Value ) {
                    scCGS.SetPlayerCard(iCardNum);
                    isSelected = true;
                }
                break;
			}
		}
	}

	//カードのセットアップ
	public void SetCardIndexAndNum(int MonsterID , int num , Texture2D tex ){
		UITexture spr = this.gameObject.GetComponentInChildren<UITexture>();
		DragMonsterID = MonsterID;
		iCardNum = num ;
        spr.mainTexture = tex;
        spr.MakePixelPerfect();
	}

	//カードを選択する
	public void SelectCard(){
		scCGS.SetPlayerCard(iCardNum);
		isSelected = true;
	}
	
	//チュートリアル時のみの特殊使用
	public void TutoButton(){
		scGS.isFirstSelectCard = iCardNum;
		isSelected = true;
		scCGS.SetPlayerCardFirst(iCardNum);
	}
}
