// Scene Menu: the tab bar and header, and each tab's root and pages.
public static partial class Host
{
	static partial void BuildMenu()
	{
		BuildMenuHome(); BuildMenuRace(); BuildMenuMonster(); BuildMenuGacha(); BuildMenuFriend();
	}
	static partial void BuildMenuHome();
	static partial void BuildMenuRace();
	static partial void BuildMenuMonster();
	static partial void BuildMenuGacha();
	static partial void BuildMenuFriend();
}
