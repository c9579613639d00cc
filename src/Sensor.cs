/*
 * Plays a sound when an object named arm_L enters and sends CapsuleDraw to Controller half a
 * second later. On exit it picks a sound by how many gacha results are listed.
 */
using UnityEngine;


public class Sensor : MonoBehaviour {

	public GameObject Controller;
	
	void OnTriggerEnter(Collider collider) {
		if(collider.gameObject.name == "arm_L")
		{
			Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_017 );
			Invoke("Catch",0.5f);
		}
	}
	void Catch()
	{
		Controller.SendMessage("CapsuleDraw");
	}
	void OnTriggerExit(Collider collider) {
		if(collider.gameObject.name == "arm_L")
		{
			int cnt = Share.Instance.param.gachaMonstersList.Count;
			
			if(cnt == 1)
			{
				Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_018 );
			}
			else{
				Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_019 );
			}
		}
	}
}
