/*
 * Keeps one instance of this object alive across scene loads by counting Awake calls and
 * destroying each extra copy.
 */
using UnityEngine;

public class DontDestroyREC : MonoBehaviour
{
	//自分.prefabでもってチェックして「同じものが起動してない」かチェック。
	private static int recCount = 0;
	void Awake () {
		recCount++;//ロードシーンで毎度自分発射してるので多くなる。
		//常時起動させるので同時にふたつ起動して欲しくない。なので毎度２つあるなら削除。
		//ひとつ以下なら起動させつつ、recを−１だけしておく。
		if(recCount > 1){
			recCount--;
			Destroy (this.gameObject);
		}else{
			DontDestroyOnLoad (this);
		}
	}
}
