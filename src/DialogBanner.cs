/*
 * Scrollable notice dialog whose message can embed images written as <"url"> markers between
 * pieces of text. OpenDialog pops it in, wires the close button to the caller and passes the
 * message to AnalyzeText, which splits it into ordered text and image segments. CreateTexts reuses
 * or clones label and texture children for the segments, and SetPosittion stacks them from top to
 * bottom. Each image is fetched by a DownloadTextures coroutine that reruns the layout when it
 * arrives. After any layout, isUpdate makes the next Update reset the drag panel's position.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogBanner : MonoBehaviour
{
    public struct TEXT_DATA
    {
        public const int TYPE_TEXT = 0;
        public const int TYPE_IMG = 1;
        public string text;
        public int type;
    }

    /// <summary>
    /// labBase and texBase are the objects CreateTexts clones; their parents hold the reusable
    /// label and texture children.
    /// </summary>
    TweenScale _tweenScale = null;
    UIButtonMessage btnClose = null;
    UILabel labTitle = null;
    UILabel labBase = null;
    UITexture texBase = null;
    UIDraggablePanel dragPanel = null;

    /// <summary>
    /// Number of image segments in listTextData, counted by AnalyzeText.
    /// </summary>
    private int textureCount = 0;
    /// <summary>
    /// Set by SetPosittion and cleared by Update, so the panel reset runs once on the frame after
    /// each layout.
    /// </summary>
    private bool isUpdate = false;
    private List<TEXT_DATA> listTextData = new List<TEXT_DATA>();
    /// <summary>
    /// Segment objects in message order, which is the order SetPosittion stacks them in.
    /// </summary>
    private List<GameObject> listSortObj = new List<GameObject>();

    //オブジェクト生成
    void Awake()
    {
        btnClose = transform.Find("btn_Close").GetComponent<UIButtonMessage>();
        labTitle = transform.Find("Title").GetComponent<UILabel>();
        _tweenScale = RaldanoUtility.addComponentOnce<TweenScale>(gameObject);
        labBase = transform.Find("panel/Text/BaseText").GetComponent<UILabel>();
        texBase = transform.Find("panel/Texture/BaseTexture").GetComponent<UITexture>();
        dragPanel = transform.Find("panel").GetComponent<UIDraggablePanel>();

        textureCount = 0;

        InitText_DialogBanner();
        gameObject.SetActive(false);
    }

    void Update()
    {
        if(isUpdate == true)
        {
            dragPanel.ResetPosition();
            isUpdate = false;
        }
    }

    private void startScale(float duration, Vector3 from, Vector3 to, UITweener.Method tween, GameObject delegateObj, string methodName)
    {
        this.transform.localScale = from;
        TweenScale.Begin(this.gameObject, duration, to);
        _tweenScale.method = tween;
        _tweenScale.eventReceiver = delegateObj;
        _tweenScale.callWhenFinished = methodName;
    }

    /// <summary>
    /// Tween callback: colliders come on only after the pop-in completes, so nothing can be pressed
    /// while the dialog is scaling up.
    /// </summary>
    private void opened()
    {
        RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, true);
    }

    //閉じる
    public void close()
    {
        RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, false);
        startScale(0.3f, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0.001f, 0.001f, 1.0f), UITweener.Method.EaseInOut, gameObject, "closed");

        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_009);
    }
    /// <summary>
    /// Callback of the closing tween; it hides the dialog and the shared background.
    /// </summary>
    private void closed()
    {
        RaldanoHelper.setActive(gameObject, false);

        Utility.dialogBg(false);
    }

    // ダイアログオープン
    public void OpenDialog(string title, string message, GameObject delegete, string function)
    {
        gameObject.SetActive(true);
        startScale(0.2f, new Vector3(0.001f, 0.001f, 1.0f), new Vector3(1.0f, 1.0f, 1.0f), UITweener.Method.EaseIn, gameObject, "opened");

        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_008);

        // The close button's message goes to the caller's object and method, not to close here.
        btnClose.target = delegete;
        btnClose.functionName = function;

        labTitle.text = title;

        AnalyzeText(message);

        Utility.dialogBg(true);
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_008);
    }


    // テキスト初期化
    private void InitText_DialogBanner()
    {
        // btn_Close
        UILabel lab = gameObject.transform.FindChild("btn_Close_text_Label").GetComponent<UILabel>();
        lab.text = Share.get().dataTableManager.GetString("DIA_btn_text02");
    }

    // テキストデータ解析
    private void AnalyzeText(string text)
    {
        TEXT_DATA data;
        data.type = TEXT_DATA.TYPE_TEXT;

        listTextData.Clear();
        textureCount = 0;

        bool isAnalyze = true;
        while (isAnalyze == true)
        {
            int tagPos = text.IndexOf("<\"");

            if (tagPos != -1)
            {
                // 画像開始タグ発見
                data.text = text.Substring(0, tagPos);

                if (data.text != string.Empty)
                {
                    listTextData.Add(data);
                }

                // Skips the two-character opening marker.
                tagPos += 2;
                text = text.Substring(tagPos, text.Length - tagPos);

                tagPos = text.IndexOf("\">");

                if (tagPos != -1)
                {
                    // 画像終了タグ発見
                    data.type = TEXT_DATA.TYPE_IMG;
                    data.text = text.Substring(0, tagPos);

                    if (data.text != string.Empty)
                    {
                        listTextData.Add(data);
                        textureCount++;
                    }

                    // Reset so that the next piece is stored as text again.
                    data.type = TEXT_DATA.TYPE_TEXT;

                    tagPos += 2;
                    text = text.Substring(tagPos, text.Length - tagPos);
                }

            }
            else
            {
                // 通常テキスト
                data.text = text;

                if (data.text != string.Empty)
                {
                    listTextData.Add(data);
                }

                isAnalyze = false;
            }
        }

        CreateTexts();
    }

    // テキスト生成
    private void CreateTexts()
    {
        listSortObj.Clear();

        UnityEngine.Transform parentLabTr = labBase.transform.parent;
        int labChildCount = parentLabTr.childCount;
        // Text segments needed equal all segments minus the images.
        int labListCount = listTextData.Count - textureCount;
        if(labListCount < labChildCount)
        {
            // 使わないテキストは非表示
            for (int i = labListCount; i < labChildCount; ++i)
            {
                parentLabTr.GetChild(i).gameObject.SetActive(false);
            }
        }

        UnityEngine.Transform parentTexTr = texBase.transform.parent;
        int texChildCount = parentTexTr.childCount;
        int labCount = 0;
        int texCount = 0;
        int texListCount = textureCount;
        if (texListCount < texChildCount)
        {
            // 使わないテキストは非表示
            for (int i = texListCount; i < texChildCount; ++i)
            {
                parentTexTr.GetChild(i).gameObject.SetActive(false);
            }
        }

        int count = listTextData.Count;

        for (int i = 0; i < count; ++i)
        {
            TEXT_DATA data = listTextData[i];
            UnityEngine.Transform childTr;

            if (data.type == TEXT_DATA.TYPE_TEXT)
            {
                if(0 < labChildCount)
                {
                    // 既存の子供利用。
                    childTr = labBase.transform.parent.GetChild(labCount);
                    childTr.gameObject.SetActive(true);
                    labChildCount--;
                    labCount++;
                }
                else
                {
                    childTr = RaldanoUtility.clone(labBase.gameObject, labBase.transform.parent, false).transform;
                }
                childTr.GetComponent<UILabel>().text = data.text;
            }
            else
            {
                if (0 < texChildCount)
                {
                    childTr = texBase.transform.parent.GetChild(texCount);
                    childTr.gameObject.SetActive(true);
                    texChildCount--;
                    texCount++;
                }
                else
                {
                    childTr = RaldanoUtility.clone(texBase.gameObject, texBase.transform.parent, false).transform;
                }
                // Scale is reset before loading; MakePixelPerfect resizes the texture once its
                // download succeeds.
                childTr.localScale = UnityEngine.Vector3.one;
                StartCoroutine(DownloadTextures(data.text, childTr.GetComponent<UITexture>()));
            }
            // 名前登録
            childTr.name = string.Format("Text_{0:D3}", i);
            listSortObj.Add(childTr.gameObject);
        }

        SetPosittion();
    }
    /// <summary>
    /// Stacks each object downward from y 0, keeping its x and z. A label takes its line count
    /// times its scale, an image its y scale, and 10 is added between items. E.g. a 2-line label at
    /// scale 24 followed by an image puts the image at 0 - 48 - 10 = -58.
    /// </summary>
    private void SetPosittion()
    {
        Vector3 v;
        float pos = 0.0f;

        int count = listSortObj.Count;

        for(int i = 0; i < count; ++i)
        {
            GameObject childObj = listSortObj[i];

            // 文字位置設定
            v = childObj.transform.localPosition;
            v.y = pos;
            childObj.transform.localPosition = v;

            if (childObj.GetComponent<UILabel>() != null)
            {
                UILabel childLabel = childObj.GetComponent<UILabel>();
                pos -= childLabel.getLineCount() * childLabel.transform.localScale.y;
            }
            else
            {
                pos -= childObj.transform.localScale.y;
            }

            // 文字ごとの余白
            pos -= 10.0f;
        }

        isUpdate = true;
    }

    // 画像データダウンロード
    private System.Collections.IEnumerator DownloadTextures(string url, UITexture tex)
    {
        WWW www = new WWW(url);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            tex.mainTexture = www.texture;
            tex.MakePixelPerfect();
            SetPosittion();
        }
    }
}
