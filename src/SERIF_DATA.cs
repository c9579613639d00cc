/*
 * Serializable set of lines for one race and message type; the serif list is created empty along
 * with the object.
 */
using UnityEngine;

[System.Serializable]
public class SERIF_DATA {

	//メッセージタイプ1/開始　２/勝利　３/敗北　４/プロフィール.
	public const int TYPE_START = 1;
	public const int TYPE_WIN = 2;
	public const int TYPE_LOSE = 3;
	public const int TYPE_PROF = 4;

	public int serifID;

	public int raceID;

	public int mesType;

	public System.Collections.Generic.List<string> serif = new System.Collections.Generic.List<string>();
}
