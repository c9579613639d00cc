/*
 * Trigger volume that scores capsules. Each entering object named egg_… is parsed by its
 * underscore fields. Time-add types extend the fever timer by configured amounts, and other types
 * are passed to the pusher controller with a sound. Entries are ignored once the stage is in
 * CLEAR.
 */
using UnityEngine;

public class FeverPointGet : MonoBehaviour {
	private CapsulePusherController _capsulePusher;
	private FeverGameState _feverGameState;
	
	bool _isPlay = false;

	void Awake(){
		SetIsPlay(true);
	}
	
	void Start(){
		_capsulePusher = GameObject.Find("FeverManager").GetComponent<CapsulePusherController>();
		_feverGameState = GameObject.Find("FeverManager").GetComponent<FeverGameState>();
	}

	void Update(){
	}

	void OnTriggerEnter(Collider collider){
		bool isCapsuleGet = true;
		string[] spritName = collider.gameObject.name.Split ('_');
		
		// クリアしている場合は Trigger への通過はいらない
		if (_feverGameState.GetFeverStagePhase () == FeverEnum.STAGE_PHASE.CLEAR) {
			return;		
		}
		
		switch (spritName [0]) {
		case "egg":			
			// Field 2 is the type index in CreateCapsule's egg_count_type_0 names; objects whose
			// first field is not egg are ignored.
			FeverEnum.CAPSULE_TYPE type =(FeverEnum.CAPSULE_TYPE) int.Parse(spritName[2]);
			switch (type) {
			case FeverEnum.CAPSULE_TYPE.TIMEADD1:
				_feverGameState.SetTimeAdd (Share.get().dataTableManager.GetConfigData_Float ("FEVER_RACE_TIME1"));
				break;
			case FeverEnum.CAPSULE_TYPE.TIMEADD2:
				_feverGameState.SetTimeAdd (Share.get().dataTableManager.GetConfigData_Float ("FEVER_RACE_TIME2"));
				break;
			case FeverEnum.CAPSULE_TYPE.TIMEADD3:
				_feverGameState.SetTimeAdd (Share.get().dataTableManager.GetConfigData_Float ("FEVER_RACE_TIME3"));
				break;

			default:
				GetCapsule (spritName, false);
				break;
			}
			break;
		default:
			isCapsuleGet = false;
			break;
		}
	}
	
	void GetCapsule(string[] spritName, bool isForciblyGet){
		// Passes name fields 1, 2 and 3 in that order; int.Parse throws if any of them is not a
		// number.
		int capsuleType = int.Parse(spritName[1]);
		int ownerTag  = int.Parse(spritName[2]);
		int pointCount  = int.Parse(spritName[3]);
		
		
		_capsulePusher.SetCapsuleList(capsuleType, ownerTag, pointCount);

		GameObject.Find("FeverManager").GetComponent<SoundControl_menu>().SoundPlayOnce(SoundControl_menu.SOUND_LIST_SE.NO_015);
	}


	public void SetIsPlay(bool isPlay) {
		_isPlay = isPlay;
	}

}
