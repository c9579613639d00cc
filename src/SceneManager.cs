/*
 * Keeps one object alive across scene loads and moves to a new scene by way of a loading scene.
 * SetScene starts a coroutine that loads the loading scene, frees unused assets, waits for table
 * data and then adds the target scene, while Update fills the loading bar from that operation's
 * progress.
 */
using UnityEngine;
using System.Collections;

// scene管理簡易Script
public class SceneManager : MonoBehaviour
{
	public string nowScene;
	private string nextSene;
	public AsyncOperation ope;
	private UISprite sprFore;

	private void Start()
	{
		nowScene = Application.loadedLevelName;
		DontDestroyOnLoad(gameObject);
		sprFore = null;
	}

	public void Update()
	{
		if(ope != null && sprFore != null) {
			sprFore.fillAmount = ope.progress;
		}
	}

	public void SetScene(string sceneName)
	{
		nextSene = sceneName;
		StartCoroutine(Loading());
	}

	/// <summary>
	/// nowScene changes only at the very end, so during the load it still names the scene being
	/// left.
	/// </summary>
	private IEnumerator Loading()
	{
		StartCoroutine (Utility.FadeBGM (true));
		//Load Effect
		ope = Application.LoadLevelAsync("Loading");

		yield return ope;

		// Load前の下準備
		ope = Resources.UnloadUnusedAssets();
		yield return ope;

		// データ取得完了チェック
		while ( Share.get().dataTableManager.ChackStart ) {
			yield return 0;
		}

		// LoadingBar作成 ※先に作成するとアセットではないため削除されてしまう
		GameObject obj = GameObject.Find("LoadingBar");
		if(obj != null) {
			sprFore = obj.GetComponent<UISprite>();
		}

		//非同期でロードを開始
		ope = Application.LoadLevelAdditiveAsync(nextSene);

		//ロードが終わるまで待つ
		yield return ope;

		// フェード終了
		obj = GameObject.Find("UIRoot(Loading)");
		if(obj != null) {
			Animation anim = obj.GetComponentInChildren<Animation>();
			anim.Play();
			Destroy(obj, 1.5F);
		}
		sprFore.fillAmount = 1;
		sprFore = null;

		nowScene = nextSene;
	}
}
