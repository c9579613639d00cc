/*
 * Holds the stage buttons of a race map in 13 slots, found by child name in awake, and toggles
 * each button's lower-difficulty icon. Two naming schemes fill the same slots. AREA00 to AREA09
 * map to 0 to 9. AREA_day0 to AREA_day6 map to 0 to 6, and AREA_EVENT1 to AREA_EVENT5 map to 7 to
 * 11. AREAvs always goes to slot 12.
 */
using UnityEngine;

public class CellRace_map : BaseCell
{
	[HideInInspector] public GameObject[] area = new GameObject[13];					//STAGEボタン
	[HideInInspector] public int[] areaIDs = new int[13];								//STAGEボタンに紐づくエリアのid
	[HideInInspector] public GameObject[] areaEasy = new GameObject[13];				//STAGEボタンのもつ「難易度が低下」のアイコン

	//--------
	public override void awake() {
		// The arrays are rebuilt, so a repeated awake starts from empty slots. areaIDs is reset
		// here but never filled in this class.
		area = new GameObject[13];
		areaIDs = new int[13];
		areaEasy = new GameObject[13];

		// If children from both naming schemes exist, the one visited later overwrites the shared
		// slot.
		foreach(Transform child in gameObject.GetComponentsInChildren<Transform>()) {
			switch(child.name) {
			case "AREA00":	area[0] = child.gameObject;		break;
			case "AREA01":	area[1] = child.gameObject;		break;
			case "AREA02":	area[2] = child.gameObject;		break;
			case "AREA03":	area[3] = child.gameObject;		break;
			case "AREA04":	area[4] = child.gameObject;		break;
			case "AREA05":	area[5] = child.gameObject;		break;
			case "AREA06":	area[6] = child.gameObject;		break;
			case "AREA07":	area[7] = child.gameObject;		break;
			case "AREA08":	area[8] = child.gameObject;		break;
			case "AREA09":	area[9] = child.gameObject;		break;

			case "AREA_day0":	area[0] = child.gameObject;		break;
			case "AREA_day1":	area[1] = child.gameObject;		break;
			case "AREA_day2":	area[2] = child.gameObject;		break;
			case "AREA_day3":	area[3] = child.gameObject;		break;
			case "AREA_day4":	area[4] = child.gameObject;		break;
			case "AREA_day5":	area[5] = child.gameObject;		break;
			case "AREA_day6":	area[6] = child.gameObject;		break;
			case "AREA_EVENT1":	area[7] = child.gameObject;		break;
			case "AREA_EVENT2":	area[8] = child.gameObject;		break;
			case "AREA_EVENT3":	area[9] = child.gameObject;		break;
			case "AREA_EVENT4":	area[10] = child.gameObject;	break;
			case "AREA_EVENT5":	area[11] = child.gameObject;	break;

			case "AREAvs":		area[12] = child.gameObject;	break;
			}
		}

		//「難易度が低下」のアイコンを探す
		for(int i = 0; i < area.Length; i++)
		{
			if(area[i] != null)
			{
				// Only direct children of each button are searched. If several are named
				// icon_easy, the last one wins.
				int cnt = area[i].transform.childCount;
				for(int j = 0; j < cnt; ++j)
				{
					Transform trans = area[i].transform.GetChild(j);
					if(trans.name == "icon_easy")
					{
						areaEasy[i] = trans.gameObject;
					}
				}
			}
		}

	}
	//--------------------
	// マップの難易度変化処理
	public void AreaEasyActive(int mode)
	{
		//ユーザーの通常とイージーを切り替える
		for(int i = 0; i < areaEasy.Length; i++)
		{
			if(areaEasy[i] != null)
			{
				// mode 0 shows every icon found. Any other value, for example 1, hides them all.
				if(mode == 0)
				{
					areaEasy[i].SetActive(true);
				}
				else
				{
					areaEasy[i].SetActive(false);
				}
			}
		}
	}

}
