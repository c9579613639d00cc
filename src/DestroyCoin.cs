/*
 * Destroys any object that enters this object's trigger collider.
 */
using UnityEngine;

public class DestroyCoin : MonoBehaviour {

	//コライダーに当たったらコインを削除
	void OnTriggerEnter (Collider collider){
		Destroy(collider.gameObject);
	}
}
