/*
 * Drives the race start screen cell. awake caches the mode panel, mode button, map tween and arrow
 * buttons, hides the mode button, places the mode panel by the saved game mode and stores the map
 * tween's two configured colors. setMode then switches the button sprite, panel animation and map
 * color between easy mode (0) and normal mode (any other value), reusing the stored colors.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 원정 첫 화면 셀
/// </summary>
public class CellRace_root : BaseCell
{
	//--------------------------------------------------------
	//variable
	//--------------------------------------------------------
	private static Dictionary<string, int> rn = new Dictionary<string, int>
	{
		{"mode_easy", 0},
		{"ModeChange", 1},
		{"map_base", 2},
		{"map_yaji_l", 3},
		{"map_yaji_r", 4},
	};
	private GameObject objMode;
	
	/// <summary>
	/// This is the first child sprite of ModeChange, and setMode swaps its sprite name.
	/// </summary>
	private UISprite sprBtn;
	[HideInInspector]
	public UIButtonMessage imageBtn;
	[HideInInspector]
	public TweenColor mapBase;
	[HideInInspector]
	public UIButtonMessage leftBtn;
	[HideInInspector]
	public UIButtonMessage rightBtn;
	
	/// <summary>
	/// These keep the tween's configured from and to, copied in awake, because setMode overwrites
	/// mapBase.from and mapBase.to.
	/// </summary>
	private Color _easyColor;
	private Color _normalColor;
	//--------------------------------------------------------
	//Basic Unity Functions
	//--------------------------------------------------------
	public override void awake()
	{
		foreach (Transform tf in base.gameObject.GetComponentsInChildren<Transform>())
		{
			switch (tf.name)
			{
				case "mode_easy":
					objMode = tf.gameObject;
					break;
				case "ModeChange":
					imageBtn = tf.gameObject.GetComponent<UIButtonMessage>();
					break;
				case "map_base":
					mapBase = tf.gameObject.GetComponent<TweenColor>();
					break;
				case "map_yaji_l":
					leftBtn = tf.gameObject.GetComponent<UIButtonMessage>();
					break;
				case "map_yaji_r":
					rightBtn = tf.gameObject.GetComponent<UIButtonMessage>();
					break;
			}
		}
		
		sprBtn = imageBtn.transform.GetChild(0).GetComponent<UISprite>();

		imageBtn.gameObject.SetActive(false);

		// A y of -326 is the easy-mode resting position and -700 the normal one, and setMode
		// compares against the same values.
		if (Share.get().save.gameMode == 0)
		{
			Vector3 target = objMode.transform.localPosition;
			target.y = -326;
			objMode.transform.localPosition = target;
		}
		else
		{
			Vector3 target = objMode.transform.localPosition;
			target.y = -700;
			objMode.transform.localPosition = target;
		}
		
		_easyColor = mapBase.from;
		_normalColor = mapBase.to;
	}
	//--------------------------------------------------------
	//Public Functions
	//--------------------------------------------------------
	public void setMode(int mode)
	{
		if (mode == 0)
		{
			// 쉬움으로 전환.
			sprBtn.spriteName = "RACE_btn_mode_changeon";
			
			// 쉬움중엔 Idle, 노멀엔 out
			if (objMode.transform.localPosition.y != -326)
			{
				// The in animation plays only when the panel is not already at the easy position,
				// so a call while the panel sits there skips it.
				objMode.animation.Play("race_easyin");
			}
			
			mapBase.from = _easyColor;
			mapBase.to = _normalColor;
		}
		else
		{
			// 노말으로 전환.
			sprBtn.spriteName = "RACE_btn_mode_change";
			
			// 쉬움중엔 Idle, 노멀엔 out
			if (objMode.transform.localPosition.y != -700)
			{
				// The out animation plays only when the panel is not already at the normal
				// position of -700.
				objMode.animation.Play("race_easyout");
			}
			
			mapBase.from = _normalColor;
			mapBase.to = _easyColor;
		}
		
		// This starts a half-second color tween toward the color just stored in from: the easy
		// color for mode 0 and the normal color otherwise.
		TweenColor.Begin(mapBase.gameObject, 0.5f, mapBase.from);
	}
}
