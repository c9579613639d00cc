// Scene Menu, Home tab: MENU_HOME with its pages (home, mission, option, help) and the home page's news list and banners.
using UnityEngine;

public static partial class Host
{
	static partial void BuildMenuHome()
	{
		string m = MenuUI + "MENU_HOME/", p = m + "HOME/";
		Add<MenuHome_home>(p.TrimEnd('/'));
		Add<Scroll>(p + "info");
		Engine.Place(p + "info/sprite_new");
		Add<UIGrid>(p + "info/grid");
		Add<UILabel>(p + "info/grid/btn_info/text");
		Add<BaseCell>(p + "info/grid/btn_info");
		Add<UIScrollBar>(p + "scr_info");
		Engine.Place(p + "mission/sprite_cleared");
		Add<EventsHeld>(p + "EventsHeld");
		Add<EventsHeld>(p + "BottomBanner");
		Add<MenuHome_mission>(m + "MISSION");
		var o = Add<MenuHome_option>(m + "OPTION");
		o._menuCoupon = Engine.Place(m + "OPTION/menu_coupon");
		Add<UIInput>(m + "OPTION/menu_coupon");
		Add<UILabel>(m + "OPTION/menu_coupon/input_coupon/label_coupon");
		o.langPopupList = Engine.Place(m + "OPTION/grid/language/popup");
		foreach (var n in new[] { "bgm", "se", "rec" }) { Add<UISprite>(m + "OPTION/grid/" + n + "/btn_on/Background"); Add<UISprite>(m + "OPTION/grid/" + n + "/btn_off/Background"); }
		Engine.Place(m + "OPTION/grid/coupon");
		Add<MenuHome_help>(m + "HELP");
		foreach (var n in new[] { "contents", "currency", "kihon" }) Engine.Place(m + "HELP/Category_" + n + "/list/grid");
		Engine.Place(m + "HELP/Category");
		Add<MenuHome>(m.TrimEnd('/'));
		// the login-bonus card (prefab Dialog_LB): 30 stamps
		const string lb = "prefab/Dialog_LB";
		((GameObject)Resources.Load(lb)).GetComponent<DialogLogin>()._textureItemList = InPrefab<UITexture>(lb, "menu_attendance/item_list");
		InPrefab<TweenScale>(lb, "menu_attendance"); InPrefab<UIButtonMessage>(lb, "menu_attendance/btn_left");
		InPrefab<UISprite>(lb, "FadeOutLB"); InPrefab<BoxCollider>(lb, "FadeOutLB"); InPrefab<FadeOut>(lb, "FadeOutLB");
		for (int i = 0; i < 30; i++) InPrefab<UISprite>(lb, "menu_attendance/stempList/stemp" + i);
	}
}
