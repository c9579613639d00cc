// Scene Top: the title, the privacy/terms pages with their Agree button, the account dialog and the common dialog.
using UnityEngine;

public static partial class Host
{
	static partial void BuildTop()
	{
		const string ui = "UI Root (2D)/Camera/Anchor/UIPanel/";
		Engine.Absent("MENU_TAB");	// the menu's tab bar: Dialog looks for it (Utility.dialogBg)
		Add<Top>(ui + "TOP/top");
		PlatformTop();
		Engine.Place(ui + "TOP/top/eff_kira").SetActive(false);
		var privacy = Add<PrivacyManager>(ui + "Privacy");
		privacy.Back = Engine.Place(ui + "Privacy/Back");
		privacy.Back.AddComponent<UniWebView>();
		Button(ui + "Privacy/Agree", privacy.gameObject, "Agree");
		AddDialog<Dialog>(ui + "Dialog/Dialog_base");
		// the account dialog, closed until Top opens it
		const string g = ui + "DialogGToken";
		Engine.Place(g).SetActive(false);
		var dlg = Add<DialogGToken>(g).gameObject;
		Add<TweenScale>(g);
		foreach (var f in new[] { "input_ID/form_id", "input_PW/form_PW", "input_retype/form_retype" }) Add<UIInput>(g + "/" + f);
		foreach (var l in new[] { "input_ID/label_id", "input_PW/label_PW", "input_retype/label_retype" }) Add<UILabel>(g + "/" + l);
		Add<UIImageButton>(g + "/LogIn/tab_login_Sprite"); Button(g + "/LogIn/tab_login_Sprite", dlg, "TapSwitch");
		Add<UIImageButton>(g + "/Register/tab_register_Sprite"); Button(g + "/Register/tab_register_Sprite", dlg, "TapSwitch");
		Button(g + "/btn_ok", dlg, "OK");
		Button(g + "/btn_cancel", dlg, "Cancel");
	}
}
