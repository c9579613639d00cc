/*
 * Retags this object as coin2 when anything enters its trigger.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour
{
	void OnTriggerEnter(Collider collider)
	{
		if(gameObject.tag != "coin2"){
			gameObject.tag = "coin2";
		}
	}
}
