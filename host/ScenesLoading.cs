// Scene Loading: "Now Loading", a tip and the loading bar, faded out by its animation once the next scene is in.
using UnityEngine;

public static partial class Host
{
	static partial void BuildLoading()
	{
		Engine.Absent("MENU_TAB");	// no tab bar in this scene
		const string root = "UIRoot(Loading)", ui = root + "/Camera/Anchor/UIPanel/";
		Add<Animation>(root);
		Add<SampleLoading>(ui + "Loading");
		Add<UILabel>(ui + "Loading/Load_text");
		Add<UILabel>(ui + "Loading/DialogTips/text");
		Add<UISprite>(ui + "Loading/LoadingBar");
		PlatformRec();
	}
}
