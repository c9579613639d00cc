// Scene Menu, Home tab: MENU_HOME with its pages (home, mission, option, help) and the home page's news list and banners.
using UnityEngine;

public static partial class Host
{
	static partial void BuildMenuHome()
	{
		string m = MenuUI + "MENU_HOME/", p = m + "HOME/";
		// the post box's monster pages, cloned as the gifts need them
		for (int i = 0; i < 10; i++) Engine.Absent("page_" + i);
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
		var ms = Add<MenuHome_mission>(m + "MISSION").gameObject;
		Button(m + "MISSION/btn_all", ms, "ButtonAll");
		// a mission row (prefab btn_mission): its RECEIVE button holds the mission id in Hidden
		InPrefab<UIButtonMessage>("prefab/btn_mission", "c01/btn_clear00"); InPrefab<UILabel>("prefab/btn_mission", "c01/btn_clear00/Hidden");
		var o = Add<MenuHome_option>(m + "OPTION");
		o._menuCoupon = Engine.Place(m + "OPTION/menu_coupon");
		Add<UIInput>(m + "OPTION/menu_coupon").label = Add<UILabel>(m + "OPTION/menu_coupon/input_coupon/label_coupon");
		o.langPopupList = Engine.Place(m + "OPTION/grid/language/popup");
		foreach (var n in new[] { "bgm", "se", "rec" }) { Add<UISprite>(m + "OPTION/grid/" + n + "/btn_on/Background"); Add<UISprite>(m + "OPTION/grid/" + n + "/btn_off/Background"); }
		Engine.Place(m + "OPTION/grid/coupon");
		var help = Add<MenuHome_help>(m + "HELP").gameObject;
		// the categories and some of their help buttons (the id is the name's last two digits)
		foreach (var (n, ids) in new[] { ("contents", new[] { "01", "07" }), ("currency", new[] { "14" }), ("kihon", new[] { "19" }) })
		{
			Button(m + "HELP/Category/btn_" + n, help, "ButtonCategory");
			Engine.Place(m + "HELP/Category_" + n + "/list/grid");
			foreach (var id in ids) Button(m + "HELP/Category_" + n + "/list/grid/btn_help" + id, help, "ButtonHelp");
		}
		Add<MenuHome>(m.TrimEnd('/'));
		// the login-bonus card (prefab Dialog_LB): 30 stamps
		const string lb = "prefab/Dialog_LB";
		((GameObject)Resources.Load(lb)).GetComponent<DialogLogin>()._textureItemList = InPrefab<UITexture>(lb, "menu_attendance/item_list");
		InPrefab<TweenScale>(lb, "menu_attendance"); InPrefab<UIButtonMessage>(lb, "menu_attendance/btn_left");
		InPrefab<UISprite>(lb, "FadeOutLB"); InPrefab<BoxCollider>(lb, "FadeOutLB"); InPrefab<FadeOut>(lb, "FadeOutLB");
		for (int i = 0; i < 30; i++) InPrefab<UISprite>(lb, "menu_attendance/stempList/stemp" + i);
	}
}
