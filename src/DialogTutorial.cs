using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DialogTutorial : MonoBehaviour {

    /////////////////////////////////
    //列挙型・クラス
    /////////////////////////////////
    //チュートリアルメニューObject
    public enum TUTORIAL_MENU_OBJECT
    {
        STEP0_0 = 0,                //ホーム画面のチュートリアル
        STEP0_1,                    //――
        STEP0_2,                    //――
        STEP0_3,                    //――
        STEP0_4,                    //――
        STEP0_5,                    //――
        STEP1_0,                    //レース画面のチュートリアル
        STEP1_1,                    //――
        STEP1_2,                    //――
        STEP1_3,                    //――
        STEP1_4,                    //――
        STEP1_5,                    //――
        STEP1_6,                    //――
        STEP1_7,                    //――
        STEP1_8,                    //――
        STEP1_9,                    //――
        STEP1_10,                   //――
        STEP1_11,                   //――
        STEP3_0,                    //モンスター画面のチュートリアル
        STEP3_1,                    //――
        STEP3_2,                    //――
        STEP3_3,                    //――
        STEP3_4,                    //――
        STEP3_5,                    //――
        STEP3_6,                    //――
        STEP5_0,                    //モンスター画面のチュートリアル
        STEP5_1,                    //――
        STEP5_2,                    //――
        STEP5_3,                    //――
        STEP5_4,                    //――
        STEP5_5,                    //――
        STEP7_0,                    //レース画面のチュートリアル
        STEP7_1,                    //――
        STEP7_2,                    //――
        STEP7_3,                    //――
        STEP7_4,                    //――
        STEP7_5,                    //――
        STEP8_0,                    //ホーム画面のチュートリアル
        STEP_FRIEND,
        STEP_GACHA,                 //――
        STEP_MONSTER,               //――
        STEP_RACE,                  //――
        STEP_SHOP,                  //――
        MAX
    }

    //チュートリアルフェーズ
    public enum TUTORIAL_PHASE
    {
        INIT = 0,               //チュートリアル開始
        STEP0_0,                //ホーム画面のチュートリアル
        STEP0_1,                //――
        STEP0_2,                //――
        STEP0_3,                //――
        STEP0_4,                //――
        STEP0_5,                //――
        STEP1_0,                //レース画面のチュートリアル
        STEP1_1,                //――
        STEP1_2,                //――(ストーリーから通常閲覧後)
        STEP1_3,                //――(ストーリーから通常閲覧後)
        STEP1_4,                //――(ストーリーから通常閲覧後)
        STEP1_5,                //――(ストーリーから通常閲覧後)
        STEP1_6,                //――
        STEP1_7,                //――
        STEP1_8,                //――
        STEP1_9,                //――
        STEP1_10,               //――
        STEP1_11,               //――
        STEP3_0,                //モンスター画面のチュートリアル
        STEP3_1,                //――
        STEP3_2,                //――
        STEP3_3,                //――
        STEP3_4,                //――
        STEP3_5,                //――
        STEP3_6,                //――
        STEP5_0,                //モンスター画面のチュートリアル
        STEP5_1,                //――
        STEP5_2,                //――
        STEP5_3,                //――
        STEP5_4,                //――
        STEP5_5,                //――
        STEP7_0,                //レース画面のチュートリアル
        STEP7_1,                //――
        STEP7_2,                //――
        STEP7_3,                //――
        STEP7_4,                //――
        STEP7_5,                //――
        STEP8_0,                //ホーム画面のチュートリアル
        DIA_FRIEND,
        DIA_GACHA,              //――
        DIA_MONSTER,            //――
        DIA_RACE,               //――
        DIA_SHOP,               //――
        STEP_END,               //チュートリアル終了
        MAX
    }
    
    //サブステップ
    public enum SUB_STEP
    {
        INIT = 0,               //処理初期化
        IDLE,                   //処理終了
        NEXT,                   //次のサブステップへ移行
        CONDITION1,             //条件分岐（1つ目）
        CONDITION2,             //条件分岐（2つ目）
        MAX
    }

    //背景種別
    public enum BG
    {
        DEFAULT = 0,            //Centerのみ処理
        DIA_04,                 //ColliderBarrier_04
        DIA_05,                 //ColliderBarrier_05
        DIA_RACE,               //ColliderBarrier_Race
        DIA_EDGE                //ColliderBarrier_Edge
    }

    //窓位置情報
    private struct Origin
    {
        public Vector3 position;
        public Vector3 scale;
        public Vector3 window;
        public Vector3 btn;
    }
    
    private GameObject[] _tutorialMenuObject;
    private GameObject[] _objBarrier;
    private GameObject _objNowDialog;
    //キャラクター画像
    private GameObject _chara;

    //キャラクター関連
    private GameObject _mouth;
    private GameObject _eye;
    //ダイアログ
    private GameObject _dialog;
    //キャラクター画像エフェクト
    private GameObject objEffect;
    //テキストオブジェクト
    private GameObject _text;
    //テキスト背景
    private UISprite _center;
    private UISprite _center_text;
    //追加テキスト
    private UILabel _useLabel;
    //表示エフェクト
    private TweenScale _tweenScale;
    //文字表示エフェクト
    private TweenAlpha _textAlpha;
    //フェードアウト情報
    private FadeOut fadeOut;
    //ダイアログ位置
    private Origin _origin;
    //チュートリアルの場所
    private TUTORIAL_PHASE _tutorialGamePhase;
    //サブステップ
    private SUB_STEP _subStep;
    
    //文字数取得
    private int _stringCount;
    //キーボードのbackSpace対策用
    private int backbuttonTutoIndex;
    //Updateで使うカウンタ
    private float _phaseTimer;
    //口パク時間用
    private float mouthMoveTime;
    //口パク時間計測
    private bool mouthMoveFlg;
    //初回オープン時用
    private bool awakeFlag;

    //エンチャント石獲得数
    private int _rewardEnchant;
    //進化石獲得数
    private int _rewardEvolution;
    //クリスタル獲得数
    private int _rewardCrystal;
    //外部演出ステップ
    private int _externalAnimationStep = 0;

    const float durationTime = 0.2f;

    //キャラクターアニメーションオブジェクト
    public Animation _mouthAnime = null;
    public Animation _eyeAnime = null;

    //外部から参照していたものを取ってきたので、警告抑制用
    public bool IsPhaseInit = false;
    private GameObject _tempGameObject = null;

    /////////////////////////////////
    //関数
    /////////////////////////////////
    private void Awake()
    {
        //初回限定処理
        if (awakeFlag)
        {
            return;
        }

        _tutorialMenuObject = new GameObject[(int)TUTORIAL_MENU_OBJECT.MAX];
        _objBarrier = new GameObject[(int)BG.DIA_EDGE + 1];
        Transform transformObject;
        int childCount = base.transform.childCount;

        for (int i = 0; i < childCount; i++)
        {
            transformObject = base.transform.GetChild(i);
            string[] menu_objects = transformObject.name.Split(new char[]{'_'});
            if (menu_objects[0] == "menu")
            {
                switch (menu_objects[1])
                {
                    case "step0":
                        SetTutorialMenuObject(transformObject, menu_objects[1], (int)TUTORIAL_MENU_OBJECT.STEP0_0);
                        break;
                    case "step1":
                        SetTutorialMenuObject(transformObject, menu_objects[1], (int)TUTORIAL_MENU_OBJECT.STEP1_0);
                        break;
                    case "step3":
                        SetTutorialMenuObject(transformObject, menu_objects[1], (int)TUTORIAL_MENU_OBJECT.STEP3_0);
                        break;
                    case "step5":
                        SetTutorialMenuObject(transformObject, menu_objects[1], (int)TUTORIAL_MENU_OBJECT.STEP5_0);
                        break;
                    case "step7":
                        SetTutorialMenuObject(transformObject, menu_objects[1], (int)TUTORIAL_MENU_OBJECT.STEP7_0);
                        break;
                    case "step8":
                        SetTutorialMenuObject(transformObject, menu_objects[1], (int)TUTORIAL_MENU_OBJECT.STEP8_0);
                        break;
                //ここから追加
                    case "friend":
                        _tutorialMenuObject[(int)TUTORIAL_MENU_OBJECT.STEP_FRIEND] = transformObject.gameObject;
                        transformObject.gameObject.SetActive(false);
                        break;
                    case "gacha":
                        _tutorialMenuObject[(int)TUTORIAL_MENU_OBJECT.STEP_GACHA] = transformObject.gameObject;
                        transformObject.gameObject.SetActive(false);
                        break;
                    case "monster":
                        _tutorialMenuObject[(int)TUTORIAL_MENU_OBJECT.STEP_MONSTER] = transformObject.gameObject;
                        transformObject.gameObject.SetActive(false);
                        break;
                    case "race":
                        _tutorialMenuObject[(int)TUTORIAL_MENU_OBJECT.STEP_RACE] = transformObject.gameObject;
                        transformObject.gameObject.SetActive(false);
                        break;
                    case "shop":
                        _tutorialMenuObject[(int)TUTORIAL_MENU_OBJECT.STEP_SHOP] = transformObject.gameObject;
                        transformObject.gameObject.SetActive(false);
                        break;
                    //ここまで
                    default:
                        break;
                }
            }else{
                switch (transformObject.name){
                    //Barrier
                    case "ColliderBarrier":
                        _objBarrier[(int)BG.DEFAULT] = transformObject.gameObject;
                        transformObject.gameObject.SetActive(true);
                        break;
                    case "ColliderBarrier_04":
                        _objBarrier[(int)BG.DIA_04] = transformObject.gameObject;
                        transformObject.gameObject.SetActive(false);
                        break;
                    case "ColliderBarrier_05":
                        _objBarrier[(int)BG.DIA_05] = transformObject.gameObject;
                        transformObject.gameObject.SetActive(false);
                        break;
                    case "ColliderBarrier_race":
                        _objBarrier[(int)BG.DIA_RACE] = transformObject.gameObject;
                        transformObject.gameObject.SetActive(false);
                        break;
                    case "ColliderBarrier_edge":
                        _objBarrier[(int)BG.DIA_EDGE] = transformObject.gameObject;
                        transformObject.gameObject.SetActive(false);
                        break;
                    //chara
                    case "chara":
                        //キャラクター関連
                        _chara = transformObject.gameObject;
                        _eye = transformObject.Find("eye").gameObject;
                        objEffect = transformObject.Find("eff_chara").gameObject;
                        _mouth = transformObject.Find("mouth").gameObject;
                        break;
                    default:
                        break;
                }
            }
        }
        int tutoFlg = Share.get().save.tutorialFlg;
        switch (tutoFlg)
        {
            case 100:
                _tutorialGamePhase = TUTORIAL_PHASE.STEP_END;
                break;
            case 1:
                _tutorialGamePhase = TUTORIAL_PHASE.INIT;
                break;
            case 5:
            case 6:
            case 11:
            case 12:
            case 17:
            case 18:
                _tutorialGamePhase = TUTORIAL_PHASE.STEP7_0;
                break;
            case 3:
            case 4:
            case 9:
            case 10:
            case 15:
            case 16:
                _tutorialGamePhase = TUTORIAL_PHASE.STEP1_0;
                break;
            case 7:
                _tutorialGamePhase = TUTORIAL_PHASE.STEP3_0;
                break;
            case 13:
                _tutorialGamePhase = TUTORIAL_PHASE.STEP5_0;
                break;
            case 19:
                _tutorialGamePhase = TUTORIAL_PHASE.STEP8_0;
                break;
        }

        SetSubStep(SUB_STEP.INIT);

        awakeFlag = true;

        _externalAnimationStep = 0;
    }

    //サブステップを設定する
    public void SetSubStep(SUB_STEP setStep)
    {
        _subStep = setStep;
    }

    //チュートリアルサブオブジェクトを実際の階層を調べて参照する
    public void SetTutorialMenuObject(Transform child, string CheckName, int startIndex)
    {
        for(int i = 0; i < child.childCount; i++)
        {
            Transform subChild = child.GetChild(i);
            string[] CheckString = subChild.name.Split(new char[]{'_'});
            if (CheckString[0] == CheckName)
            {
                int number = startIndex + int.Parse(CheckString[1]);
                _tutorialMenuObject[number] = subChild.gameObject;
                subChild.gameObject.SetActive(false);
            }
        }
    }

    //フェーズを変更する
    public void SetTutorialPhase(TUTORIAL_PHASE setPhase)
    {
        _tutorialGamePhase = setPhase;
    }

    //外部演出ステップをセットする
    public void SetExternalAnimationStep(int step)
    {
        _externalAnimationStep = step;
    }
    
    //現在のチュートリアルフェーズの状態を取得する
    public TUTORIAL_PHASE GetTutorialPhase()
    {
        return _tutorialGamePhase;
    }

    //現在のチュートリアルフェーズ状態からObjectに連動した数値を取得する
    public TUTORIAL_MENU_OBJECT GetTutorialObjectEnumType()
    {
        TUTORIAL_MENU_OBJECT returnMenuObjectNumber = (TUTORIAL_MENU_OBJECT)((int)_tutorialGamePhase - 1);
        return returnMenuObjectNumber;
    }

    //現在のチュートリアルフェーズ状態からObjectに連動した数値を取得する
    public int GetTutorialObjectIntType()
    {
        return (int)GetTutorialObjectEnumType();
    }

    //現在のチュートリアルダイアログを閉じる
    public void SetCloseTutorialMenu(int closeMenuIndex)
    {
        _tutorialMenuObject[closeMenuIndex].SetActive(false);
        SetDelayColliderBarrierEdge();
    }

    //表示中のチュートリアルダイアログを開く
    public void SetActiveTutorialMenu(int activeMenuIndex)
    {
        _objNowDialog = _tutorialMenuObject[activeMenuIndex];
        //アクティブにする
        if (_objNowDialog != null)
        {
            _objNowDialog.SetActive(true);
            SetTutorialText();
        }
        //バリアの設定
        SetColliderBarrier(_tutorialGamePhase);
    }

    //チュートリアルダイアログを切り替える。互換処理が残ってるので。。。直でコントロールしたほうがいいかも
    public void SetTutorialMenu(int closeMenuIndex, int activeMenuIndex)
    {
        SetCloseTutorialMenu(closeMenuIndex);
        SetActiveTutorialMenu(activeMenuIndex);
    }
    
    //報酬情報をセットする
    public void SetReward(int enchant, int evolution, int crystal)
    {
        _rewardEnchant = enchant;
        _rewardEvolution = evolution;
        _rewardCrystal = crystal;
    }

    //背景のタッチバリアを設定する
    private void SetDelayColliderBarrierEdge()
    {
        switch (_tutorialGamePhase)
        {
            case TUTORIAL_PHASE.INIT:       //特殊系
            case TUTORIAL_PHASE.STEP0_0:       //HOMEの万屋ケイナ登場時
            case TUTORIAL_PHASE.STEP0_1:       //HOMEの万屋ケイナ登場時
            case TUTORIAL_PHASE.DIA_RACE:      //レースボタンタップ時
                break;
            //6番目
            case TUTORIAL_PHASE.STEP7_0:       //びっくり福引表示時

                _objBarrier[(int)BG.DIA_EDGE].transform.FindChild("top_Background").GetComponent<UISprite>().alpha = 0f;
                _objBarrier[(int)BG.DIA_EDGE].transform.FindChild("bottom_Background").GetComponent<UISprite>().alpha = 0f;
                _objBarrier[(int)BG.DIA_EDGE].transform.FindChild("left_Background").GetComponent<UISprite>().alpha = 0f;
                _objBarrier[(int)BG.DIA_EDGE].transform.FindChild("right_Background").GetComponent<UISprite>().alpha = 0f;
                _objBarrier[(int)BG.DIA_EDGE].transform.FindChild("center_Background").GetComponent<UISprite>().alpha = 0f;
                break;
            default:
                _objBarrier[(int)BG.DIA_EDGE].transform.FindChild("top_Background").GetComponent<UISprite>().alpha = 0.5f;
                _objBarrier[(int)BG.DIA_EDGE].transform.FindChild("bottom_Background").GetComponent<UISprite>().alpha = 0.5f;
                _objBarrier[(int)BG.DIA_EDGE].transform.FindChild("left_Background").GetComponent<UISprite>().alpha = 0.5f;
                _objBarrier[(int)BG.DIA_EDGE].transform.FindChild("right_Background").GetComponent<UISprite>().alpha = 0.5f;
                _objBarrier[(int)BG.DIA_EDGE].transform.FindChild("center_Background").GetComponent<UISprite>().alpha = 0.5f;
                break;
        }
    }
    
    //背景のタッチバリアの画面中央部を有効化する
    private void SetColliderBariierEdgeCenter(bool isCenterActive)
    {
        if (_objBarrier[(int)BG.DIA_EDGE].activeSelf)
        {
            _objBarrier[(int)BG.DIA_EDGE].transform.FindChild("center_Background").GetComponent<BoxCollider>().enabled = isCenterActive;
        }
    }
    
    //背景のタッチバリアを設定する
    private void SetColliderBarrier(TUTORIAL_PHASE currentPhase)
    {
        switch (_tutorialGamePhase)
        {
            case TUTORIAL_PHASE.INIT:       //特殊系
            case TUTORIAL_PHASE.STEP0_0:       //HOMEの万屋ケイナ
            case TUTORIAL_PHASE.STEP0_1:       //HOMEの万屋ケイナ
            case TUTORIAL_PHASE.STEP7_4:       //HOMEの万屋ケイナ
            case TUTORIAL_PHASE.STEP7_5:       //HOMEの万屋ケイナ
            case TUTORIAL_PHASE.STEP1_9:       //HOMEの万屋ケイナ
                _objBarrier[(int)BG.DEFAULT].SetActive(true);
                _objBarrier[(int)BG.DIA_04].SetActive(false);
                _objBarrier[(int)BG.DIA_05].SetActive(false);
                _objBarrier[(int)BG.DIA_RACE].SetActive(false);
                _objBarrier[(int)BG.DIA_EDGE].SetActive(false);
                break;
            case TUTORIAL_PHASE.DIA_RACE:      //レースボタン
                _objBarrier[(int)BG.DIA_RACE].SetActive(true);
                _objBarrier[(int)BG.DEFAULT].SetActive(false);
                _objBarrier[(int)BG.DIA_04].SetActive(false);
                _objBarrier[(int)BG.DIA_05].SetActive(false);
                _objBarrier[(int)BG.DIA_EDGE].SetActive(false);
                break;
            default:
                _objBarrier[(int)BG.DIA_EDGE].SetActive(true);
                _objBarrier[(int)BG.DEFAULT].SetActive(false);
                _objBarrier[(int)BG.DIA_04].SetActive(false);
                _objBarrier[(int)BG.DIA_05].SetActive(false);
                _objBarrier[(int)BG.DIA_RACE].SetActive(false);

                SetColliderBarrierEdge(_objNowDialog);
                break;
        }
    }

    /// <summary>
    /// 選択中のボタンの周りにバリアを配置する
    /// </summary>
    /// <param name="targetObject">ボタンを置いているダイアログオブジェクト</param>
    public void SetColliderBarrierEdge(GameObject targetObject)
    {
        if (targetObject == null)
        {
            return;
        }

        //ボタンオブジェクト
        Transform buttonObject = targetObject.transform.FindChild("button_next").FindChild("sprite_button");
        UISprite buttonSprite = buttonObject.GetComponent<UISprite>();

        //現在のピボット情報を記録
        UIWidget.Pivot checker = buttonSprite.pivot;

        //中央背景のバリア
        Transform centerPlane = _objBarrier[(int)BG.DIA_EDGE].transform.FindChild("center_Background");
        //上背景のバリア
        Transform topPlane = _objBarrier[(int)BG.DIA_EDGE].transform.FindChild("top_Background");
        //下背景のバリア
        Transform bottomPlane = _objBarrier[(int)BG.DIA_EDGE].transform.FindChild("bottom_Background");
        //左背景のバリア
        Transform leftPlane = _objBarrier[(int)BG.DIA_EDGE].transform.FindChild("left_Background");
        //右背景のバリア
        Transform rightPlane = _objBarrier[(int)BG.DIA_EDGE].transform.FindChild("right_Background");

        //ピボットを上に設定する
        buttonSprite.pivot = UIWidget.Pivot.Top;

        //上スペースにあたる背景バリアを表示する
        topPlane.transform.position = buttonObject.position;
        topPlane.transform.localScale = new Vector3((Screen.width + Mathf.Abs(topPlane.transform.localPosition.x)) * 2, Screen.height * 2, buttonObject.localScale.z);
        topPlane.GetComponent<UISprite>().alpha = 0.5f;

        //ピボットをデフォルトに戻す
        buttonSprite.pivot = checker;

        //ピボットを下に設定する
        buttonSprite.pivot = UIWidget.Pivot.Bottom;

        //下スペースにあたる背景バリアを表示する
        bottomPlane.transform.position = buttonObject.position;
        bottomPlane.transform.localScale = new Vector3((Screen.width + Mathf.Abs(bottomPlane.transform.localPosition.x)) * 2, Screen.height * 2, buttonObject.localScale.z);
        bottomPlane.GetComponent<UISprite>().alpha = 0.5f;

        //ピボットをデフォルトに戻す
        buttonSprite.pivot = checker;

        //ピボットを左上に設定する
        buttonSprite.pivot = UIWidget.Pivot.TopLeft;

        //左スペースにあたる背景バリアを表示する
        leftPlane.transform.position = buttonObject.position;
        leftPlane.transform.localScale = new Vector3(Screen.width * 2, buttonObject.localScale.y, buttonObject.localScale.z);
        leftPlane.GetComponent<UISprite>().alpha = 0.5f;

        //ピボットをデフォルトに戻す
        buttonSprite.pivot = checker;

        //ピボットを右上に設定する
        buttonSprite.pivot = UIWidget.Pivot.TopRight;

        //右スペースにあたる背景バリアを表示する
        rightPlane.transform.position = buttonObject.position;
        rightPlane.transform.localScale = new Vector3(Screen.width * 2, buttonObject.localScale.y, buttonObject.localScale.z);
        rightPlane.GetComponent<UISprite>().alpha = 0.5f;

        //ピボットをデフォルトに戻す
        buttonSprite.pivot = checker;

        //中央背景バリアはボタンに重ねて透明にする
        centerPlane.transform.position = buttonObject.position;
        centerPlane.transform.localScale = buttonObject.localScale;
        centerPlane.transform.GetComponent<UISprite>().alpha = 0f;
    }
    
    //キャラクターのアニメーションを初期化する
    private void InitCharacterAnimation()
    {
        _mouthAnime = _mouth.GetComponent<Animation>();
        _eyeAnime = _eye.GetComponent<Animation>();
        _eyeAnime.Stop("tutorial_eye");
        _mouthAnime.Stop("tutorial_mouth");
    }
    
    //キャラクターの目・口パクアニメーションを開始・終了する
    private void SetCharacterAnimation(bool isStart)
    {
        if (isStart)
        {
            //口パク開始
            _mouthAnime.wrapMode = WrapMode.Loop;
            _mouthAnime.Play("tutorial_mouth");
            mouthMoveTime = 5f;
            mouthMoveFlg = true;
        }
        else
        {
            _eyeAnime.Stop("tutorial_eye");
            _mouthAnime.Stop("tutorial_mouth");
        }
    }

    //チュートリアルテキストをセットする
    private void SetTutorialText()
    {
        //ダイアログの中のテキストオブジェクトを参照する
        Transform objText = _objNowDialog.transform.FindChild("window_text");
        if (objText == null)
        {
            return;
        }
        if (objText.FindChild("text_00") != null)
        {
            //特定ボタンで、固定のメッセージを実行する
            string messageText = _objNowDialog.name + "_text_00";
            objText.FindChild("text_00").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString(messageText);
        }
        if (objText.FindChild("text_01") != null)
        {
            //特定ボタンで、固定のメッセージを実行する
            string messageText = _objNowDialog.name + "_text_01";
            objText.FindChild("text_01").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString(messageText);
        }
        if (objText.FindChild("text_02") != null)
        {
            //特定ボタンで、固定のメッセージを実行する
            string messageText = _objNowDialog.name + "_text_02";
            objText.FindChild("text_02").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString(messageText);
        }
        
        //報酬表示Labelがアクティブなら
        if (objText.FindChild("text_reward") != null)
        {
            string settingText = string.Empty;

            //エンチャント石を獲得しているなら
            bool harfAdditional = false;
            if (_rewardEnchant > 0)
            {
                settingText = Share.get().dataTableManager.GetString("STONE_GRADE3") + " "
                            + Share.get().dataTableManager.GetString("GIFT_EXCESS_UPGRADE_STONE") + " : "
                            + _rewardEnchant.ToString();

                harfAdditional = true;
            }

            //進化石を獲得しているなら
            if (_rewardEvolution > 0)
            {
                if (harfAdditional)
                {
                    settingText += "\n";
                }
                settingText += Share.get().dataTableManager.GetString("STONE_GRADE3") + " "
                            + Share.get().dataTableManager.GetString("GIFT_EXCESS_EVOLUTION_STONE") + " : "
                            + _rewardEvolution.ToString();

                harfAdditional = true;
            }

            //クリスタルを獲得しているなら
            if (_rewardCrystal > 0)
            {
                if (harfAdditional)
                {
                    settingText += "\n";
                }
                settingText += Share.get().dataTableManager.GetString("HOME_08002_missionTest3") + " : "
                            + _rewardCrystal.ToString();
            }

            //テキストをセットする
            objText.FindChild("text_reward").GetComponent<UILabel>().text = settingText;
        }
    }

    //表示タイミングの遅延処理
    private IEnumerator ObjectEnableDelay(GameObject[] objs, bool isEnable, float delay)
    {
        yield return new WaitForSeconds(delay);

        for (int i = 0; i < objs.Length; ++i)
        {
            if (objs[i] != null)
            {
                objs[i].SetActive(isEnable);
            }
        }
        
    }

    //チュートリアルを終了する
    private void DestroyTutorial()
    {
        //キャラクターアニメーション停止
        _eyeAnime.Stop("tutorial_eye");
        _mouthAnime.Stop("tutorial_mouth");
        mouthMoveFlg = false;
        objEffect.SetActive(false);

        //消去トゥイーン
        TweenAlpha objAlpha = gameObject.GetComponent<TweenAlpha>();
        objAlpha.from = 1f;
        objAlpha.to = 0f;

        //親コントロールは0.4秒遅延
        TweenAlpha.Begin(gameObject, 0.4f, 0f);

        //ダイアログに消去アニメーションを再生
        _objNowDialog.animation["tutorial_window"].time = durationTime;
        _objNowDialog.animation["tutorial_window"].speed = -1f;
        _objNowDialog.animation.Play();
        StartCoroutine(ObjectEnableDelay(new GameObject[]{_objNowDialog}, false, durationTime));
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_009);

        //ダイアログ自身は0.4秒後に消去する
        Destroy(gameObject, 0.4f);
    }
    
    private void Update()
    {
        //口パク時間計測
        if (mouthMoveFlg)
        {
            mouthMoveTime -= Time.deltaTime;
            if (mouthMoveTime <= 0f)
            {
                mouthMoveFlg = false;
                _mouthAnime.wrapMode = WrapMode.Once;
            }
        }

        //ここでGAnalytics
        if(Share.get().save.loginType == 3 && Share.get().save.tutorialFlg == 1){
            GTokenAnalytics.startTutorialCompleteTracking();
        }
        if(_tutorialGamePhase < TUTORIAL_PHASE.STEP1_0){
            UpdateTutorialPhaseStep0();
        }else if(TUTORIAL_PHASE.STEP1_0 <= _tutorialGamePhase && _tutorialGamePhase < TUTORIAL_PHASE.STEP3_0){
            UpdateTutorialPhaseStep1();
        }else if(TUTORIAL_PHASE.STEP3_0 <= _tutorialGamePhase && _tutorialGamePhase < TUTORIAL_PHASE.STEP5_0){
            UpdateTutorialPhaseStep3();
        }else if(TUTORIAL_PHASE.STEP5_0 <= _tutorialGamePhase && _tutorialGamePhase < TUTORIAL_PHASE.STEP7_0){
            UpdateTutorialPhaseStep5();
        }else if(TUTORIAL_PHASE.STEP7_0 <= _tutorialGamePhase && _tutorialGamePhase < TUTORIAL_PHASE.STEP8_0){
            UpdateTutorialPhaseStep7();
        }else if(TUTORIAL_PHASE.STEP8_0 <= _tutorialGamePhase && _tutorialGamePhase < TUTORIAL_PHASE.DIA_FRIEND){
            UpdateTutorialPhaseStep8();
        }
        
        #if UNITY_ANDROID
        if(Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
        {
            //Androidのbackキー対応
            backbuttonTutoIndex = 0;
            switch (_tutorialGamePhase)
            {
                case TUTORIAL_PHASE.DIA_FRIEND:
                    backbuttonTutoIndex = (int)TUTORIAL_MENU_OBJECT.STEP_FRIEND;
                    break;
                case TUTORIAL_PHASE.DIA_GACHA:
                    backbuttonTutoIndex = (int)TUTORIAL_MENU_OBJECT.STEP_GACHA;
                    break;
                case TUTORIAL_PHASE.DIA_MONSTER:
                    backbuttonTutoIndex = (int)TUTORIAL_MENU_OBJECT.STEP_MONSTER;
                    break;
                case TUTORIAL_PHASE.DIA_RACE:
                    backbuttonTutoIndex = (int)TUTORIAL_MENU_OBJECT.STEP_RACE;
                    break;
                case TUTORIAL_PHASE.DIA_SHOP:
                    backbuttonTutoIndex = (int)TUTORIAL_MENU_OBJECT.STEP_SHOP;
                    break;
            }
        }
        #endif

    }

    private void UpdateTutorialPhaseStep0()
    {
        if (_subStep == SUB_STEP.IDLE)
        {
            return;
        }

        switch (_tutorialGamePhase)
        {
            case TUTORIAL_PHASE.INIT:
                if(_subStep == SUB_STEP.INIT){
                    _objBarrier[(int)BG.DEFAULT].SetActive(true);
                    SetSubStep(SUB_STEP.NEXT);
                }else if (_subStep == SUB_STEP.NEXT){
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
            break;

            case TUTORIAL_PHASE.STEP0_0:
                if(_subStep == SUB_STEP.INIT){
                    int objNumber = GetTutorialObjectIntType();
                    SetActiveTutorialMenu(objNumber);
                    InitCharacterAnimation();
                    SetCharacterAnimation(true);
                    SetSubStep(SUB_STEP.IDLE);
                }else if (_subStep == SUB_STEP.NEXT){
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    SetCharacterAnimation(false);
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;
            
            case TUTORIAL_PHASE.STEP0_1:
                if(_subStep == SUB_STEP.INIT){
                    int objNumber = GetTutorialObjectIntType();
                    SetActiveTutorialMenu(objNumber);
                    SetCharacterAnimation(true);
                    SetSubStep(SUB_STEP.IDLE);
                }else if (_subStep == SUB_STEP.NEXT){
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    _chara.SetActive(false);
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;
            
            case TUTORIAL_PHASE.STEP0_2:
                if(_subStep == SUB_STEP.INIT){
                    int objNumber = GetTutorialObjectIntType();
                    SetActiveTutorialMenu(objNumber);
                    SetCharacterAnimation(true);
                    SetSubStep(SUB_STEP.IDLE);
                }else if (_subStep == SUB_STEP.NEXT){
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    Utility.tab().gameObject.SendMessage("monsterButton");
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;
            case TUTORIAL_PHASE.STEP0_3:
                if(_subStep == SUB_STEP.INIT){
                    int objNumber = GetTutorialObjectIntType();
                    SetActiveTutorialMenu(objNumber);
                    SetSubStep(SUB_STEP.IDLE);
                }else if (_subStep == SUB_STEP.NEXT){
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    GameObject hierarchy = Utility.monster().gameObject.transform.FindChild("TOP").gameObject;
                    GameObject sendObj = hierarchy.transform.FindChild("btn05_order").gameObject;
                    hierarchy.SendMessage("btn", sendObj);

                    //ボタンを押すと、ActivatorとIDのオブジェクトが一瞬見えて不自然だったので、前もって無効化しておく
                    GameObject win0Monster = Utility.monster().gameObject.transform.FindChild("ORDER").FindChild("Common").FindChild("win0").gameObject;
                    win0Monster.transform.FindChild("Card").FindChild("DropRoot0").GetComponent<TestDropRoot>()._enable = false;
                    win0Monster.transform.FindChild("Card").FindChild("DropRoot1").GetComponent<TestDropRoot>()._enable = false;
                    win0Monster.transform.FindChild("Card").FindChild("DropRoot2").GetComponent<TestDropRoot>()._enable = false;

                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;

            case TUTORIAL_PHASE.STEP0_4:
                if(_subStep == SUB_STEP.INIT){
                    _phaseTimer = Time.time;
                    SetSubStep(SUB_STEP.CONDITION1);
                }else if(_subStep == SUB_STEP.CONDITION1){
                    if(Time.time - _phaseTimer > durationTime + 0.335845f){
                        int objNumber = GetTutorialObjectIntType();
                        SetActiveTutorialMenu(objNumber);
                        SetColliderBariierEdgeCenter(false);
                        SetSubStep(SUB_STEP.CONDITION2);
                    }
                }else if(_subStep == SUB_STEP.CONDITION2){
                    if(Utility.monster().getPage(6).gameObject.GetComponent<Order>().getDeckSerialId(0,3) > 0){
                        SetSubStep(SUB_STEP.NEXT);
                    }
                }else if (_subStep == SUB_STEP.NEXT){
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;

            case TUTORIAL_PHASE.STEP0_5:
                if(_subStep == SUB_STEP.INIT){
                    int objNumber = GetTutorialObjectIntType();
                    SetActiveTutorialMenu(objNumber);
                    SetSubStep(SUB_STEP.IDLE);
                }else if (_subStep == SUB_STEP.CONDITION1){
                    NetUtility.sendTutorial(this.gameObject, "ResponseTutorialState", 2);
                    SetSubStep(SUB_STEP.IDLE);
                }else if (_subStep == SUB_STEP.NEXT){
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    Utility.tab().gameObject.SendMessage("raceButton");
                    Share.get().save.tutorialFlg = 3;
                    Share.get().file.save();
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;
        }
    }

    private void UpdateTutorialPhaseStep1()
    {
        if(_subStep == SUB_STEP.IDLE){
            return;
        }

        switch(_tutorialGamePhase)
        {
            //特殊系
            case TUTORIAL_PHASE.INIT:
                break;

            //レースボタン
            case TUTORIAL_PHASE.STEP1_0:
                if (_subStep == SUB_STEP.INIT)
                {
                    _chara.SetActive(false);
                    SetSubStep(SUB_STEP.CONDITION1);
                }
                else if (_subStep == SUB_STEP.CONDITION1)
                {
                    //ネットワークチェック
                    if(!Share.get().network.IsNetworkStart()){
                        int objNumber = GetTutorialObjectIntType();
                        SetActiveTutorialMenu(objNumber);
                        SetSubStep(SUB_STEP.IDLE);
                    }
                }
                else if (_subStep == SUB_STEP.NEXT)
                {
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    Utility.tab().gameObject.SendMessage("raceButton");
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;

            //ストーリー
            case TUTORIAL_PHASE.STEP1_1:
                if(_subStep == SUB_STEP.INIT)
                {
                    SetSubStep(SUB_STEP.CONDITION1);
                }
                else if(_subStep == SUB_STEP.CONDITION1)
                {
                    //ネットワークチェック
                    if(!Share.get().network.IsNetworkStart()){
                        int objNumber = GetTutorialObjectIntType();
                        SetActiveTutorialMenu(objNumber);
                        SetSubStep(SUB_STEP.IDLE);
                    }
                }
                else if(_subStep == SUB_STEP.NEXT)
                {
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    GameObject hierarchy = Utility.race().gameObject.transform.FindChild("HOME").gameObject;
                    GameObject sendObj = hierarchy.transform.FindChild("Button_Story").FindChild("btn_m").gameObject;
                    hierarchy.SendMessage("ButtonStory", sendObj);
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;

            //レースエリア1回目
            case TUTORIAL_PHASE.STEP1_2:
                if (_subStep == SUB_STEP.INIT)
                {
                    _phaseTimer = Time.time;
                    SetSubStep(SUB_STEP.CONDITION1);
                }
                else if (_subStep == SUB_STEP.CONDITION1)
                {
                    if (Time.time - _phaseTimer > durationTime + 0.335845f)
                    {
                        int objNumber = GetTutorialObjectIntType();
                        SetActiveTutorialMenu(objNumber);
                        SetSubStep(SUB_STEP.IDLE);
                    }
                }
                else if (_subStep == SUB_STEP.NEXT)
                {
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);

                    GameObject hierarchy = Utility.race().gameObject.transform.FindChild("MAP").gameObject;
                    GameObject sendObj = hierarchy.transform.FindChild("map01").FindChild("1").FindChild("01").gameObject;
                    hierarchy.SendMessage("area", sendObj);

                    if (Share.get().save.tutorialFlg <= 3)
                    {
                        SetTutorialPhase(TUTORIAL_PHASE.STEP1_3);
                    }
                    else if (Share.get().save.tutorialFlg <= 9)
                    {
                        SetTutorialPhase(TUTORIAL_PHASE.STEP1_4);
                    }
                    else if (Share.get().save.tutorialFlg <= 15)
                    {
                        SetTutorialPhase(TUTORIAL_PHASE.STEP1_5);
                    }

                    SetSubStep(SUB_STEP.INIT);
                }
                break;

            //レースエリア2回目
            case TUTORIAL_PHASE.STEP1_3:
            case TUTORIAL_PHASE.STEP1_4:
            case TUTORIAL_PHASE.STEP1_5:
                if (_subStep == SUB_STEP.INIT)
                {
                    _phaseTimer = Time.time;
                    SetSubStep(SUB_STEP.CONDITION1);
                }
                else if (_subStep == SUB_STEP.CONDITION1)
                {
                    if (Time.time - _phaseTimer > durationTime + 0.335845f)
                    {
                        int objNumber = GetTutorialObjectIntType();
                        SetActiveTutorialMenu(objNumber);
                        SetSubStep(SUB_STEP.IDLE);
                    }
                }
                else if (_subStep == SUB_STEP.NEXT)
                {
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);

                    //エリア1から3
                    int areaNumber = (int)_tutorialGamePhase - 10;
                    GameObject hierarchy = Utility.race().gameObject.transform.FindChild("RACE").gameObject;
                    GameObject sendObj = hierarchy.transform.FindChild("race").FindChild("grid").FindChild("cell_0000000" + areaNumber.ToString()).gameObject;
                    hierarchy.SendMessage("cell", sendObj);

                    SetTutorialPhase(TUTORIAL_PHASE.STEP1_6);
                    SetSubStep(SUB_STEP.INIT);
                }
                break;

            //友達
            case TUTORIAL_PHASE.STEP1_6:
                if (_subStep == SUB_STEP.INIT)
                {
                    _phaseTimer = Time.time;
                    SetSubStep(SUB_STEP.CONDITION1);
                }
                else if (_subStep == SUB_STEP.CONDITION1)
                {
                    if (Time.time - _phaseTimer > durationTime + 0.335845f)
                    {
                        int objNumber = GetTutorialObjectIntType();
                        SetActiveTutorialMenu(objNumber);
                        SetSubStep(SUB_STEP.IDLE);
                    }
                }
                else if (_subStep == SUB_STEP.NEXT)
                {
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    GameObject hierarchy = Utility.race().gameObject.transform.FindChild("ORDER").gameObject;
                    GameObject sendObj = hierarchy.transform.FindChild("btn_supp").gameObject;
                    hierarchy.SendMessage("friendButton", sendObj);
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;

            //友達選択
            case TUTORIAL_PHASE.STEP1_7:
                if (_subStep == SUB_STEP.INIT)
                {
                    _phaseTimer = Time.time;
                    SetSubStep(SUB_STEP.CONDITION1);
                }
                else if (_subStep == SUB_STEP.CONDITION1)
                {
                    if (Time.time - _phaseTimer > durationTime + 0.335845f)
                    {
                        //ネットワークチェック
                        if(!Share.get().network.IsNetworkStart()){
                            int objNumber = GetTutorialObjectIntType();
                            SetActiveTutorialMenu(objNumber);
                            SetSubStep(SUB_STEP.IDLE);
                        }
                    }
                }
                else if (_subStep == SUB_STEP.NEXT)
                {
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);

                    //友達をチュートリアル用ボスに指定する
                    GameObject sendObj = null;
                    GameObject hierarchy = Utility.race().gameObject.transform.FindChild("FRIEND").gameObject;
                    UIGrid grid = hierarchy.transform.FindChild("friend").FindChild("grid").GetComponent<UIGrid>();
                    for (int i = 0; i < grid.transform.childCount; i++)
                    {
                        Transform masterTransform = grid.transform.GetChild(i);
                        if (masterTransform != null && masterTransform.gameObject.name != "win0")
                        {
                            if (masterTransform.localPosition.y == 0)
                            {
                                sendObj = masterTransform.gameObject;
                                break;
                            }
                        }
                    }
                    hierarchy.SendMessage("cell", sendObj);

                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;

            //確認
            case TUTORIAL_PHASE.STEP1_8:
                if (_subStep == SUB_STEP.INIT)
                {
                    _phaseTimer = Time.time;
                    SetSubStep(SUB_STEP.CONDITION1);
                }
                else if (_subStep == SUB_STEP.CONDITION1)
                {
                    if (Time.time - _phaseTimer > durationTime + 0.335845f)
                    {
                        int objNumber = GetTutorialObjectIntType();
                        SetActiveTutorialMenu(objNumber);
                        SetSubStep(SUB_STEP.IDLE);
                    }
                }
                else if (_subStep == SUB_STEP.NEXT)
                {
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    GameObject hierarchy = Utility.race().gameObject.transform.FindChild("CONFIRM").gameObject;
                    GameObject sendObj = hierarchy.transform.FindChild("btn_ok").gameObject;
                    hierarchy.SendMessage("okButton", sendObj);
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;

            //STEP1_9　――　ボタンが出るまで待つ
            case TUTORIAL_PHASE.STEP1_9:
                if(_subStep == SUB_STEP.INIT){
                    for(int i = 0; i < _objBarrier.Length; i++){
                        _objBarrier[i].SetActive(false);
                    }
                    _tempGameObject = Utility.race().transform.FindChild("Deck").gameObject;
                    SetSubStep(SUB_STEP.CONDITION1);
                }else if(_subStep == SUB_STEP.CONDITION1){
                    if(_tempGameObject.GetComponent<MenuRace_start>().nowPhase == MenuRace_start.PHASE.SERIF_OUT){
                        SetColliderBarrier(_tutorialGamePhase);
                        _objBarrier[(int)BG.DEFAULT].transform.FindChild("Background").GetComponent<UISprite>().alpha = 0f;
                        SetSubStep(SUB_STEP.CONDITION2);
                    }
                }else if(_subStep == SUB_STEP.CONDITION2){
                    if(_tempGameObject.GetComponent<MenuRace_start>().nowPhase == MenuRace_start.PHASE.CARD_SELECT){
                        _tempGameObject = null;
                        SetSubStep(SUB_STEP.NEXT);
                    }
                }else if(_subStep == SUB_STEP.NEXT){
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
            break;

            //カード選択
            case TUTORIAL_PHASE.STEP1_10:
                if(_subStep == SUB_STEP.INIT)
                {
                    _phaseTimer = Time.time;
                    SetSubStep(SUB_STEP.CONDITION1);
                }
                else if(_subStep == SUB_STEP.CONDITION1)
                {
                    if(Time.time - _phaseTimer > durationTime + 0.335845f){
                        _objBarrier[(int)BG.DEFAULT].transform.FindChild("Background").GetComponent<UISprite>().alpha = 0.5f;
                        int objNumber = GetTutorialObjectIntType();
                        SetActiveTutorialMenu(objNumber);
                        SetSubStep(SUB_STEP.IDLE);
                    }
                }
                else if(_subStep == SUB_STEP.NEXT)
                {
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    GameObject hierarchy = Utility.race().gameObject.transform.FindChild("Deck").gameObject;
                    GameObject sendObj = hierarchy.transform.FindChild("CommonP").FindChild("Card").FindChild("Change_00").gameObject;
                    hierarchy.SendMessage("EventSelectCard", sendObj, SendMessageOptions.DontRequireReceiver);
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;

            //スタートボタン有効化
            case TUTORIAL_PHASE.STEP1_11:
                if(_subStep == SUB_STEP.INIT){
                    int objNumber = GetTutorialObjectIntType();
                    SetActiveTutorialMenu(objNumber);
                    SetSubStep(SUB_STEP.CONDITION1);
                }
                else if(_subStep == SUB_STEP.NEXT)
                {
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    GameObject hierarchy = Utility.race().gameObject.transform.FindChild("Deck").gameObject;
                    GameObject sendObj = hierarchy.transform.FindChild("TextSignU").FindChild("btnCommon").gameObject;
                    hierarchy.SendMessage("EventStartBtn", sendObj);
                    SetSubStep(SUB_STEP.IDLE);

                    //この時点でフラグを進める。――レースが始動されないとフラグ書き換えができないので
                    switch(Share.get().save.tutorialFlg)
                    {
                        case 3:
                            Share.get().save.tutorialFlg = 4;
                            break;
                        case 9:
                            Share.get().save.tutorialFlg = 10;
                            break;
                        case 15:
                            Share.get().save.tutorialFlg = 16;
                            break;
                    }

                    for(int i = 0; i < _objBarrier.Length; i++){
                        _objBarrier[i].SetActive(false);
                    }
                }
                break;

            case TUTORIAL_PHASE.MAX:
                break;
            default:
                break;
        }
    }

    private void UpdateTutorialPhaseStep3()
    {
        if(_subStep == SUB_STEP.IDLE){
            return;
        }

        switch (_tutorialGamePhase)
        {
            //特殊系
            case TUTORIAL_PHASE.INIT:
                break;

            //モンスターボタン
            case TUTORIAL_PHASE.STEP3_0:
                if (_subStep == SUB_STEP.INIT){
                    int objNumber = GetTutorialObjectIntType();
                    SetActiveTutorialMenu(objNumber);
                    _chara.SetActive(false);
                    _objBarrier[(int)BG.DEFAULT].SetActive(false);
                    SetSubStep(SUB_STEP.IDLE);
                }else if (_subStep == SUB_STEP.NEXT){
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    Utility.tab().gameObject.SendMessage("monsterButton");
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;

            //強化
            case TUTORIAL_PHASE.STEP3_1:
                if (_subStep == SUB_STEP.INIT){
                    int objNumber = GetTutorialObjectIntType();
                    SetActiveTutorialMenu(objNumber);
                    SetSubStep(SUB_STEP.IDLE);
                }else if (_subStep == SUB_STEP.NEXT){
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    GameObject hierarchy = Utility.monster().gameObject.transform.FindChild("TOP").gameObject;
                    GameObject sendObj = hierarchy.transform.FindChild("btn00_kyouka").gameObject;
                    hierarchy.SendMessage("btn", sendObj);
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;

            case TUTORIAL_PHASE.STEP3_2:
                if (_subStep == SUB_STEP.INIT){
                    _phaseTimer = Time.time;
                    SetSubStep(SUB_STEP.CONDITION1);
                }else if(_subStep == SUB_STEP.CONDITION1){
                    if(Time.time - _phaseTimer > durationTime + 0.335845f){
                        int objNumber = GetTutorialObjectIntType();
                        SetActiveTutorialMenu(objNumber);
                        SetSubStep(SUB_STEP.IDLE);
                    }
                }else if (_subStep == SUB_STEP.NEXT){
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    GameObject hierarchy = Utility.monster().transform.FindChild("UPGRADE").FindChild("main_menu").gameObject;
                    GameObject sendObj = hierarchy.transform.FindChild("window_monster").FindChild("CardList").FindChild("cardPage0000").FindChild("DropRoot0000").FindChild("_card0000").gameObject;
                    hierarchy.SendMessage("NextUpgrade", sendObj);
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;

            case TUTORIAL_PHASE.STEP3_3:
                if (_subStep == SUB_STEP.INIT){
                    _phaseTimer = Time.time;
                    SetSubStep(SUB_STEP.CONDITION1);
                }else if(_subStep == SUB_STEP.CONDITION1){
                    if(Time.time - _phaseTimer > 0.267922f){
                        int objNumber = GetTutorialObjectIntType();
                        SetActiveTutorialMenu(objNumber);
                        SetSubStep(SUB_STEP.IDLE);
                    }
                }else if (_subStep == SUB_STEP.NEXT){
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    GameObject hierarchy = Utility.monster().transform.FindChild("UPGRADE").gameObject;
                    GameObject sendObj = hierarchy.transform.FindChild("upgrade_menu").FindChild("window_upgrade_info").FindChild("tab_upgrade_stone").FindChild("arrow_upgrade_stone1").FindChild("button_bronze_right").gameObject;
                    hierarchy.SendMessage("ButtonMaterialPress", sendObj);
                    hierarchy.SendMessage("ButtonMaterialRelease", sendObj);
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;

            case TUTORIAL_PHASE.STEP3_4:
                if (_subStep == SUB_STEP.INIT){
                    int objNumber = GetTutorialObjectIntType();
                    SetActiveTutorialMenu(objNumber);
                    SetSubStep(SUB_STEP.IDLE);
                }else if (_subStep == SUB_STEP.NEXT){
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    GameObject hierarchy = Utility.monster().transform.FindChild("UPGRADE").gameObject;
                    GameObject sendObj = hierarchy.transform.FindChild("upgrade_menu").FindChild("window_upgrade_info").FindChild("tab_upgrade_stone").FindChild("arrow_upgrade_stone1").FindChild("button_bronze_right").gameObject;
                    hierarchy.SendMessage("ButtonMaterialPress", sendObj);
                    hierarchy.SendMessage("ButtonMaterialRelease", sendObj);
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;

            case TUTORIAL_PHASE.STEP3_5:
                if (_subStep == SUB_STEP.INIT){
                    int objNumber = GetTutorialObjectIntType();
                    SetActiveTutorialMenu(objNumber);
                    SetSubStep(SUB_STEP.IDLE);
                }else if(_subStep == SUB_STEP.CONDITION1){
                    NetUtility.sendTutorial(this.gameObject, "ResponseTutorialState", 8);
                    GameObject hierarchy = Utility.monster().transform.FindChild("UPGRADE").gameObject;
                    GameObject sendObj = hierarchy.transform.FindChild("upgrade_menu").FindChild("window_upgrade_info").FindChild("button_upgrade").gameObject;
                    sendObj.collider.enabled = false;

                    RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);
                    SetSubStep(SUB_STEP.IDLE);
                }else if (_subStep == SUB_STEP.NEXT){
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);

                    //演出ステップ進ませる
                    _externalAnimationStep = 1;

                    GameObject hierarchy = Utility.monster().transform.FindChild("UPGRADE").gameObject;
                    GameObject sendObj = hierarchy.transform.FindChild("upgrade_menu").FindChild("window_upgrade_info").FindChild("button_upgrade").gameObject;
                    sendObj.collider.enabled = true;
                    hierarchy.SendMessage("ButtonUpGrade", sendObj);
                    
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;

            
            case TUTORIAL_PHASE.STEP3_6:
                if (_subStep == SUB_STEP.INIT){
                    _phaseTimer = Time.time;
                    SetSubStep(SUB_STEP.CONDITION1);
                }else if(_subStep == SUB_STEP.CONDITION1){
                    //挿絵演出が終わったら
                    if(Time.time - _phaseTimer > 1f && _externalAnimationStep == 2){
                        _externalAnimationStep = 0;
                        int objNumber = GetTutorialObjectIntType();
                        SetActiveTutorialMenu(objNumber);
                        SetSubStep(SUB_STEP.IDLE);
                    }
                }else if (_subStep == SUB_STEP.NEXT){
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    Share.get().save.tutorialFlg = 9;
                    Share.get().file.save();
                    SetTutorialPhase(TUTORIAL_PHASE.STEP1_0);
                    SetSubStep(SUB_STEP.INIT);
                }
                break;
        }
    }

    private void UpdateTutorialPhaseStep5(){

        if(_subStep == SUB_STEP.IDLE){
            return;
        }

        switch(_tutorialGamePhase){
            //特殊系
            case TUTORIAL_PHASE.INIT:
                break;

            case TUTORIAL_PHASE.STEP5_0:
                if (_subStep == SUB_STEP.INIT){
                    int objNumber = GetTutorialObjectIntType();
                    SetActiveTutorialMenu(objNumber);
                    _chara.SetActive(false);
                    _objBarrier[(int)BG.DEFAULT].SetActive(false);
                    SetSubStep(SUB_STEP.IDLE);
                }else if (_subStep == SUB_STEP.NEXT){
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    Utility.tab().gameObject.SendMessage("monsterButton");
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;

            case TUTORIAL_PHASE.STEP5_1:
                if (_subStep == SUB_STEP.INIT){
                    int objNumber = GetTutorialObjectIntType();
                    SetActiveTutorialMenu(objNumber);
                    SetSubStep(SUB_STEP.IDLE);
                }else if (_subStep == SUB_STEP.NEXT){
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    GameObject hierarchy = Utility.monster().gameObject.transform.FindChild("TOP").gameObject;
                    GameObject sendObj = hierarchy.transform.FindChild("btn01_sinka").gameObject;
                    hierarchy.SendMessage("btn", sendObj);
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;

            case TUTORIAL_PHASE.STEP5_2:
                if (_subStep == SUB_STEP.INIT){
                    _phaseTimer = Time.time;
                    SetSubStep(SUB_STEP.CONDITION1);
                }else if(_subStep == SUB_STEP.CONDITION1){
                    if(Time.time - _phaseTimer > durationTime + 0.335845f){
                        int objNumber = GetTutorialObjectIntType();
                        SetActiveTutorialMenu(objNumber);
                        SetSubStep(SUB_STEP.IDLE);
                    }
                }else if (_subStep == SUB_STEP.NEXT){
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    GameObject hierarchy = Utility.monster().transform.FindChild("EVOLUTION").FindChild("main_menu").gameObject;
                    GameObject sendObj = hierarchy.transform.FindChild("window_monster").FindChild("CardList").FindChild("cardPage0000").FindChild("DropRoot0000").FindChild("_card0000").gameObject;
                    hierarchy.SendMessage("NextEvolution", sendObj);
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;

            case TUTORIAL_PHASE.STEP5_3:
                if (_subStep == SUB_STEP.INIT){
                    _phaseTimer = Time.time;
                    SetSubStep(SUB_STEP.CONDITION1);
                }else if(_subStep == SUB_STEP.CONDITION1){
                    if(Time.time - _phaseTimer > 0.267922f){
                        int objNumber = GetTutorialObjectIntType();
                        SetActiveTutorialMenu(objNumber);
                        SetSubStep(SUB_STEP.IDLE);
                    }
                }else if (_subStep == SUB_STEP.NEXT){
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;

            case TUTORIAL_PHASE.STEP5_4:
                if (_subStep == SUB_STEP.INIT){
                    int objNumber = GetTutorialObjectIntType();
                    SetActiveTutorialMenu(objNumber);
                    SetSubStep(SUB_STEP.IDLE);
                }else if(_subStep == SUB_STEP.CONDITION1){
                    NetUtility.sendTutorial(this.gameObject, "ResponseTutorialState", 14);
                    GameObject hierarchy = Utility.monster().transform.FindChild("EVOLUTION").gameObject;
                    GameObject sendObj = hierarchy.transform.FindChild("evolution_menu").FindChild("button_evolution").gameObject;
                    sendObj.collider.enabled = false;

                    RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);
                    SetSubStep(SUB_STEP.IDLE);
                }else if (_subStep == SUB_STEP.NEXT){
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    
                    GameObject hierarchy = Utility.monster().transform.FindChild("EVOLUTION").gameObject;
                    GameObject sendObj = hierarchy.transform.FindChild("evolution_menu").FindChild("button_evolution").gameObject;
                    sendObj.collider.enabled = true;
                    hierarchy.SendMessage("ButtonEvolution", sendObj);
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                    
                }
                break;

            case TUTORIAL_PHASE.STEP5_5:
                if (_subStep == SUB_STEP.INIT){
                    _phaseTimer = Time.time;
                    SetSubStep(SUB_STEP.CONDITION1);
                }else if(_subStep == SUB_STEP.CONDITION1){
                    //進化演出終了まで待つ
                    if(Time.time - _phaseTimer > 1f && _externalAnimationStep == 2){
                        _externalAnimationStep = 0;
                        int objNumber = GetTutorialObjectIntType();
                        SetActiveTutorialMenu(objNumber);
                        SetSubStep(SUB_STEP.IDLE);
                    }
                }else if (_subStep == SUB_STEP.NEXT){
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);

                    Share.get().save.tutorialFlg = 15;
                    Share.get().file.save();
                    SetTutorialPhase(TUTORIAL_PHASE.STEP1_0);
                    SetSubStep(SUB_STEP.INIT);
                }
                break;
        }

    }

    private void UpdateTutorialPhaseStep7()
    {
        if(_subStep == SUB_STEP.IDLE){
            return;
        }

        switch(_tutorialGamePhase)
        {
            //特殊系
            case TUTORIAL_PHASE.INIT:
                break;

            case TUTORIAL_PHASE.STEP7_0:
                if(_subStep == SUB_STEP.INIT)
                {
                    _chara.SetActive(false);
                    _objBarrier[(int)BG.DEFAULT].SetActive(false);
                    int objNumber = GetTutorialObjectIntType();
                    SetActiveTutorialMenu(objNumber);
                    SetSubStep(SUB_STEP.IDLE);
                }
                else if(_subStep == SUB_STEP.NEXT)
                {
                    GameObject hierarchy = Utility.race().gameObject.transform.FindChild("Deck").gameObject;
                    GameObject sendObj = hierarchy.transform.FindChild("SkipCollider").gameObject;
                    if(hierarchy.GetComponent<MenuRace_start>().nowPhase == MenuRace_start.PHASE.RESULT_MOVE)
                    {
                        SetCloseTutorialMenu((int)TUTORIAL_MENU_OBJECT.STEP7_0);

                        hierarchy.SendMessage("EventSkip");
                        SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                        SetSubStep(SUB_STEP.INIT);
                    }
                    else
                    {
                        //ボタンを有効化する、リザルトまで時間が必要なのでここで指定する
                        _objNowDialog.transform.FindChild("button_next").gameObject.collider.enabled = true;
                        SetSubStep(SUB_STEP.IDLE);
                    }
                }
                break;
            
            //獲得アイテム（累計表示）
            case TUTORIAL_PHASE.STEP7_1:
                if(_subStep == SUB_STEP.INIT)
                {
                    _phaseTimer = Time.time;
                    SetSubStep(SUB_STEP.CONDITION1);
                }
                else if(_subStep == SUB_STEP.CONDITION1)
                {
                    //画面表示後、4.8秒経過 かつ Dialog_clearbonusが表示された
                    //picture_white1,2,3,4の順で流れて、約4.8秒で消える
                    if(Time.time - _phaseTimer > 4.8f && GameObject.Find("Dialog_clearbonus") != null && GameObject.Find("Dialog_clearbonus").activeSelf)
                    {
                        int objNumber = GetTutorialObjectIntType();
                        SetActiveTutorialMenu(objNumber);
                        SetSubStep(SUB_STEP.IDLE);
                    }
                }
                else if(_subStep == SUB_STEP.NEXT)
                {
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    //raceだと意味がないから
                    GameObject hierarchy = Utility.race().transform.FindChild("RESULT_normal").gameObject;
                    GameObject sendObj = GameObject.Find("Dialog_clearbonus").transform.FindChild("btn_left").gameObject;
                    if (sendObj != null)
                    {
                        hierarchy.gameObject.GetComponent<MenuRace_result>().SendMessage("dialogButton", sendObj);
                    }
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;
            
            //宝箱１
            case TUTORIAL_PHASE.STEP7_2:
                if(_subStep == SUB_STEP.INIT)
                {
                    SetSubStep(SUB_STEP.CONDITION1);
                }
                else if(_subStep == SUB_STEP.CONDITION1)
                {
                    //アニメーション終了
                    if(!Utility.race().transform.FindChild("RESULT_normal").FindChild("btn_open").GetComponent<Animation>().isPlaying)
                    {
                        int objNumber = GetTutorialObjectIntType();
                        SetActiveTutorialMenu(objNumber);
                        SetSubStep(SUB_STEP.IDLE);
                    }
                }
                else if(_subStep == SUB_STEP.NEXT)
                {
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);

                    GameObject setGameObject = Utility.race().transform.FindChild("RESULT_normal").gameObject;
                    GameObject sendObj = setGameObject.transform.FindChild("btn_open").gameObject;
                    setGameObject.GetComponent<MenuRace_result>().SendMessage("open2Button", sendObj);
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;
            
            //モンスター獲得演出
            case TUTORIAL_PHASE.STEP7_3:
                if(_subStep == SUB_STEP.INIT)
                {
                    _phaseTimer = Time.time;
                    SetSubStep(SUB_STEP.CONDITION1);
                }
                else if(_subStep == SUB_STEP.CONDITION1)
                {
                    //アニメーションが終わって約0.4秒たっていたら
                    if(Time.time - _phaseTimer > 0.4f)
                    {
                        int objNumber = GetTutorialObjectIntType();
                        SetActiveTutorialMenu(objNumber);
                        SetSubStep(SUB_STEP.IDLE);
                    }
                }
                else if(_subStep == SUB_STEP.NEXT)
                {
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);

                    Utility.race().transform.FindChild("RESULT_normal").SendMessage("dialogFriendButton", Utility.dialog().ok());
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;
            
            //フレンド獲得演出
            case TUTORIAL_PHASE.STEP7_4:
                if(_subStep == SUB_STEP.INIT)
                {
                    _phaseTimer = Time.time;
                    SetSubStep(SUB_STEP.CONDITION1);
                }
                else if(_subStep == SUB_STEP.CONDITION1)
                {
                    //アニメーションが終わって1.2秒たっていたら
                    if(Time.time - _phaseTimer > 1.2f && !Share.get().network.IsNetworkStart())
                    {
                        if (Utility.dialog() != null && Utility.dialog().isOpen())
                        {
                            int objNumber = GetTutorialObjectIntType();
                            SetActiveTutorialMenu(objNumber);
                            SetSubStep(SUB_STEP.IDLE);
                            Utility.dialog().transform.FindChild("btn_left").GetComponent<BoxCollider>().enabled = false;
                        }
                    }
                    else if (Utility.dialog() != null)
                    {
                        Utility.dialog().transform.FindChild("btn_left").GetComponent<BoxCollider>().enabled = false;
                    }
                }
                else if(_subStep == SUB_STEP.NEXT)
                {
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    
                    //リザルト関数のdialogFriendButtonが参照して、最後はfriendButtonを呼ぶので、フレンドのダイアログが中身はすっからかんで表示されるが、確定演出の後には消えるのでＯＫとする
                    Utility.race().transform.FindChild("RESULT_normal").SendMessage("dialogButton", Utility.dialog().ok());
                    SetTutorialPhase((TUTORIAL_PHASE)((int)_tutorialGamePhase + 1));
                    SetSubStep(SUB_STEP.INIT);
                }
                break;

            //宝箱獲得演出終了
            case TUTORIAL_PHASE.STEP7_5:
                if(_subStep == SUB_STEP.INIT)
                {
                    int objNumber = GetTutorialObjectIntType();
                    SetActiveTutorialMenu(objNumber);
                    SetSubStep(SUB_STEP.IDLE);
                }
                else if(_subStep == SUB_STEP.NEXT)
                {
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);

                    switch(Share.get().save.tutorialFlg){
                        case 100:
                            SetTutorialPhase(TUTORIAL_PHASE.STEP_END);
                            break;
                        case 6:
                            //STEP3 【強化】へ移行する
                            Share.get().save.tutorialFlg = 7;
                            SetTutorialPhase(TUTORIAL_PHASE.STEP3_0);
                            break;
                        case 12:
                            //STEP5 【進化】へ移行する
                            Share.get().save.tutorialFlg = 13;
                            SetTutorialPhase(TUTORIAL_PHASE.STEP5_0);
                            break;
                        case 18:
                            //STEP8 【限界突破】へ移行する
                            Share.get().save.tutorialFlg = 19;
                            SetTutorialPhase(TUTORIAL_PHASE.STEP8_0);
                            break;
                        default:

                            break;
                    }
                    SetSubStep(SUB_STEP.INIT);
                }
                break;
            default:
                break;
        }
    }

    private void UpdateTutorialPhaseStep8()
    {
        if(_subStep == SUB_STEP.IDLE){
            return;
        }

        switch(_tutorialGamePhase)
        {
            //特殊系
            case TUTORIAL_PHASE.INIT:
                break;

            case TUTORIAL_PHASE.STEP8_0:
                if(_subStep == SUB_STEP.INIT)
                {
                    _chara.SetActive(false);
                    _objBarrier[(int)BG.DEFAULT].SetActive(false);
                    _phaseTimer = Time.time;
                    SetSubStep(SUB_STEP.CONDITION1);
                }
                else if(_subStep == SUB_STEP.CONDITION1)
                {
                    if(Time.time - _phaseTimer > 0.25f){
                        //フラグをサーバ送信
                        NetUtility.sendTutorial(this.gameObject, "ResponseTutorialClear", 100);

                        //完了後、メンバーのフラグをリセットすると、オートコンプリートのチェックで毎回開始までしてしまうので、クリア時は引数で代用する
                        RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject, false);
                        RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);
                        SetSubStep(SUB_STEP.IDLE);
                    }
                }
                else if(_subStep == SUB_STEP.CONDITION2)
                {
                    int objNumber = GetTutorialObjectIntType();
                    SetActiveTutorialMenu(objNumber);
                    SetSubStep(SUB_STEP.IDLE);
                }
                else if(_subStep == SUB_STEP.NEXT)
                {
                    int objNumber = GetTutorialObjectIntType();
                    SetCloseTutorialMenu(objNumber);
                    //チュートリアルが終えた
                    SetTutorialPhase(TUTORIAL_PHASE.STEP_END);
                    SetSubStep(SUB_STEP.INIT);
                    Destroy(this.gameObject);
                    Utility.tab().gameObject.SendMessage("homeButton");
                }
                break;
        }
    }

    /////////////////////////////////
    //通信応答・ボタンイベント
    /////////////////////////////////
    private void ResponseTutorialState(){
        RaldanoNetwork network = Share.get().network;
        bool isError = false;
        if (network.getStatus() == 1){
            JSONObject json = new JSONObject(network.textUTF8());
            int code = NetUtility.getStatus(json);
            switch (code){
            case 0: // 成功
                Share.get().save.tutorialFlg = Share.get().save.tutorialFlg + 1;
                Share.get().file.save();
                SetSubStep(SUB_STEP.NEXT);
                Utility.dialog().close(string.Empty);
                break;

            case 22: // リトライ可能エラー
            default: // その他エラー
                Utility.dialog().close(string.Empty);
                Utility.dialog().open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_retry_yes"), this.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
                Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
                break;

            case 25: // セッションエラー
                Utility.dialog().close(string.Empty);
                //タッチバリアならダイアログを後ろに持っていこう！
                if (_dialog != null && _dialog.transform.parent.FindChild("sessionError_background") != null)
                {
                    _dialog.transform.parent.FindChild("sessionError_background").gameObject.SetActive(true);
                }
                Utility.dialog().open(string.Empty, Share.get().dataTableManager.GetString("SESSION_ERROR"), this.gameObject, "AppQuitButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
                Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
                break;
            }
        }else{
            isError = true;
        }

        if(isError){
            Utility.dialog().close(string.Empty);
            Utility.dialog().open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_retry_yes"), this.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
            Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
        }
    }

    private void ResponseTutorialClear(){
        RaldanoNetwork network = Share.get().network;
        bool isError = false;
        if (network.getStatus() == 1){
            JSONObject json = new JSONObject(network.textUTF8());
            int code = NetUtility.getStatus(json);
            switch (code){
            case 0: // 成功
                Share.get().save.tutorialFlg = 100;
                Share.get().file.save();
                SetSubStep(SUB_STEP.CONDITION2);
                Utility.dialog().close(string.Empty);

                if(Share.get().save.loginType == 3){
                    GTokenAnalytics.endTutorialCompleteTracking();
                }

                break;

            case 22: // リトライ可能エラー
            default: // その他エラー
                Utility.dialog().close(string.Empty);
                Utility.dialog().open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_retry_yes"), this.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
                Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
                break;

            case 25: // セッションエラー
                Utility.dialog().close(string.Empty);
                //タッチバリアならダイアログを後ろに持っていこう！
                if (_dialog != null && _dialog.transform.parent.FindChild("sessionError_background") != null)
                {
                    _dialog.transform.parent.FindChild("sessionError_background").gameObject.SetActive(true);
                }
                Utility.dialog().open(string.Empty, Share.get().dataTableManager.GetString("SESSION_ERROR"), this.gameObject, "AppQuitButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
                Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
                break;
            }
        }else{
            isError = true;
        }

        if(isError){
            Utility.dialog().close(string.Empty);
            Utility.dialog().open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_retry_yes"), this.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
            Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
        }
    }

    //通信リトライ：ステップを再送する
    private void dialogButton(GameObject obj)
    {
        Utility.dialog().close(string.Empty);
        SetSubStep(SUB_STEP.CONDITION1);
    }

    //セッションエラー：アプリ終了
    private void AppQuitButton(GameObject obj)
    {
        Application.Quit();
    }

    private void ButtonEventStep0(GameObject buttonObject)
    {
        //ボタンのコライダーを無効化する
        buttonObject.collider.enabled = false;
        
        
        switch(_tutorialGamePhase)
        {
            case TUTORIAL_PHASE.STEP0_5:
                SetSubStep(SUB_STEP.CONDITION1);
                break;
            default:
                SetSubStep(SUB_STEP.NEXT);
                break;
        }
    }

    private void ButtonEventStep1(GameObject buttonObject)
    {
        //ボタンのコライダーを無効化する
        buttonObject.collider.enabled = false;

        switch(_tutorialGamePhase)
        {
            default:
                SetSubStep(SUB_STEP.NEXT);
                break;
        }
    }

    private void ButtonEventStep3(GameObject buttonObject)
    {
        //ボタンのコライダーを無効化する
        buttonObject.collider.enabled = false;

        switch(_tutorialGamePhase)
        {
            case TUTORIAL_PHASE.STEP3_5:
                SetSubStep(SUB_STEP.CONDITION1);
                break;
            default:
                SetSubStep(SUB_STEP.NEXT);
                break;
        }
    }
    
    private void ButtonEventStep5(GameObject buttonObject)
    {
        //ボタンのコライダーを無効化する
        buttonObject.collider.enabled = false;

        switch(_tutorialGamePhase)
        {
            case TUTORIAL_PHASE.STEP5_4:
                SetSubStep(SUB_STEP.CONDITION1);
                break;
            default:
                SetSubStep(SUB_STEP.NEXT);
                break;
        }
    }

    private void ButtonEventStep7(GameObject buttonObject)
    {
        //ボタンのコライダーを無効化する
        buttonObject.collider.enabled = false;

        switch(_tutorialGamePhase)
        {
            default:
                SetSubStep(SUB_STEP.NEXT);
                break;
        }
    }

    private void ButtonEventStep8(GameObject buttonObject)
    {
        //ボタンのコライダーを無効化する
        buttonObject.collider.enabled = false;

        switch(_tutorialGamePhase)
        {
            default:
                SetSubStep(SUB_STEP.NEXT);
                break;
        }
    }
}
