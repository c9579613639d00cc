// Scene Menu, Home tab: MENU_HOME with its pages (home, mission, option, help) and the home page's news list and banners.
using UnityEngine;

public static partial class Host
{
	static partial void BuildMenuHome()
	{
		string m = MenuUI + "MENU_HOME/", p = m + "HOME/";
		// the post box's monster pages, cloned as the gifts need them
		for (int i = 0; i < 10; i++) Engine.Absent("page_" + i);
		var home = Add<MenuHome_home>(p.TrimEnd('/')).gameObject;
		// the page buttons: ButtonMove reads the name (btn_m: the mission block's title, to the mission page); the news block's
		// title is no button (ButtonCreate turns every button under "info" into a news row); the post box's button has no name
		// in the code
		foreach (var b in new[] { "btn_option", "btn_help", "mission/btn_m" }) Button(p + b, home, "ButtonMove");
		Strict(p + "info/btn_m"); Strict(p + "info/btn_m/_title_info_label", typeof(UILabel));
		Button(p + "btn_post", home, "EventOpenInfo");
		Add<Scroll>(p + "info");
		Engine.Place(p + "info/sprite_new");
		Add<UIGrid>(p + "info/grid");
		// the news row as the scene has it (not a placeholder): a button whose own label is its child "text"
		Strict(p + "info/grid/btn_info", typeof(BaseCell), typeof(UIButtonMessage), typeof(BoxCollider)); Strict(p + "info/grid/btn_info/text", typeof(UILabel));
		Add<UIScrollBar>(p + "scr_info");
		Engine.Place(p + "mission/sprite_cleared");
		Banners(p + "EventsHeld");
		Banners(p + "BottomBanner");
		var ms = Add<MenuHome_mission>(m + "MISSION").gameObject;
		Button(m + "MISSION/btn_all", ms, "ButtonAll"); Button(m + "MISSION/btn_back", ms, "ButtonMove");
		// a mission row (prefab btn_mission): its RECEIVE button holds the mission id in Hidden
		InPrefab<UIButtonMessage>("prefab/btn_mission", "c01/btn_clear00"); InPrefab<UILabel>("prefab/btn_mission", "c01/btn_clear00/Hidden");
		var o = Add<MenuHome_option>(m + "OPTION");
		o._menuCoupon = Engine.Place(m + "OPTION/menu_coupon");
		Add<UIInput>(m + "OPTION/menu_coupon").label = Add<UILabel>(m + "OPTION/menu_coupon/input_coupon/label_coupon");
		var lang = Add<UIPopupList>(m + "OPTION/grid/language/popup");
		lang.eventReceiver = o.gameObject; lang.items.AddRange(new[] { "English", "한국어", "日本語", "中国(간체)", "中國(번체)", "ไทย", "Indonesia" });
		o.langPopupList = lang.gameObject;
		// each switch's on and off buttons (BgmOn, BgmOff, SeOn, ...), the coupon entry and the back button
		foreach (var n in new[] { "bgm", "se", "rec" })
			foreach (var on in new[] { "on", "off" })
			{
				Add<UISprite>(m + "OPTION/grid/" + n + "/btn_" + on + "/Background");
				Button(m + "OPTION/grid/" + n + "/btn_" + on, o.gameObject, char.ToUpper(n[0]) + n.Substring(1) + (on == "on" ? "On" : "Off"));
			}
		Button(m + "OPTION/grid/coupon", o.gameObject, "ButtonCouponRegister");
		Button(m + "OPTION/menu_coupon/button_ok", o.gameObject, "ButtonCouponRegisterOk"); Button(m + "OPTION/menu_coupon/button_cancel", o.gameObject, "ButtonCouponRegisterCancel");
		Button(m + "OPTION/btn_back", o.gameObject, "ButtonMove");
		var help = Add<MenuHome_help>(m + "HELP").gameObject;
		// the categories and their help buttons, 01-19 (the id is the name's last two digits); the back button
		foreach (var (n, from, to) in new[] { ("contents", 1, 13), ("currency", 14, 17), ("kihon", 18, 19) })
		{
			Button(m + "HELP/Category/btn_" + n, help, "ButtonCategory");
			Engine.Place(m + "HELP/Category_" + n + "/list/grid");
			for (int id = from; id <= to; id++) Button(m + $"HELP/Category_{n}/list/grid/btn_help{id:00}", help, "ButtonHelp");
		}
		Button(m + "HELP/btn_back", help, "ButtonMove");
		Add<MenuHome>(m.TrimEnd('/'));
		// the post box (prefab DialogHomeInfo): its tabs, a news row (cloned for each entry), RECEIVE ALL
		const string hi = Common.PATH_dialog_Info;
		var info = (GameObject)Resources.Load(hi);
		foreach (var (t, label) in new[] { ("btn_Info", "title_information_Label"), ("btn_Present", "title_present_Label") })
		{
			InPrefab<UIImageButton>(hi, "TabBtn/" + t); InPrefab<UILabel>(hi, "TabBtn/" + t + "/" + label);
			var b = InPrefab<UIButtonMessage>(hi, "TabBtn/" + t); b.target = info; b.functionName = "EventChangeTab";
		}
		InPrefab<UIDraggablePanel>(hi, "panel"); InPrefab<UIGrid>(hi, "panel/grid"); InPrefab<UILabel>(hi, "panel/grid/Base/Title");
		var row = InPrefab<UIButtonMessage>(hi, "panel/grid/Base"); row.target = info; row.functionName = "EventInfoOpen";
		InPrefab<UIButton>(hi, "btn_Accept"); InPrefab<UILabel>(hi, "btn_Accept/text_Accept");
		var all = InPrefab<UIButtonMessage>(hi, "btn_Accept"); all.target = info; all.functionName = "ReceiveAllItem";
		var close = InPrefab<UIButtonMessage>(hi, "receive_all_window/button_receive_close"); close.target = info; close.functionName = "ButtonReceiveAllClose";
		// the login-bonus card (prefab Dialog_LB): 30 stamps
		const string lb = "prefab/Dialog_LB";
		((GameObject)Resources.Load(lb)).GetComponent<DialogLogin>()._textureItemList = InPrefab<UITexture>(lb, "menu_attendance/item_list");
		InPrefab<TweenScale>(lb, "menu_attendance"); InPrefab<UIButtonMessage>(lb, "menu_attendance/btn_left");
		InPrefab<UISprite>(lb, "FadeOutLB"); InPrefab<BoxCollider>(lb, "FadeOutLB"); InPrefab<FadeOut>(lb, "FadeOutLB");
		for (int i = 0; i < 30; i++) InPrefab<UISprite>(lb, "menu_attendance/stempList/stemp" + i);
	}
}
