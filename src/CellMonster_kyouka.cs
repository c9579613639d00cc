/*
 * Drives an enhancement screen cell made of NGUI widgets: awake binds each child widget by its
 * object name, the set methods write numbers into those widgets, and an experience bar animates
 * toward a target each frame. addExp computes the target fraction from the base stored by setExp.
 * Update moves the slider toward that target and, on arrival, calls setExp with base plus gain, so
 * the next addExp starts from the new total. setGold should run before setPrice, because setPrice
 * compares the price with the gold value already shown.
 */
using UnityEngine;

public class CellMonster_kyouka : BaseCell
{
    [HideInInspector]
    public UIButtonMessage leftBtn;

    [HideInInspector]
    public UIButtonMessage rightBtn;

    [HideInInspector]
    public AlignmentObject page;

    [HideInInspector]
    public NumberFont pageDeno;

    [HideInInspector]
    public NumberFont pageNume;

    [HideInInspector]
    public AlignmentObject exp;

    [HideInInspector]
    public NumberFont expDeno;

    [HideInInspector]
    public NumberFont expNume;

    [HideInInspector]
    public NumberFont speed;

    [HideInInspector]
    public NumberFont levelup;

    [HideInInspector]
    public NumberFont level;

    [HideInInspector]
    public NumberFont fontLevelMax;

    [HideInInspector]
    public NumberFont life;

    [HideInInspector]
    public NumberFont price;

    [HideInInspector]
    public NumberFont gold;

    [HideInInspector]
    public UIButtonMessage gouseiBtn;

    [HideInInspector]
    public UISlider expBar;

    [HideInInspector]
    public TestDropRoot dropRootKyouka;

    [HideInInspector]
    public UIImageButton imgBtn;

    /// <summary>
    /// Experience before the pending gain, its maximum, and the gain from the last addExp; setExp
    /// overwrites the first two and resetAdd clears the third.
    /// </summary>
    int _baseExp;
    int _baseMaxExp;
    int _add;
	
    /// <summary>
    /// _update runs the bar animation, _flag picks its direction (true raises, false lowers) and
    /// _sliderValue is the stopping fraction, kept within 0..1.
    /// </summary>
    bool _update;
    bool _flag;
    float _sliderValue;

    private GameObject objLvMax;

    public override void awake()
    {
		// Walks every descendant transform, the root included, and keeps components by object
		// name; a missing child leaves its field null and a repeated name keeps the last match.
		// The child named exp must exist, because setExpBarReset below writes to its slider.
		foreach (Transform g in gameObject.GetComponentsInChildren<Transform>())
        {
            switch (g.name)
            {
                case "page_yaji_l":  leftBtn = g.gameObject.GetComponent<UIButtonMessage>(); break;
                case "page_yaji_r":  rightBtn = g.gameObject.GetComponent<UIButtonMessage>(); break;
                case "num_page":  page = g.gameObject.GetComponent<AlignmentObject>(); break;
                case "num_page_deno":  pageDeno = g.gameObject.GetComponent<NumberFont>(); break;
                case "num_page_nume": pageNume = g.gameObject.GetComponent<NumberFont>(); break;
                case "num_exp":  exp = g.gameObject.GetComponent<AlignmentObject>(); break;
                case "num_exp_deno":  expDeno = g.gameObject.GetComponent<NumberFont>(); break;
                case "num_exp_nume":  expNume = g.gameObject.GetComponent<NumberFont>(); break;
                case "num_SPEED":  speed = g.gameObject.GetComponent<NumberFont>(); break;
                case "num_lvup":  levelup = g.gameObject.GetComponent<NumberFont>(); break;
                case "num_LV":  level = g.gameObject.GetComponent<NumberFont>(); break;
                case "num_MAXLV": fontLevelMax = g.gameObject.GetComponent<NumberFont>(); break;
                case "num_FIELD":  life = g.gameObject.GetComponent<NumberFont>(); break;
                case "num_gold_need":  price = g.gameObject.GetComponent<NumberFont>(); break;
                case "num_gold_now":  gold = g.gameObject.GetComponent<NumberFont>(); break;
                case "btn_kyouka":
                    gouseiBtn = g.gameObject.GetComponent<UIButtonMessage>();
                    imgBtn = g.gameObject.GetComponent<UIImageButton>();
                    break;
                case "exp": expBar = g.gameObject.GetComponent<UISlider>(); break;
                case "DropRootKyouka": dropRootKyouka = g.gameObject.GetComponent<TestDropRoot>(); break;
                case "num_MAX": objLvMax = g.gameObject;    break;
            }
        }
        _baseExp = 0;
        _baseMaxExp = 0;
        _add = 0;
        setExpBarReset();
    }

	

