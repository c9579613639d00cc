using UnityEngine;
using System.Globalization;

/// <summary>
/// Shows a number with its child sprites, one character each, right-aligned; unused sprites are
/// hidden. A sprite is named prefix + character (digit, "colon" or "dot").
/// </summary>
public class NumberFont : MonoBehaviour
{
	public enum TIME
	{
		SEC,	// 秒のまま
		MS,		// 分:秒
	}

	public string prefix = null;	// スプライト名の頭（未設定なら最初の子から）

	private int _value;
	private UISprite[] _sprite;

	public int Value
	{
		get { return _value; }
		set { _value = value; draw(value.ToString(CultureInfo.InvariantCulture)); }
	}

	public void SetValue(int value)
	{
		Value = value;
	}

	/// <summary>sec in seconds; MS shows "m:ss", SEC the whole seconds.</summary>
	public void SetTimeValue(float sec, TIME type)
	{
		int s = (int)sec;
		_value = s;
		draw(type == TIME.MS ? (s / 60) + ":" + (s % 60).ToString("00") : s.ToString(CultureInfo.InvariantCulture));
	}

	/// <summary>Two decimals, e.g. 12.5 shows "12.50".</summary>
	public void SetDecimalValue(float value)
	{
		_value = (int)value;
		draw(value.ToString("0.00", CultureInfo.InvariantCulture));
	}

	private void draw(string str)
	{
		if (_sprite == null) {
			_sprite = GetComponentsInChildren<UISprite>();
		}
		if (prefix == null) {
			string name = _sprite.Length > 0 ? _sprite[0].spriteName : null;
			prefix = string.IsNullOrEmpty(name) ? "num_" : name.Substring(0, name.Length - 1);
		}
		for (int i = 0; i < _sprite.Length; i++) {
			int idx = str.Length - _sprite.Length + i;
			_sprite[i].enabled = idx >= 0;
			if (idx >= 0) {
				char c = str[idx];
				_sprite[i].spriteName = prefix + (c == ':' ? "colon" : c == '.' ? "dot" : c.ToString());
			}
		}
	}
}
