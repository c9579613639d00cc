using UnityEngine;

public class backBtnPos : MonoBehaviour {

    public Transform         btnAnchor;  //戻るボタンアンカー

	void Awake(){
        
        //起動画面
        CheckBtnPos();
        
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    //戻るボタン移動、３：４の画面比率で戻るボタンの位置　３：５の時は部品を画面内に収めるため、ボタンを移動する。
    public void CheckBtnPos()
    {
        float ratio;
        
        // The ratio is height over width. A 1080×1920 portrait screen gives 1.78 and moves the
        // button, while 768×1024 gives 1.33 and keeps it.
        ratio = (float)Screen.height / (float)Screen.width;
        
        if (ratio > 1.5f && btnAnchor != null)
        {
            this.transform.localPosition = btnAnchor.localPosition;
              
        }
    }
}