    /// <summary>
    /// Steps 0.02 per frame up or 0.03 down, so speed follows frame rate; on reaching or passing
    /// the target it snaps there, commits the gain through setExp and stops.
    /// </summary>
    void Update()
    {
        if (_update)
        {
            if (_flag)
            {
                expBar.sliderValue += 0.02f;
                if (expBar.sliderValue >= _sliderValue)
                {
                    expBar.sliderValue = _sliderValue;
                    setExp(_baseExp + _add, _baseMaxExp);
                    _update = false;
                }
            }
            else
            {
                expBar.sliderValue -= 0.03f;
                if (expBar.sliderValue <= _sliderValue)
                {
                    expBar.sliderValue = _sliderValue;
                    setExp(_baseExp + _add, _baseMaxExp);
                    _update = false;
                }
            }
        }
    }

    /// <summary>
    /// Flashes the gold figure by replaying its TweenColor components when gold is below the price,
    /// else stops them and restores white: gold 500 with price 800 flashes, 800 with 800 does not.
    /// </summary>
    public void setPrice(int price)
    {
        this.price.SetValue(price);
        if (gold.Value < this.price.Value)
        {
            var tweenList = gold.GetComponentsInChildren<TweenColor>();
            foreach (var t in tweenList)
            {
                t.enabled = true;
                t.Reset();
                t.Play(true);
            }
        }
        else
        {
            var tweenList = gold.GetComponentsInChildren<TweenColor>();
            foreach (var t in tweenList)
            {
                t.enabled = false;
                t.color = Color.white;
            }
        }
    }

    public void setPage(int page, int max)
    {
        pageNume.SetValue(page);
        pageDeno.SetValue(max);
        
        this.page.DoAlignment();
    }

    public void setGold(int gold)
    {
        this.gold.SetValue(gold);
    }

    public void setLevelUp(bool active, int level)
    {
        RaldanoNGUIUtility.setActive(levelup.gameObject, active);
        if (active)
        {
            levelup.SetValue(level);
        }
    }
    
    public void setLevel(int level, int max)
    {
        // MAX replaces the number only when level equals max and is nonzero: 10 of 10 shows MAX, 9
        // of 10 shows 9, 0 of 0 shows 0.
        if (level != max || level == 0)
        {
            objLvMax.SetActive(false);
            this.level.gameObject.SetActive(true);
            this.level.SetValue(level);
        }
        else
        {
            objLvMax.SetActive(true);
            this.level.gameObject.SetActive(false);
        }

        fontLevelMax.SetValue(max);
    }

    public void setSpeed(int speed)
    {
        this.speed.SetValue(speed);
    }

    public void setLife(int life)
    {
        this.life.SetValue(life);
    }

    /// <summary>
    /// Stops any animation and empties the bar, but keeps the stored experience values for the next
    /// addExp.
    /// </summary>
    public void setExpBarReset()
    {
        _update = false;
        _flag = false;
        _sliderValue = 0.0f;
        expBar.sliderValue = 0.0f;
    }

    public void setExp(int v, int max)
    {
        expNume.SetValue(v);
        expDeno.SetValue(max);
        exp.DoAlignment();
        _baseExp = v;
        _baseMaxExp = max;
    }

    public void addExp(int exp)
    {
        // Replaces rather than adds to the pending gain; the numbers change only when Update
        // finishes.
        _add = exp;
        
        if (_baseMaxExp == 0)
        {
            _flag = false;
            _sliderValue = 0.0f;
        }
        else
        {
            // Direction comes from comparing the previous target with the bar's current position,
            // before the new target replaces it.
            _flag = _sliderValue > expBar.sliderValue ? false : true;
            // Base 30, gain 20, max 100 gives 0.5; base 90 with the same gain gives 1.1, capped to
            // 1.0.
            _sliderValue = (float)(_baseExp + exp) / (float)_baseMaxExp;
            if (_sliderValue >= 1.0f) _sliderValue = 1.0f;
        }

        _update = true;
    }

    /// <summary>
    /// If called while the bar is still moving, the finishing setExp commits only the base.
    /// </summary>
    public void resetAdd()
    {
        _add = 0;
    }
}
