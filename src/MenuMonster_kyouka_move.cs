/*
 * Plays the result screen of a monster enhancement (kyouka). Awake binds the card objects under
 * "composition/card" and textures the target monster. It fills the material slots using a fixed
 * layout pattern, picks the result animation and rank badge from the shared kyoukaResult, and
 * shows how many levels were gained. Start fades in and schedules sounds and the end flag on
 * timers. Once kyokaEnd has run, StartFadeOut fades out, and KyoukaEnd activates NextCamera, sends
 * NextMethod to NextObj and hides the composition root.
 */
using UnityEngine;
using System.Collections.Generic;


public class MenuMonster_kyouka_move : MonoBehaviour {

	public GameObject NextCamera; // 後のカメラ
	public string NextMethod;
	public GameObject NextObj;

	/// <summary>
	/// Material monster IDs in the order they appear in the shared parameters, with -1 for an empty
	/// entry; they are consumed sequentially while filling the visible slots.
	/// </summary>
	private int[] materialID = new int[10];
	/// <summary>
	/// Ten slot objects bound from children named "01" to "10", so slot 0 is the child "01".
	/// </summary>
	private GameObject[] materialCard = new GameObject[10];
	FadeOut fo;
	bool endFlg;
	int monsterID;
	GameObject monsterCard;
	GameObject rank;
	int upLevel;
	GameObject levelObj;
	/// <summary>
	/// Row k marks which of the ten slots are shown when k+1 materials are used, and each row holds
	/// exactly k+1 ones; for example, row 2 shows slots 0, 2 and 8.
	/// </summary>
	private int[][] pattern = new int[][]{new int[]{1,0,0,0,0,0,0,0,0,0},
					      new int[]{0,0,1,0,0,0,0,0,1,0},
					      new int[]{1,0,1,0,0,0,0,0,1,0},
					      new int[]{0,0,1,1,0,0,0,1,1,0},
					      new int[]{1,0,1,0,1,0,1,0,1,0},
					      new int[]{1,0,1,1,0,1,0,1,1,0},
					      new int[]{1,1,1,1,0,0,0,1,1,1},
					      new int[]{0,1,1,1,1,0,1,1,1,1},
					      new int[]{1,1,1,1,1,0,1,1,1,1},
					      new int[]{1,1,1,1,1,1,1,1,1,1}};

	/// <summary>
	/// Shared by all instances and built on first use inside Awake, mapping child names "00" to
	/// "10" onto 0 to 10.
	/// </summary>
	private static Dictionary<string,int> qr;

