// Scene Opening: the story lines and the skip button.
using UnityEngine;

public static partial class Host
{
	static partial void BuildOpening()
	{
		Engine.Absent("MENU_TAB");	// no tab bar in this scene
		const string ui = "UI Root (2D)/Camera/Anchor/UIPanel/";
		var op = Add<Opening>(ui + "Opening");
		Add<UILabel>(ui + "LabelWords");
		Button(ui + "BtnSkip", op.gameObject, "EventSkip");
	}
}
