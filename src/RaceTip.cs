/*
 * Scrolls a cycle of guide tips right to left across the screen. Awake binds the "label_tip" label
 * and its position tween, reads timing from config, and hides the object in PVP. Each TipAnimation
 * pass loads the next tip, places the start and end points off-screen for that text's width, and
 * has the tween call TipRegen when done, which starts the next pass.
 */
using UnityEngine;

using System.Linq;

public class RaceTip : MonoBehaviour
{
    private int _stringIndex = 1;
    private UILabel _raceTip;
    private TweenPosition _raceTipText;
    private float _scrollSpeed;
    private float _regenTime;
    private float _startPosition;
    private float _endPosition;

    void Awake()
    {
        Transform[] _allChildTrans = this.gameObject.GetComponentsInChildren<Transform>();

        foreach (Transform t in _allChildTrans)
        {
            switch (t.name)
            {
                case "label_tip":
                    _raceTip = t.gameObject.GetComponent<UILabel>();
                    _raceTipText = t.gameObject.GetComponent<TweenPosition>();
                    break;
            }
        }

        InitData();
        InitPosition();

        if(Share.get().param.mainGame.isPVP)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
        }
    }

    void Start()
    {
        TipAnimation();
    }

    public void Refresh()
    {
        InitData();
        InitPosition();
        TipAnimation();
    }

    private void InitData()
    {
        _scrollSpeed = Share.get().dataTableManager.GetConfigData_Float("text_scroll_speed");
        _regenTime = Share.get().dataTableManager.GetConfigData_Float("text_regen_time");
        _stringIndex = 1;
        _raceTip.text = Share.get().dataTableManager.GetString("guide_text_scroll_" + 1);
    }

    private void InitPosition()
    {
        float _allTextWidth = _raceTip.relativeSize.x * _raceTip.font.size;
        // For a screen width of 800 and a text width of 200, start is 500 and end is -500, so the
        // text begins and ends fully off-screen.
        _startPosition = (float)Screen.width * 0.5f + _allTextWidth * 0.5f;
        _endPosition = -_startPosition;

        _raceTip.gameObject.transform.localPosition = new Vector3(_startPosition, 0, 0);
    }

    private void TipAnimation(float setDelay = 0f)
    {
        _raceTipText.Reset();

        // The index is incremented before loading, so after InitData the first tip shown is index
        // 2.
        _stringIndex++;
        _raceTip.text = Share.get().dataTableManager.GetString("guide_text_scroll_" + _stringIndex);
        // An empty string marks the end of the tip keys, so the cycle wraps back to index 1.
        if (_raceTip.text == string.Empty)
        {
            _stringIndex = 1;
            _raceTip.text = Share.get().dataTableManager.GetString("guide_text_scroll_" + _stringIndex);
        }

        // Recomputes the start and end points for the new text's width.
        InitPosition();
        _raceTip.gameObject.transform.localPosition = new Vector3(_startPosition, 0, -1f);

        _raceTipText.delay = _regenTime;
        _raceTipText.duration = _scrollSpeed;
        _raceTipText.from = new Vector3(_startPosition, -6, -1f);
        _raceTipText.to = new Vector3(_endPosition, -6, -1f);
        _raceTipText.method = UITweener.Method.Linear;

        _raceTipText.eventReceiver = this.gameObject;
        // The tween calls TipRegen by name on this object, and TipRegen runs this method again, so
        // the scrolling keeps looping.
        _raceTipText.callWhenFinished = "TipRegen";
    }

    private void TipRegen()
    {
        TipAnimation();
    }
}