	void Awake (){
		GameObject card = GameObject.Find ("composition/card");
		foreach (Transform child in card.GetComponentsInChildren<Transform>()) {
			string childName = child.name;
			if (childName != null) {
				int index;
				if (qr == null) {
					Dictionary<string,int> dictionary = new Dictionary<string,int> (11);
					dictionary.Add ("00", 0);
					dictionary.Add ("01", 1);
					dictionary.Add ("02", 2);
					dictionary.Add ("03", 3);
					dictionary.Add ("04", 4);
					dictionary.Add ("05", 5);
					dictionary.Add ("06", 6);
					dictionary.Add ("07", 7);
					dictionary.Add ("08", 8);
					dictionary.Add ("09", 9);
					dictionary.Add ("10", 10);
					qr = dictionary;
				}
				// Name "00" is the enhanced monster's card; "01" to "10" go to materialCard[0] to
				// [9]; any other child name is ignored.
				if (qr.TryGetValue (childName, out index)) {
					switch (index) {
					case 0:
						monsterCard = child.gameObject;
						break;
					case 1:
						materialCard [0] = child.gameObject;
						break;
					case 2:
						materialCard [1] = child.gameObject;
						break;
					case 3:
						materialCard [2] = child.gameObject;
						break;
					case 4:
						materialCard [3] = child.gameObject;
						break;
					case 5:
						materialCard [4] = child.gameObject;
						break;
					case 6:
						materialCard [5] = child.gameObject;
						break;
					case 7:
						materialCard [6] = child.gameObject;
						break;
					case 8:
						materialCard [7] = child.gameObject;
						break;
					case 9:
						materialCard [8] = child.gameObject;
						break;
					case 10:
						materialCard [9] = child.gameObject;
						break;
					default:
						break;
					}
				}
			}
		}
		rank = GameObject.Find ("UIAnchor/rank");		
		levelObj = GameObject.Find("UIAnchor/num_level");
		monsterID = Share.get().param.targetMonsterIDx;
		Utility.setMonsterTexture((monsterCard.transform.FindChild ("card").GetComponentInChildren<UITexture>()), monsterID);

		int materialMax = 0;
		int materialCount = 0;
		for (int i = 0; i < Share.get().param.materialMonsterIDx.Length; ++i) {
			materialID [i] = -1;
			if (Share.get().param.materialMonsterIDx [i] != -1) {
				materialID [i] = Share.get().param.materialMonsterIDx [i];
				++materialMax;
			}
		}
		// materialMax becomes the pattern row: the count of material IDs other than -1, minus one,
		// so 3 materials select row 2.
		--materialMax;

		for (int i = 0; i < materialCard.Length; ++i) {
			// Shown slots take materialID entries in order through materialCount, so with row 2
			// the first three entries land in slots 0, 2 and 8.
			if (pattern [materialMax] [i] == 0) {
				materialCard [i].SetActive (false);
			} else if (pattern [materialMax] [i] == 1) {
				// The card face and its glow start hidden in every shown slot.
				Utility.setCardTexture ((materialCard [i].transform.FindChild ("card").GetComponent<UITexture> ()), materialID [materialCount]);
				(materialCard [i].transform.FindChild ("card")).gameObject.SetActive (false);
				(materialCard [i].transform.FindChild ("eff_card_glow")).gameObject.SetActive (false);
				// A material with the same element as the target hides ball00 and leaves ball01; a
				// different element hides ball01 and leaves ball00. A -1 entry hides neither.
				if (materialID [materialCount] != -1) {
					if (Share.get ().dataTableManager.monsterTable [monsterID].Element == Share.get().dataTableManager.monsterTable [materialID [materialCount]].Element) {
						(materialCard [i].transform.FindChild ("ball00")).gameObject.SetActive (false);
					} else {
						(materialCard [i].transform.FindChild ("ball01")).gameObject.SetActive (false);					
					}
				}
				++materialCount;
			}
		}

		int num = Share.get ().param.kyoukaResult;

		// Results 1, 2 and 3 play monster_com_card00, 01 and 02 and leave only rank00, rank01 or
		// rank02 visible; any other value changes neither.
		switch (num){
		case 1:
			(monsterCard.GetComponent<Animation>()).animation.Play ("monster_com_card00");
			(rank.transform.FindChild("rank01")).gameObject.SetActive(false);
			(rank.transform.FindChild("rank02")).gameObject.SetActive(false); 
			break;
		case 2: 
			(monsterCard.GetComponent<Animation>()).animation.Play ("monster_com_card01");
			(rank.transform.FindChild("rank00")).gameObject.SetActive(false);
			(rank.transform.FindChild("rank02")).gameObject.SetActive(false);
			break; 

		case 3: 
			(monsterCard.GetComponent<Animation>()).animation.Play ("monster_com_card02");
			(rank.transform.FindChild("rank00")).gameObject.SetActive(false);
			(rank.transform.FindChild("rank01")).gameObject.SetActive(false);
			break; 
		}

		int type = Share.get().dataTableManager.monsterTable [monsterID].ExpType;
		// Experience before this enhancement is the total minus what was just gained, and both
		// amounts become levels capped at MaxLv. For example, level 5 before and level 7 after
		// give an upLevel of 2, while no gain hides the number.
		int nowExp = Share.get().param.totalExp - Share.get().param.getExp;
		int maxLevel = Share.get().dataTableManager.monsterTable [monsterID].MaxLv;
		int nowLevel = Utility.getMonsterLevel (type, nowExp, maxLevel);
		int nextLevel = Utility.getMonsterLevel (type, Share.get ().param.totalExp, maxLevel);
		upLevel = nextLevel - nowLevel;
		if (upLevel <= 0) {
			this.levelObj.SetActive (false);
		} else {
			this.levelObj.GetComponent<NumberFont> ().Value = upLevel;
		}
 	}

	void Start(){
		fo = GameObject.Find ("KyoukaFadeOut").GetComponent<FadeOut> ();
		fo.SetAlpha (false);
		// The fade-in reports to res, which does nothing.
		fo.StartFade (false, gameObject, "res");
		endFlg = false;
 
		// Timeline in seconds: two effect sounds at 0.8 and 2.0, the result sound at 3.5, and at
		// 4.5 the screen becomes closable.
		Invoke ("SE1", 0.8f);
		Invoke ("SE2", 2.0f);
		Invoke ("Result", 3.5f); // Result
		Invoke ("kyokaEnd", 4.5f);
	}

	void SE1(){
		Utility.se (SoundControl_menu.SOUND_LIST_SE.NO_013);
	}
	void SE2(){
		Utility.se (SoundControl_menu.SOUND_LIST_SE.NO_014);
	}
	/// <summary>
	/// Uses the same kyoukaResult values as the animation in Awake; any other value plays no sound.
	/// </summary>
	void Result(){ 
		int num = Share.get ().param.kyoukaResult;
		switch (num) {
		case 1:
			Utility.se (SoundControl_menu.SOUND_LIST_SE.NO_022);
			break;
		case 2:
			Utility.se (SoundControl_menu.SOUND_LIST_SE.NO_023);			
			break; 
		case 3:
			Utility.se (SoundControl_menu.SOUND_LIST_SE.NO_024);
			break; 
		}
	}
	void res(){
	}
	/// <summary>
	/// Sets endFlg and enables the fade object's BoxCollider; until this runs, StartFadeOut ignores
	/// calls.
	/// </summary>
	void kyokaEnd(){
		endFlg = true;
		fo.GetComponent<BoxCollider> ().enabled = true;
	}

	void StartFadeOut() {
		if (endFlg) {
			fo.StartFade (true, gameObject, "KyoukaEnd");
		}
	}
	
	/// <summary>
	/// Runs when the fade-out finishes. The next page is activated and messaged first, and the
	/// composition root is hidden on a short delay afterwards.
	/// </summary>
	void KyoukaEnd() {
		
		NextCamera.SetActive (true);
		NextObj.SendMessage (NextMethod);
		Invoke("Hidden",0.01f);
	}
	
	void Hidden(){
		GameObject.Find ("MONSTER_COMPOSITION").SetActive (false);
	}
}
