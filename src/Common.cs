/// <summary>
/// Gathers compile-time constants shared across the game: server and asset-bundle addresses in live
/// and test forms, a network protocol number and a display version, dialog prefab paths, numeric
/// limits, product identifiers, a cookie keyword, debug grant amounts, and integer codes for item
/// types and rarity. Nothing here is computed or chosen at run time; each caller decides which
/// constant it reads.
/// </summary>
public class Common
{
	public  const   string  URL_capture                         = "";
	public  const   string  URL_upload                          = "";
	/// <summary>
	/// Server addresses come in live and test forms (GameServerLive and GameServerTest,
	/// URL_assetbundle_live and URL_assetbundle_test, AssetBundleLive and AssetBundleTest); no
	/// constant refers to another, so pointing a build at a different server means changing every
	/// pair that the build reads.
	/// </summary>
	public  const   string  URL_faq								= "http://www.game.example/members/faq";

	public	const	string	URL_unicorn_amazon					= "http://api.game.example";

	public  const   string  URL_unicorn_testserver              = "http://203.0.113.10";

    public  const	string	URL_unicorn_cbtserver				= "http://cbt.game.example";

	public  const   string  URL_image_server					= "http://images.game.example";

	public const string GameServerLive                       = "http://api.game.example";

	public const string GameServerTest                       = "http://203.0.113.10";

    public  const	string	URL_assetbundle_live                = "http://assets.game.example";

	public  const   string  URL_assetbundle_test                = "http://203.0.113.10";


	public  const   string  AssetBundleLive                     = "http://assets.game.example";

	public  const   string  AssetBundleTest                     = "http://203.0.113.10";



	/// <summary>
	/// NETWORK_version is an integer kept separate from the display string VERSION; updating one
	/// leaves the other unchanged.
	/// </summary>
	public  const   int NETWORK_version                         = 6;
	public  const   string  VERSION                             = "Ver 1.0.4";

	public  const   string  URL_unicorn                         = "http://api.game.example";
	public  const   string  URL_assetbundle                     = "http://assets.game.example";
	public  const   string  URL_crystal                         = "http://api.game.example/dummylogin/point";
	public  const   string  URL_unicorn_admin                   = "http://assets.game.example";



	/// <summary>
	/// Dialog prefab paths are relative, have no file extension and all share the prefab/ folder
	/// prefix.
	/// </summary>
	public  const   string  PATH_dialog                         = "prefab/Dialog_base";
	public  const   string  PATH_dialog_friend                  = "prefab/Dialog_friend";
	public  const   string  PATH_dialog_monster                 = "prefab/Dialog_monster";
	public  const   string  PATH_dialog_over                    = "prefab/Dialog_over";
	public  const   string  PATH_dialog_scroll                  = "prefab/Dialog_scroll";
	public  const   string  PATH_dialog_gacha                   = "prefab/Dialog_gacha";
	public  const   string  PATH_dialog_help                    = "prefab/Dialog_help";
	public  const   string  PATH_dialog_helpscr                 = "prefab/Dialog_help_scr";
	public  const   string  PATH_dialog_helpPic                 = "prefab/Dialog_help_pic";
	public  const   string  PATH_dialog_clearbonus              = "prefab/Dialog_clearbonus";
	public  const   string  PATH_dialog_rankup                  = "prefab/Dialog_rankup";
	public  const   string  PATH_dialog_rankup_special          = "prefab/Dialog_rankup_special";
	public  const   string  PATH_dialog_rankup_reward           = "prefab/Dialog_rankup_reward";
	public  const   string  PATH_dialog_bg                      = "prefab/Dialog_bg";
	public  const   string  PATH_dialog_Info                    = "prefab/DialogHomeInfo";
	public  const   string  PATH_dialog_Banner                  = "prefab/DialogBanner";
	public  const   string  PATH_dialog_Induce                  = "prefab/Dialog_induce";


	/// <summary>
	/// Fixed upper limits for pages, monsters, operators, capsules and user level; as constants,
	/// they are compiled into every check that reads them.
	/// </summary>
	public  const   int MAX_page                                = 100;
	public  const   int MAX_monster                             = 999;
	public  const   int MAX_operator                            = 350;
	public  const   int MAX_capsule                             = 10;
	public  const   int MAX_userlevel                           = 100;


	public  const   string  ENCRYPT_str                         = "ENCRYPT_KEY_0000"; // 暗号化に使う文字
	public  const   string  DECRYPT_str                         = "DECRYPT_KEY_0000"; // 復号化に使う文字

	public  const   string  Key                                 = "YOUR_LICENSE_PUBLIC_KEY";


	/// <summary>
	/// Six product identifiers whose suffix number is one higher than the number in their name, so
	/// Product00 holds the _iap01 identifier and Product05 holds _iap06.
	/// </summary>
	public  const   string  Product00                    = "com.example.aosmcr_iap01";
	public  const   string  Product01                    = "com.example.aosmcr_iap02";
	public  const   string  Product02                    = "com.example.aosmcr_iap03";
	public  const   string  Product03                    = "com.example.aosmcr_iap04";
	public  const   string  Product04                    = "com.example.aosmcr_iap05";
	public  const   string  Product05                    = "com.example.aosmcr_iap06";


	public  const   string  CookieKeyword                = "unicorn";


	// Debug用
	public  const   int DBG_add_gold                        = 100000;
	/// <summary>
	/// Amounts added by the debug grants for gold, crystals, points and VS points.
	/// </summary>
	public  const   int DBG_add_crystal                     = 100;
	public  const   int DBG_add_point                       = 100;
	public  const   int DBG_add_pvpoint                     = 10;


	/// <summary>
	/// Item type codes run from 1 to 6 with no zero entry, so a zero read from data matches none of
	/// them.
	/// </summary>
	public	const	int	ITEM_TYPE_GOLD						= 1;
	public	const	int	ITEM_TYPE_FRIENDP					= 2;
	public	const	int	ITEM_TYPE_CRYSTAL					= 3;
	public	const	int	ITEM_TYPE_PVPOINT					= 4;
	public	const	int	ITEM_TYPE_PVTICKET					= 5;
	public	const	int	ITEM_TYPE_MONSTER					= 6;

	/// <summary>
	/// Rarity codes run from 1 to 4 in the order blue, red, rainbow, kirin, as the names give them.
	/// </summary>
	public	const	int	RARE_01_BLUE						= 1;
	public	const	int	RARE_02_RED							= 2;
	public	const	int	RARE_03_RAINBOW						= 3;
	public	const	int	RARE_04_KIRIN						= 4;
}
