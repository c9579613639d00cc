/*
 * Plays the evolution animation. Awake reads the target id and up to five material ids from
 * Share.get().param, textures the cards and picks which material slots to show from pattern. Start
 * schedules the sounds and the end point with Invoke, and Update swaps in the evolved monster's
 * texture. After the end, a fade calls SinkaEnd, which reactivates NextCamera and sends NextMethod
 * to NextObj; the caller sets both before Start.
 */
using UnityEngine;

public class MenuMonster_sinka_move : MonoBehaviour
{
    int[] materialID = new int[5];
    int monsterID;
    GameObject monsterCard;
    GameObject[] materialCard = new GameObject[5];
    Animation monsterAnime;
    string animationName;
    /// <summary>
    /// Row n covers n + 1 materials and marks the visible slots with 1: with 3 materials, row 2
    /// {1,0,1,1,0} shows slots 0, 2 and 3.
    /// </summary>
    int[][] pattern = new int[][]	{
		
		new int[] {1,0,0,0,0},
		new int[] {0,0,1,1,0},
		new int[] {1,0,1,1,0},
		new int[] {0,1,1,1,1},
		new int[] {1,1,1,1,1}
		
	    };
    FadeOut fo;
    bool endFlg;
    public GameObject NextCamera;
    public string NextMethod;
    public GameObject NextObj;
    bool changeFlg;

    void Awake()
    {
        GameObject evoObj = GameObject.Find("evolution/card");

        foreach (Transform rt in evoObj.GetComponentsInChildren<Transform>())
        {
            switch (rt.name)
            {
                case "00": monsterCard = rt.gameObject; break;
                case "01": materialCard[0] = rt.gameObject; break;
                case "02": materialCard[1] = rt.gameObject; break;
                case "03": materialCard[2] = rt.gameObject; break;
                case "04": materialCard[3] = rt.gameObject; break;
                case "05": materialCard[4] = rt.gameObject; break;
            }
        }

        // 渡された素材からパターンを選択
        monsterID = Share.get().param.targetMonsterIDx;
        monsterAnime = monsterCard.GetComponent<Animation>();

        // キャラクターアニメーション名取得
        animationName = string.Empty;
        // Keeps the name of the last state enumerated in the animation; Update polls that state's
        // time.
        foreach (AnimationState state in monsterAnime.animation) { animationName = state.name; }

        Utility.setMonsterTexture(monsterCard.transform.FindChild("card").GetComponentInChildren<UITexture>(), monsterID);
        
        int needCnt = 0;
        int cnt = 0;

        for (int i = 0; i < Share.get().param.materialMonsterIDx.Length && i < pattern.Length; i++)
        {
            if (Share.get().param.materialMonsterIDx[i] != -1)
            {
                materialID[i] = Share.get().param.materialMonsterIDx[i];
                needCnt++;
            }
        }
        // Turns the material count into a zero-based row index for pattern.
        needCnt--;

        for (int i = 0; i < materialCard.Length; i++)
        {
            if (pattern[needCnt][i] == 0)
            {
                materialCard[i].SetActive(false);
            }
            else if (pattern[needCnt][i] == 1)
            {
                // Shown slots take material ids in order through cnt, and their card and glow
                // start hidden.
                Utility.setCardTexture(materialCard[i].transform.FindChild("card").GetComponent<UITexture>(), materialID[cnt]);
                materialCard[i].transform.FindChild("card").gameObject.SetActive(false);
                materialCard[i].transform.FindChild("eff_card_glow").gameObject.SetActive(false);
                cnt++;
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        fo = GameObject.Find("SinkaFadeOut").GetComponent<FadeOut>();
        fo.SetAlpha(false);
        fo.StartFade(false, this.gameObject, "res");
        endFlg = false;
        changeFlg = false;

        Invoke("SE1" , 0.8f);
        Invoke("SE2" , 2.0f);

        Invoke("Result" , 3.2f);

        Invoke("sinkaEnd", 3.5f);
    }

    // Update is called once per frame
    void Update()
    {
        // Swaps to the evolved monster once the animation passes 2.7 s, just before the 3.2 s
        // result sound; changeFlg keeps the swap to one time.
        if (monsterAnime.animation[animationName].time >= 2.7f && !changeFlg)
        {
            Utility.setMonsterTexture(monsterCard.transform.FindChild("card").GetComponentInChildren<UITexture>(), Share.get().param.evolutionMonsterIDx);
            changeFlg = true;
        }
    }

    void SE1()
    {
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_013);
    }

    void SE2()
    {
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_014);
    }

    void Result()
    {
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_025);
    }

    void res()
    {
    }

    void sinkaEnd()
    {
        endFlg = true;
        fo.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Does nothing until sinkaEnd sets endFlg, 3.5 s after Start; sinkaEnd also enables the fade
    /// collider.
    /// </summary>
    void StartFadeOut()
    {
        if (!endFlg)
        {
            return;
        }
        
        fo.StartFade(true, this.gameObject, "SinkaEnd");
    }

    void SinkaEnd()
    {
        NextCamera.SetActive(true);
        NextObj.SendMessage(NextMethod);

        // Hidden deactivates the MONSTER_EVOLUTION object a moment after the callback has run.
        Invoke("Hidden", 0.01f);
    }

    void Hidden()
    {
        GameObject tmp = GameObject.Find("MONSTER_EVOLUTION");
        tmp.SetActive(false);
    }
}
