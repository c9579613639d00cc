using UnityEngine;

/// <summary>
/// Fever stage result (FeverGame, MenuRace_fever page 1, FEVER_RESULT). Shows the capsules caught,
/// one row per capsule type (capsule_N: sprite and count), then the next button goes back to the
/// Menu, where MenuRace opens the map because the fever-result flag is set.
/// </summary>
public class MenuRace_result_fever : BasePage
{
	private GameObject _nextBtn;

	void Awake()
	{
		_nextBtn = transform.Find("btn_next").gameObject;
		RaldanoNGUIUtility.setButtonMessage(_nextBtn, gameObject, "nextButton");
	}

	public override void init()
	{
		FeverGameState state = GameObject.Find("FeverManager").GetComponent<FeverGameState>();
		MenuRace_fever fever = state._feverMenu;
		CapsulePusherController pusher = state._capsulePusher;

		// 種類ごとの獲得数
		int[] count = new int[(int)FeverEnum.CAPSULE_TYPE.MAX];
		foreach (CapsulePusherController.CAPSULE_INFO info in pusher.GetCapsuleList()) {
			if (0 <= info._type && info._type < count.Length) {
				count[info._type]++;
			}
		}
		for (int i = 0; i < count.Length; i++) {
			GameObject row = transform.Find("capsule_" + i).gameObject;
			row.SetActive(count[i] > 0);
			row.GetComponent<UISprite>().spriteName = fever.GetCapsuleSpriteName(i);
			row.transform.Find("num").GetComponent<NumberFont>().SetValue(count[i]);
		}
		_nextBtn.SetActive(true);
		Share.get().param.pvpData.SetFeverResultPage(true);
	}

	private void nextButton()
	{
		_nextBtn.SetActive(false);
		Share.get().sceneManager.SetScene("Menu");
	}
}
