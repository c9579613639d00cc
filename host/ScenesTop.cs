// Scene Top: the title.
public static partial class Host
{
	static partial void BuildTop()
	{
		Add("UI Root (2D)/Camera/Anchor/UIPanel/TOP/top", "Top");
	}
}
