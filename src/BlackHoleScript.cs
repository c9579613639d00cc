/*
 * While the coin pusher controller's black-hole mode is on, destroys each coin tagged coinSP0 that
 * enters this trigger and adds it to the controller's blackCoinCount.
 */
using UnityEngine;

public class BlackHoleScript : MonoBehaviour {

	CoinPusherController scCPC;

	// Use this for initialization
	void Start () {
		scCPC = GameObject.Find("ScriptObject").GetComponent<CoinPusherController>();
	}
	
	void OnTriggerEnter(Collider col) {
		if(!scCPC.isBlackHole) return;
		if(col.tag == "coinSP0"){
		    Destroy(col.gameObject);
		    scCPC.blackCoinCount++;
		}
	}
}
