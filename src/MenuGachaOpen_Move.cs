/*
 * Plays the gacha egg-opening scene and then walks the player through the results. Start picks the
 * normal or special egg by the shared gacha flag, fills the egg slots from the shared result list,
 * and schedules the opening sound, rarity jingle and result display with Invoke. In normal mode,
 * cards are sorted by rarity into rareOrder for the egg slots and into dialogOrder for the result
 * dialogs. DialogClose advances dialogCnt until it reaches zero, then either loads the tutorial
 * prefab or enables the fade-out collider. The fade-out calls back GachaOpenEnd, which hands
 * control to NextObj and hides the scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MenuGachaOpen_Move : MonoBehaviour {
	private const string GACHA_OPEN = "GACHA_OPEN";				//!< ガチャ卵
	private const string GACHA_OPEN_EGG = "GACHA_open/egg_open";				//!< ガチャ卵
	private const string GACHA_OPEN_EGG_SPECIAL = "GACHA_open/egg_open2";				//!< ガチャ卵
	private const string FADEOUT_PATH				= "FadeOut"; 					//!< フェードアウト
	private DialogTutorial		tutorialDialog	= null;
	private GameObject gachaOpenObj;
	private GameObject egg;				//!< ガチャ卵
	private GameObject egg_base;
	private MeshFilter[] eggMesh;
	public GameObject dialogObj;
	public GameObject NextCamera;
	public string NextMethod;
	public GameObject NextObj;
	/// <summary>
	/// Three rarity effect objects under the dialog panel: index 0 for rarity 3, index 1 for rarity
	/// 4, and index 2 for any other rarity outside 0 to 2.
	/// </summary>
	private GameObject[] objEff;
	public const int DIALOG_RARELITY = 3; 	//!< レアリティの演出が出る
	/// <summary>
	/// Number of result dialogs still to show; SetDialogData counts its index back from the end of
	/// dialogOrder using this value.
	/// </summary>
	private int dialogCnt;
	/// <summary>
	/// Indices into gachaMonstersList for cards that get a result dialog, highest rarity first.
	/// </summary>
	private List<int> dialogOrder;
	/**
	 * 0=コモン、1=レア、2=スーパーレア、3=ウルトラレア、4=メガスーペシャル
	 */
	private List<int> rareOrder;

	/// <summary>
	/// Set for half a second after a back-key close, so one key press cannot close several dialogs
	/// in a row.
	/// </summary>
	private bool androidBackKey = false;

	private Dialog _dialog;

	// Use this for initialization
	void Start () {
		objEff = new GameObject[3];
		// All three effects start hidden; SetDialogData turns one on per dialog and DialogClose
		// turns them all off.
		Transform objTrans = transform.parent.Find("UIRoot(2D)/UICamera/UIAnchor/DialogPanel/eff");
		objEff[0] = objTrans.Find("rank0").gameObject;
		objEff[1] = objTrans.Find("rank1").gameObject;
		objEff[2] = objTrans.Find("rank2").gameObject;
		for(int i = 0; i < objEff.Length; i++)
		{
			objEff[i].SetActive(false);
		}
		dialogObj.SetActive(true);
		dialogOrder = new List<int>();
		rareOrder = new List<int>();
		gachaOpenObj = GameObject.Find(GACHA_OPEN);
		// GameObject.Find only returns active objects, so each branch finds the egg it does not
		// need and deactivates it before looking up the egg it keeps. Both branches use the same
		// timeline: opening sound at 1.2 s, then jingle and dialog at 3 s.
		if (Share.get().param.gachaFlg == 3) {
			GameObject.Find(GACHA_OPEN_EGG).SetActive(false);
			egg = GameObject.Find(GACHA_OPEN_EGG_SPECIAL);
			egg_base = egg.transform.FindChild("GACHA_eggBase").gameObject;
			eggMesh = egg_base.GetComponentsInChildren<MeshFilter>();

			egg_base.SetActive(false);
			GathaOpen_Special();
			Invoke("Open", 1.2f);
			Invoke("RarityJingle", 3);
			Invoke("ViewDialog_Special", 3);
		} else {
			GameObject.Find(GACHA_OPEN_EGG_SPECIAL).SetActive(false);
			egg = GameObject.Find(GACHA_OPEN_EGG);
			egg_base = egg.transform.FindChild("GACHA_eggBase").gameObject;
			eggMesh = egg_base.GetComponentsInChildren<MeshFilter>();

			egg_base.SetActive(false);
			GathaOpen();
			Invoke("Open", 1.2f);
			Invoke("RarityJingle", 3);
			Invoke("ViewDialog", 3);
		}
	}

	void Update() {
		if(Application.platform == RuntimePlatform.Android) {
			if(Input.GetKeyUp(KeyCode.Escape)) {
				if(androidBackKey) {
					return;
				}

				if(Share.get().save.tutorialFlg != 100) {
					return;
				}

				// The back key is ignored until the scheduled dialog call has fired, so it cannot
				// close a dialog that has not been filled in yet.
				if(dialogObj != null && dialogObj.activeSelf && !IsInvoking("ViewDialog") && !IsInvoking("ViewDialog_Special")) {
					androidBackKey = true;
					Invoke("AndroidBackKeyInit", 0.5f);
					DialogClose();
				}
			}
		}
	}

	private void AndroidBackKeyInit() {
		androidBackKey = false;
	}

	/**
	 * ガチャ開封演説(ノーマル).
	 */
	private void GathaOpen() {
		egg.GetComponent<Animation>().Play();
		dialogOrder.Clear();
		rareOrder.Clear();
		dialogCnt = 0;

		// Insertion sort, descending by rarity: each card goes in front of the first entry with a
		// strictly lower rarity, so equal rarities keep draw order. For rarities [2,4,2] the list
		// grows [0], then [1,0], then [1,0,2].
		for(int i = 0; i < Share.get().param.gachaMonstersList.Count; i++) {
			// レア度別に開封順に並び替え
			bool isAdd = false, isAddToRare = false;
			for(int j = 0;j < rareOrder.Count; j++){
				if(GetDBMonsterData(i).Rare > GetDBMonsterData(rareOrder[j]).Rare){
					rareOrder.Insert(j,i);
					isAddToRare = true;
					break;
				}
			}
			if(!isAddToRare){
				rareOrder.Add(i);
			}
			// ダイアログ表示
			if(GetDBMonsterData(i).Rare >= DIALOG_RARELITY           // 高レア
            || ((MonsterCard)Share.get().param.gachaMonstersList[i]).newFlg != 0           // 新規
            || (Share.get().save.tutorialFlg != 100)
          ) {
				for(int j = 0;j < dialogOrder.Count; j++){
					if(GetDBMonsterData(i).Rare > GetDBMonsterData(dialogOrder[j]).Rare){
						dialogOrder.Insert(j,i);
						dialogCnt++;
						isAdd = true;
						break;
					}
				}
				if(!isAdd){
					dialogOrder.Add(i);
					dialogCnt++;
				}
			}
		}
		// Slot children are named "01", "02" and so on; slot i+1 shows the card at rareOrder[i],
		// so the rarest card fills slot 01.
		for (int i = 0; i < Share.get().param.gachaMonstersList.Count; i++) {
			foreach(Transform transform in egg.GetComponentsInChildren<Transform>()){
				string i2 = string.Format("{0:00}",i+1);
				if(transform.gameObject.name == i2){
					MeshFilter mesh = transform.transform.FindChild(string.Format("egg{0:00}",i+1)).GetComponent<MeshFilter>();
					int j = 1;
					// Maps the egg colour returned for the rarity to an index into eggMesh; any
					// colour not listed keeps index 1.
					switch(Utility.GetRareToEggColor(GetDBMonsterData(rareOrder[i]).Rare)) {
					case 1:
						j = 1;
						break;
					case 2:
						j = 0;
						break;
					case 3:
						j = 2;
						break;
					case 4:
						j = 3;
						break;
					}
					mesh.mesh = eggMesh[j].mesh;	
					
					Utility.setCardTexture(transform.transform.FindChild(string.Format("card{0:00}",i+1)).GetComponent<UITexture>(),((MonsterCard)Share.get().param.gachaMonstersList[rareOrder[i]]).id);
				}
			}
		}
		// Hides the unused slots, counting down from "10". With 7 results, i runs from 0 to 2 and
		// hides "10", "09" and "08".
		for (int i = 0; i < 10 - Share.get().param.gachaMonstersList.Count; i++) {
			foreach(Transform transform in egg.GetComponentsInChildren<Transform>()){
				string i2 = string.Format("{0:00}",10-i%10);
				if(transform.gameObject.name == i2){
					transform.gameObject.SetActive(false);
					break;
				}
			}
		}
	}

	/**
	 * ガチャ開封演説(スペシャル).
	 */
	private void GathaOpen_Special() {
		egg.GetComponent<Animation>().Play();
		dialogOrder.Clear();
		rareOrder.Clear();
		dialogCnt = 0;

		for (int i = 0; i < Share.get().param.gachaMonstersList.Count; i++) {
			foreach (Transform transform in egg.GetComponentsInChildren<Transform>()) {
				string i2 = string.Format ("{0:00}", i + 1);
				if (transform.gameObject.name == i2) {
					MeshFilter mesh = transform.transform.FindChild (string.Format ("egg{0:00}", i + 1)).GetComponent<MeshFilter> ();
					int j = 1;
					S_GACHA_RESPONSE card = (S_GACHA_RESPONSE)Share.get ().param.gachaMonstersList [i];
					string eggName = string.Empty;
					string eggImgName = string.Format ("egg{0:00}", i + 1);
					// Each item type picks an eggMesh index and a sprite name. Enchant types hide
					// the slot icon, while evolution types swap the icon mesh to the entry after
					// j. An unlisted type keeps index 1 and an empty sprite name.
					switch (card._type) {
					case "enchant_01":
						j = 12;
						eggName = "Enchant_resource_01";
						transform.FindChild(eggImgName).FindChild(eggImgName + "_icon").gameObject.SetActive(false);
						break;
					case "enchant_02":
						j = 11;
						eggName = "Enchant_resource_02";
						transform.FindChild(eggImgName).FindChild(eggImgName + "_icon").gameObject.SetActive(false);
						break;
					case "enchant_03":
						j = 10;
						eggName = "Enchant_resource_03";
						transform.FindChild(eggImgName).FindChild(eggImgName + "_icon").gameObject.SetActive(false);
						break;
					case "evolution_01":
						j = 8;
						eggName = "Evolution_resource_01";
						transform.FindChild(eggImgName).FindChild(eggImgName + "_icon").GetComponent<MeshFilter>().mesh = eggMesh[j + 1].mesh;
						break;
					case "evolution_02":
						j = 6;
						eggName = "Evolution_resource_02";
						transform.FindChild(eggImgName).FindChild(eggImgName + "_icon").GetComponent<MeshFilter>().mesh = eggMesh[j + 1].mesh;
						break;
					case "evolution_03":
						j = 4;
						eggName = "Evolution_resource_03";
						transform.FindChild(eggImgName).FindChild(eggImgName + "_icon").GetComponent<MeshFilter>().mesh = eggMesh[j + 1].mesh;
						break;
					}
					mesh.mesh = eggMesh [j].mesh;	
					transform.FindChild(string.Format ("card{0:00}", i + 1)).GetComponent<UISprite> ().spriteName = eggName;
					transform.FindChild(string.Format("count{0:00}",i+1)).GetComponent<UILabel>().text = card._count.ToString();
				}
			}
		}
		for (int i = 0; i < 10 - Share.get().param.gachaMonstersList.Count; i++) {
			foreach(Transform transform in egg.GetComponentsInChildren<Transform>()){
				string i2 = string.Format("{0:00}",10-i%10);
				if(transform.gameObject.name == i2){
					transform.gameObject.SetActive(false);
					break;
				}
			}
		}
	}

	/**
	 * ガチャ開封まで.
	 */
	private void Open() {
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_020);
	}

	/**
	 * レアリティ別の開封SE.
	 */
	private void RarityJingle() {
		// rareOrder is empty in special mode or when there are no results, and index 0 would then
		// be out of range.
		if(rareOrder.Count < 1){
			return;
		}
		// rareOrder[0] is the rarest card, so the jingle follows the best pull.
		switch (GetDBMonsterData(rareOrder[0]).Rare) {
			case DIALOG_RARELITY:					// 虹色モンスター1体
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_027);
				break;
			case 4:									// 白色モンスター1体
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_028);
				break;
			case 5:									// 金色モンスター
			case 6:									// 金色モンスター1体
			case 7:									// 金色モンスター
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_029);
				break;
			default:								// ギャモン2～金色モンスターなしの演説
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_026);
				break;
		}
	}
	
	/**
	 * ダイアログ表示.
	 */
	private void ViewDialog() {
		// With no dialogs queued, the scene skips straight to enabling the fade-out collider.
		if (dialogCnt > 0) {
			// Moving the panel to the origin brings it into view. The generic dialog base is
			// hidden, and SetDialogData opens the monster dialog.
			GameObject.Find("DialogPanel").transform.localPosition = new Vector3(0,0,0);
			GameObject.Find("DialogPanel").transform.FindChild("Dialog_base").gameObject.SetActive(false);
			SetDialogData();
		}
		else {
			GameObject.Find(FADEOUT_PATH).GetComponent<BoxCollider>().enabled = true;
		}
	}

	/**
	 * ダイアログ表示.
	 */
	private void ViewDialog_Special() {
		// The flag is cleared before the message opens, so the message is shown once. Its OK
		// callback is StartFadeOut.
		if (Share.get().param._getStoneOver) {
			Share.get().param._getStoneOver = false;
			GameObject dialogPanel = GameObject.Find("DialogPanel");
			dialogPanel.transform.localPosition = new Vector3(0,0,0);
			dialogPanel.transform.FindChild("Dialog_monster").gameObject.SetActive(false);
			_dialog = dialogPanel.transform.FindChild("Dialog_base").GetComponent<Dialog>();
			_dialog.open(string.Empty, Share.get().dataTableManager.GetString("GACHA_MSG_MATERIAL_OVER"), gameObject, "StartFadeOut", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
		}
		else {
			GameObject.Find(FADEOUT_PATH).GetComponent<BoxCollider>().enabled = true;
		}
	}

	/**
	 * レアリティ別の開封SE.
	 */
	private void RarityJingle2(int rare) {
		switch (rare) {
		case DIALOG_RARELITY:					// 虹色モンスター1体
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_027);
			break;
		case 4:									// 白色モンスター1体
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_028);
			break;
		case 5:									// 金色モンスター
		case 6:									// 金色モンスター1体
		case 7:									// 金色モンスター
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_029);
			break;
		default:								// ギャモン2～金色モンスターなしの演説
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_026);
			break;
		}
	}

	/**
	 * ダイアログの設定とダイアログ表示.
	 */
	private void SetDialogData() {
		DialogMonster dialog = dialogObj.GetComponent<DialogMonster>();
		// dialogOrder.Count - dialogCnt turns the remaining count into a forward index: with 3
		// dialogs, counts 3, 2 and 1 give indices 0, 1 and 2.
		MonsterCard objGacha = (MonsterCard)Share.get ().param.gachaMonstersList [dialogOrder[dialogOrder.Count - dialogCnt]];
		
		// Uses the card's own rare field, not the monster table's Rare that was used for sorting.
		switch(objGacha.rare) {
		case 0:
		case 1:
		case 2:
			break;
		case 3:
			objEff[0].SetActive(true);
			break;
		case 4:
			objEff[1].SetActive(true);
			break;
		default:
			objEff[2].SetActive(true);
			break;
		}

		RarityJingle2(objGacha.rare);
		Utility.monsterDialogParam(dialog, objGacha.id, objGacha.level);
		// DialogMonster calls DialogClose on this object when the dialog is closed, which chains
		// to the next dialog.
		dialog.open("!!!!!", "?????", gameObject, "DialogClose");
	}
	
	/**
	 * ダイアログのクローズ.
	 */
	private void DialogClose() {
		for(int i = 0; i < objEff.Length; i++)
		{
			objEff[i].SetActive(false);
		}
		dialogObj.GetComponent<DialogMonster>().close(string.Empty);
		// Decrementing before the check means the last dialog closing leads to the tutorial or
		// fade-out branch.
		dialogCnt--;
		if (dialogCnt > 0) {
			SetDialogData();
		}
		else {
			// During the tutorial, the tutorial menu prefab is cloned under the dialog panel
			// instead of enabling the fade-out.
			if(Share.get ().save.tutorialFlg != 100){
				GameObject tutorial = Resources.Load("prefab/TUTORIAL_MENU") as GameObject;
				GameObject obj = RaldanoUtility.clone(tutorial,GameObject.Find("DialogPanel").transform, true);
				DialogTutorial dialog = obj.GetComponent<DialogTutorial>();
			}
			else {
				GameObject.Find(FADEOUT_PATH).GetComponent<BoxCollider>().enabled = true;
			}
		}
	}

	/**
	 * ダイアログのボタンコールバック.
	 */
	private void ButtonDialog() {
		_dialog.close(string.Empty);
		StartFadeOut();
	}

	/**
	 * フェードアウト開始.
	 */
	private void StartFadeOut() {
		// FadeOut calls GachaOpenEnd on this object when the fade finishes.
		GameObject.Find(FADEOUT_PATH).GetComponent<FadeOut>().StartFade(true, gameObject, "GachaOpenEnd");
	}
	
	/**
	 * ガチャ終了.
	 */
	private void GachaOpenEnd() {
		NextCamera.SetActive(true);
		// Activates the next screen's camera and sends NextMethod to NextObj by name with
		// SendMessage.
		NextObj.SendMessage(NextMethod);
		// Hiding is delayed slightly, so the next screen is active before this scene's root is
		// deactivated.
		Invoke("Hidden", 0.01f);
		//ガチャ画面に戻ったらBGMを再生します
		Utility.bgm(SoundControl_menu.SOUND_LIST_BGM.NO_003);
	}

	/**
	 * 卵モデルを非表示.
	 */
	private void Hidden() {
		// Resets the fade overlay alpha before the scene root is deactivated.
		GameObject.Find(FADEOUT_PATH).GetComponent<FadeOut>().SetAlpha(true);
		gachaOpenObj.SetActive(false);
	}

	/**
	 * 卵をもう一度振る.
	 */
	public void ReStart() {
		// Reactivates the scene and replays the normal open and result dialogs. The opening sound
		// and rarity jingle are not rescheduled here.
		gachaOpenObj.SetActive(true);
		GathaOpen();
		Invoke("ViewDialog", 3);
	}

	/**
	 * モンスターデータ.
	 * @param int 順番
	 * @return モンスターデータ
	 */
	private MONSTER_DATA GetDBMonsterData(int i){
		// i indexes gachaMonstersList, not rareOrder. The card id is used as the key into the
		// monster table.
		return (MONSTER_DATA)Share.get().dataTableManager.monsterTable[((MonsterCard)Share.get().param.gachaMonstersList[i]).id];
	}
}
