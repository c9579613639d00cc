/*
 * Holds the game's user-facing text as compile-time string constants, grouped by screen prefix
 * such as TOP, HOME, RACE, MONSTER, SHOP, GACHA, FRIEND, DLG, NET, MAIN_GAME and TITLE. Because
 * they are const, each value is inlined at compile time into the code that reads it. Many entries
 * are fragments that are meant to be joined with numbers or names, and some hold string.Format
 * placeholders or NGUI colour tags such as [ff0000], which turns the following text red until
 * another tag like [000000] switches it back to black.
 */
using System.Collections.Generic;

public class Texts
{
	/// <summary>
	/// Both app name constants hold the same text, so code that chooses between them by language
	/// gets the same result either way.
	/// </summary>
	public	const	string	APP_NAME_JPN = "MCR";
	public	const	string	APP_NAME_ENG = "MCR";
	////////////////////////////////////////	View用
	// TOP
	public  const string TOP_01 = "";
	// "ユーザー登録でのエラー"
	public	const	string	TOP_01001_error1_title = "Nickname Entry Error";
	/// <summary>
	/// Errors 1 to 6 come in pairs named _title and _text that belong to the same error case.
	/// </summary>
	public	const	string	TOP_01001_error1_text = "Enter your nickname.";
	public	const	string	TOP_01001_error2_title = "Nickname Entry Error";
	public	const	string	TOP_01001_error2_text = "Maximum length exceeded.";
	public	const	string	TOP_01001_error3_title = "Nickname Error";
	public	const	string	TOP_01001_error3_text = "The nickname is already in use.\nPlease enter a different name.";
	public	const	string	TOP_01001_error4_title = "Inviter ID Entry Error";
	public	const	string	TOP_01001_error4_text = "Maximum length exceeded.";
	public	const	string	TOP_01001_error5_title = "Enter only numbers to the Inviter's ID field.";
	public	const	string	TOP_01001_error5_text = "Invalid ID.";
	public	const	string	TOP_01001_error6_title = "Network Connection Error";
	public	const	string	TOP_01001_error6_text = "Failed to connect to the server.\nPlease try again in where the network signals are strong.";
	/// <summary>
	/// The error7 entries have no title partner; they are keyed by cause instead: inviter, bad name
	/// or unknown.
	/// </summary>
	public	const	string	TOP_01001_error7_invite = "The Inviter's ID is exhausted.";
	public	const	string	TOP_01001_error7_badname = "[Error] The entered data includes restricted content.";
	public	const	string	TOP_01001_error7_unknown = "Restricted words and symbols are included.\n*Ascii characters and pictorial symbols cannot be used.";
	public	const	string	TOP_01002_title = "MESSAGE";
	/// <summary>
	/// The {0} placeholder is filled by string.Format, so a count of 3 gives "3 new notifications
	/// have arrived."
	/// </summary>
	public	const	string	TOP_01002_text = "{0} new notifications have arrived.";
	/// <summary>
	/// The embedded \n breaks set the line layout directly, so editing the wording also means
	/// re-placing the breaks.
	/// </summary>
	public	const	string	TOP_id_not_found = "The entered ID contains an error.\nUser IDs must consist of up to 9 English\nletters and numbers without spaces.";
	public	const	string	TOP_Guest_Warning = "Warning";
	public	const	string	TOP_Guest_Login = "If you log in as a Guest, account information will be lost if the app is uninstalled.\nYou will also have some restrictions on rewards receiving from recommending friends. We highly recommend to use Facebook, Google, and Playtoken account to login.";
	// HOME
	//「今日はxx件こなしたよ」
	public	const	string	HOME_08000_info_mission1 = "You have completed ";
	public	const	string	HOME_08000_info_mission2 = " missions.";
	//「フレンドは△△件きてるよ」
	public	const	string	HOME_08000_info_friend1 = "You have received ";
	public	const	string	HOME_08000_info_friend2 = " Friend requests.";
	//ポップアップ通知の内容（ゴールド・クリスタル・フレンドリー蓄積のときの表示）
	public	const	string	HOME_08005_info_info1 = "NOTIFICATION";
	public	const	string	HOME_08005_info_info2 = "...";
	//ポップアップ通知の内容（ミッション）
	public	const	string	HOME_08005_info_mission1 = "NOTIFICATION (MISSION)";
	public	const	string	HOME_08005_info_mission2 = "GO TO MISSION LIST";
	//ポップアップ通知の内容（フレンド）
	public	const	string	HOME_08005_info_friend1 = "NOTIFICATION (FRIENDS)";
	public	const	string	HOME_08005_info_friend2 = "CHECK FRIEND REQUEST";
	//「ミッションたっせい」テスト
	public	const	string	HOME_08002_missionTest1 = "\nCLEARED!";
	public	const	string	HOME_08002_missionTest2 = "\nOBTAINED!";
	public	const	string	HOME_08002_missionTest3 = "CRYSTALS";
	public	const	string	HOME_08002_missionTest4 = "";
	public	const	string	HOME_08002_missionTest5 = "FRIENDSHIP POINTS";
	public	const	string	HOME_08002_missionTest6 = "";
	public	const	string	HOME_08002_missionTest7 = "GOLD";
	public	const	string	HOME_08002_missionTest8 = "VS POINTS";
	public	const	string	HOME_08002_missionTest9 = "VS TICKETS";
	//リストで見つけて才䌼を送るときの表示バナー
	public	const	string	RACE_02008_name = "(FRIEND)";
	public	const	string	RACE_02008_point = "Friendship Points";
	public	const	string	RACE_02008_kakutoku = " obtained.";
	//リストで見つけて才䌼を送るときの表示バナー
	public	const	string	RACE_02009_name = "(NOT YOUR FRIEND)";
	public	const	string	RACE_02009_shinsei = "Do you want to send a Friend request?";

	//レーススタート時のダイアログ
	public	const	string	RACE_02010_rp_ng = "Not enough Race Points.";
	/// <summary>
	/// Same text as SHOP_04002_point, but kept as a separate constant, so changing one leaves the
	/// other as it is.
	/// </summary>
	public	const	string	RACE_02010_rp_ng2 = "Do you want to spend 1 Crystal\nand restore all your Race Points?";

	////////PVP
	public const string RACE_02000_pvp_caution1 = "Caution!";
	public const string RACE_02000_pvp_caution2 = "ルームに入った後の「VSチケット」払い戻しは\n出来ませんが、よろしいですか？";
	public const string RACE_02000_pvp_ng_ticket = "VSチケットがありません";	
	/// <summary>
	/// The [FF0000] tag turns every following line of this message red, because no tag later in the
	/// text switches the colour back.
	/// </summary>
	public const string RACE_02000_pvp_ng_ticket1 = "クリスタルを1個消費しチケットを買いますか？\n\n[FF0000]※チケット購入後は１枚使いルームに入ります。\n※ルームに入った後の「VSチケット」払い戻し\n　はできません。";
	public const string RACE_02000_pvp_ng_ticket2 = "VSチケットは、\nクリスタルで購入することができます";
	public const string RACE_02000_pvp_ng_deck = "モンスターの登録されているデッキを選択してください。";
	public const string RACE_02000_pvp_exit = "消費した「VSチケット」は払い戻しされません。\n操作を続行しますか？";

	/// <summary>
	/// Title and message pair for a player whose maximum RP is below what a race needs.
	/// </summary>
	public	const	string	RACE_stamina_limit_title = "Insufficient Max RP";
	public	const	string	RACE_stamina_limit_msg = "You do not have enough RP to join the race.\nPlease increase your Max RP by increasing your Level.";

	public	const	string	RACE_telop = "Do you want to start the race with the current settings?";
	public	const	string	RACE_textSelect = "Select your first player in the Player List.";
	public	const	string	RACE_textSkip = "Tap the screen to skip the story.";
	public	const	string	RACE_textStart = "START";
	//monster
	//teamThink売却確認
	public	const	string	MONSTER_03015_sell_title = "CONFIRM SELLING MONSTER";
	/// <summary>
	/// The dialog pieces read heading, total, currency word and then a red warning that ends by
	/// returning to black.
	/// </summary>
	public	const	string	MONSTER_03015_sell_0 = "[TOTAL PAYMENT]";
	public	const	string	MONSTER_03015_sell_1 = "GOLD";
	public	const	string	MONSTER_03015_sell_2 = "[ff0000]*Once sold, monsters are destroyed.[000000]";
	//teamThink売却確認完了
	public	const	string	MONSTER_03016_sell_ok = "Sold.";
	//teamThink合成が成功したとき
	public	const	string	MONSTER_03017_grow_ok = "Combined.";
	/// <summary>
	/// Entries with the same 03018 number are alternative errors from one upgrade step, each for a
	/// different cause.
	/// </summary>
	public	const	string	MONSTER_03018_grow_ng_limit = "The monster is already\nat the maximum Level.";
	//素材選択画面で進化素材をタップした場合
	public	const	string	MONSTER_03018_grow_ng_sinka = "Evolution Material monsters cannot\nbe Upgraded.";
	//teamThink素材なしエラー
	public	const	string	MONSTER_03018_grow_ng_sozai = "No Material monster is found.";
	//teamThinkお金なしエラー
	public	const	string	MONSTER_03018_grow_ng_money = "Not enough money.";
	//チームから合成してよいか
	public	const	string	MONSTER_03018_grow_kakunin = "Do you want to combine\nthe monsters?";
	public	const	string	MONSTER_03019_evolve_ng_sozai = "No suitable Evolution Material monster is found.";
	//teamThink進化出来ないエラー
	public	const	string	MONSTER_03019_evolve_ng_evolve = "Unable to Evolve the monster.";
	//teamThink進化の時のお金がないとき
	public	const	string	MONSTER_03019_evolve_ng_gold = "Not enough gold.";
	//進化の際のモンスター30Lvに達していないモンスター
	public	const	string	MONSTER_03019_evolve_ng_level = "The Base monster's Level is too low.";
	//order
	//モンスターの変更時、登録出来ない場合
	public	const	string	MONSTER_03020_order_ng_team = "TEAM";
	/// <summary>
	/// MONSTER_03020_order_ng_team is a short label, and ng_cost is the message shown when the deck
	/// cost limit is exceeded.
	/// </summary>
	public	const	string	MONSTER_03020_order_ng_cost = "Exceeded the Deck cost.";
	//リーダー登録をうながす、次回以降出なくする
	public	const	string	MONSTER_03020_order_ng_deck0 = "[ff0000]Caution[000000]";
	/// <summary>
	/// deck0 is a red heading that ends back in black; deck1 is the body text that goes under it.
	/// </summary>
	public	const	string	MONSTER_03020_order_ng_deck1 = "Make sure to register a leader.\nThe last selected team becomes\nyour main monster.\n\nIn the race, the team leader\nwill be summoned as your Supporter.";
	//SHOP
	//使いますか？
	public	const	string	SHOP_04002_point = "Do you want to spend 1 Crystal\nand restore all your Race Points?";
	public	const	string	SHOP_04003_box = "Do you want to spend 1 Crystal\u0007nd expand your Monster Box by 5 slots?";
	//vsチケット１つクリスタル１つ
	public	const	string	SHOP_04003_vs = "クリスタル１個を消費して\nｖｓチケットを購入しますか？";
	//クリスタル獲得
	public	const	string	SHOP_04004_buy_0 = "Obtained\n";
	public	const	string	SHOP_04004_buy_1 = " Crystals.";
	//SHOP 04050パワー回復
	public	const	string	SHOP_04005_point_ok = "Restored all\nyour Race Points.";
	public	const	string	SHOP_04005_point_ng_point = "Not enough Crystals.";
	/// <summary>
	/// Each point_ng message covers one reason a restore is refused: too few crystals or points
	/// already full.
	/// </summary>
	public	const	string	SHOP_04005_point_ng_full = "Unable to restore Race Points\nbecause you have 100% Race Points.";
	//SHOP 04060ハコ
	public	const	string	SHOP_04006_box_ok = "Your Monster Box has been\nexpanded by 5 slots.";
	/// <summary>
	/// Two texts for a box that cannot grow any further; they are separate constants and can be
	/// used on their own.
	/// </summary>
	public	const	string	SHOP_04006_box_ng_full1 = "It cannot be expanded any further.";
	public	const	string	SHOP_04006_box_ng_full2 = "Your Monster Box has been\nexpanded to the fullest.";
	public	const	string	SHOP_04006_box_ng_point = "Not enough Crystals.";
	public	const	string	SHOP_04007_vs_ok = "Purchased the Tickets.";
	//クリスタル購入キャンセルor失敗
	public	const	string	SHOP_04007_cancel = "Canceled the Crystal purchase.";
	public	const	string	SHOP_04007_already = "An unexpected error has occurred.";
	//gacha
	//フレンドガチャ
	public	const	string	GACHA_05000_frind = "Friendship Gacha:";
	public	const	string	GACHA_05000_frind_0 = "Use Friendship Points for\na chance to win a monster.\n";
	public	const	string	GACHA_05000_frind_1 = "1 Play: ";
	public	const	string	GACHA_05000_frind_2a = "Your Current Friendship Points:";
	public	const	string	GACHA_05000_frind_p = "\n";
	public	const	string	GACHA_05000_frind_3 = "Consecutive：";
	//連番で引く場合の選択肢
	public	const	string	GACHA_05000_left = "Consecutive Play: ";
	public	const	string	GACHA_05000_center = "1 PLAY ONLY";
	public	const	string	GACHA_05000_right = "CANCEL";
	//ガチャ失敗時のダイヤログ
	public	const	string	GACHA_05005_frind_ng = "\n[ff0000]Not enough Friendship Points.[000000]";
	//レアガチャ
	public	const	string	GACHA_05006_rare = "Rare Gacha:";
	/// <summary>
	/// The rare and special gacha groups follow the same fragment pattern as the friendship group,
	/// with crystals as the currency.
	/// </summary>
	public	const	string	GACHA_05006_rare_0 = "Use Crystals for a chance to win a Rare monster.\n";
	public	const	string	GACHA_05006_rare_1 = "1 Play: ";
	public	const	string	GACHA_05006_rare_3 = "Your Current Crystals: ";
	public	const	string	GACHA_05006_rare_ko = "\n";
	public	const	string	GACHA_05006_rare_ng = "\n[ff0000]Not enough Crystals.[000000]";
	//ＶｓガチャX系
	public	const	string	GACHA_0500X_vs = "Special Gacha:";
	public	const	string	GACHA_0500X_vs_0 = "Use Crystals for a chance to win a Rare monster.\n";
	public	const	string	GACHA_0500X_vs_1 = "1 Play: ";
	public	const	string	GACHA_0500X_vs_2 = "Your Current Crystals: ";
	public	const	string	GACHA_0500X_vs_ng = "\n[ff0000]Not enough Crystals.[000000]";
	// FRIEND
	public	const	string	FRIEND_06005_kaijo = "\nDo you want to remove this friend?";
	public	const	string	FRIEND_06006_kaijo_ok = "\nhas been removed from your Friend List.";
	public	const	string	FRIEND_06007_approval = "\nDo you want to accept their Friend request?";
	public	const	string	FRIEND_06008_approval_ok = "Friend request has been accepted.";
	public	const	string	FRIEND_06009_refusal = "\nDo you want to decline their Friend request?";
	public	const	string	FRIEND_06010_refusal_ok = "Friend request has been declined.";
	public	const	string	FRIEND_06012_frined = "\nYou have sent a Friend request to this player.";
	/// <summary>
	/// The @ verbatim prefix changes nothing here, since these strings contain no backslashes.
	/// </summary>
	public	const	string	FRIEND_06013_id_input = @"The entered ID is already your friend.";
	public	const	string	FRIEND_06014_id_ng = "No such ID exists.";	
	public	const	string	FRIEND_06100_id_ng = @"The entered ID is not valid.";
	/// <summary>
	/// A long help message: the red first line ends in black, and the rest gives steps for making
	/// friends.
	/// </summary>
	public	const	string	FRIEND_06100_friend_none = "[ff0000]No accepted friend.[000000]\nCheck if you have any unaccepted Friend requests.\nGo to the top page and check how you can make friends with other players.\nAfter a race, you can send a message to the Supporter player to ask them to accept your Friend request.";
	public	const	string	FRIEND_06100_approval_none = "No pending Friend request.";
	public	const	string	FRIEND_06100_friend_sinsei = " \nDo you want to send a Friend request?";
	
	// フレンドリスト上限超え、未承認リスト上限超え
	public	const	string	FRIEND_LimitOver =  "Your Friend List is full.";
	public	const	string	FRIEND_LimitOver2 =  "Unable to send the Friend request because the recipient's Friend List is full.";
	// Dialog
	//SetMonsterDiaog2
	public	const	string	DLG_overflow1 = "The Monster Box is full";
	public	const	string	DLG_overflow2 = " Surplus Monsters";
	public	const	string	DLG_overflow3 = "Your Monster Box is full.\nTo continue racing,\nplease expand your Monster Box.\nOr you can cut down the number of your monsters\nby combining or selling them.";
	// Dialog_monsterinfo
	public	const	string	DLG_skill_coin = "[ccffff]Activation Count\u0020{0}";
	public	const	string  DLG_rankup_01 = "CONGRATULATIONS!" ;
	public	const	string  DLG_rankup_02 = "REACHED A NEW RANK! " ;
	public	const	string  DLG_HomeInfo_01 = "No available gift.";
	public	const	string  DLG_HomeInfo_02 = "RECEIVE ALL";
	public	const	string  DLG_LB_01 = "TODAY'S ITEM REWARD";
	public	const	string  DLG_LB_02 = "TOMORROW'S LOGIN BONUS";
	// NetworkManager
	public	const	string	NET_title = "Network Connection Error" ;
	public  const   string  NET_not_point = "Not enough points." ;
	public	const	string	NET_connect = "\nConnecting..." ;
	public	const	string	NET_retry = "A connection error.\nRetry?" ;
	/// <summary>
	/// NET_retry_yes and NET_error hold the same text, but they are separate constants.
	/// </summary>
	public	const	string	NET_retry_yes = "Failed to connect to the server. Please try again in where the network signals are strong." ;
	public	const	string	NET_error = "Failed to connect to the server. Please try again in where the network signals are strong." ;
	public	const	string	NET_session = "You have been disconnected because no movement was detected for a set period. Returning to the title screen..." ;
	public	const	string	NET_version = "Plaese Update to the latest game version" ;
	public	const	string	NET_maintenance = "Under maintenance.\nReturning to the title screen..." ;
	public	const	string	NET_acount_ban_title = "Suspended Account" ;
	/// <summary>
	/// {0:D9} pads an integer to nine digits, so 1234 is shown as 000001234.
	/// </summary>
	public	const	string	NET_acount_ban_text = "Account Name: {0:D9}\nThe account has been restricted from the using the game. For more details, please contact our Customer Center through the official website." ;
	// Err
	public const string	Net_ver			=	"Please download the latest game version.";
	public const string	Net_mainte		=	"Under maintenance.";
	public const string	Data_not_found	=	"Failed to find some files." ;


	public	const	string	TUTORIAL_00 = "TUTORIAL";

	/// <summary>
	/// Nine monster type labels, numbered 01 to 09.
	/// </summary>
	public	const	string	MONSTER_TYPE01 = "UPGRADE";
	public	const	string	MONSTER_TYPE02 = "EVOLUTION";
	public	const	string	MONSTER_TYPE03 = "SPEED";
	public	const	string	MONSTER_TYPE04 = "BALANCE";
	public	const	string	MONSTER_TYPE05 = "LIFE";
	public	const	string	MONSTER_TYPE06 = "SKILL";
	public	const	string	MONSTER_TYPE07 = "DRAGON";
	public	const	string	MONSTER_TYPE08 = "HEAVEN";
	public	const	string	MONSTER_TYPE09 = "HELL";

	/// <summary>
	/// Loading status lines in the order the names number them: version check, download, then load.
	/// </summary>
	public	const	string	DATA_LOAD_01 = "Checking the game version...";
	public	const	string	DATA_LOAD_02 = "Downloading the data...";
	public	const	string	DATA_LOAD_03 = "Loading the data...";
	//main
	//複数回表示パターン2種類	"〜件"
	public	const	string	MAIN_GAME_KO = " more";
	//クリスタル足りない時	2回押し
	public	const	string	MAIN_GAME_SHOP_01 = "Crystals are required.\nDo you want to buy them?";
	public	const	string	MAIN_GAME_SHOP_02 = "\nPurchased.";
	public	const	string	MAIN_GAME_SHOP_03 = "Purchase failed.\nRetry?";
	public	const	string	MAIN_GAME_SHOP_04 = "Unable to complete the transaction.\nError Code:";
	public	const	string	MAIN_GAME_SHOP_05 = "\nCancel the purchase.";
	public	const	string	MAIN_GAME_CONTINUE_01 = "Crystal purchase";
	public	const	string	MAIN_GAME_CONTINUE_03 = "RESUME";
	/// <summary>
	/// Ends with the CURRENT CRYSTALS label so that a crystal count can be appended; the red
	/// section ends with the [000000] tag that comes before that label.
	/// </summary>
	public	const	string	MAIN_GAME_CONTINUE_04 = "\nUse 1 Crystal\nto resume the current race.\n\n[FF0000]When you select Resume,\nthe opponent monster is sent back to the starting line,\nand your monster has its Life fully restored.\n\n[000000]CURRENT CRYSTALS:";
	public	const	string	MAIN_GAME_GIVEUP_01 = "QUIT";
	public	const	string	MAIN_GAME_GIVEUP_02 = "Return to the Race screen.\n[FF0000]All your obtained items will disappear.";
	public	const	string	MAIN_GAME_PAUSE_01 = "PAUSE";
	public	const	string	MAIN_GAME_PAUSE_02 = "Winning Monsters";

	/// <summary>
	/// Eleven rank title names, one for each TITLE_ constant.
	/// </summary>
	public	const	string	TITLE_ROOKIE				=	"Novice";
	public	const	string	TITLE_BEGINNER				=	"Beginner";
	public	const	string	TITLE_PAWN					=	"Pawn";
	public	const	string	TITLE_BISHOP				=	"Bishop";
	public	const	string	TITLE_KNIGHT				=	"Knight";
	public	const	string	TITLE_ROOK					=	"Rook";
	public	const	string	TITLE_QUEEN					=	"Queen";
	public	const	string	TITLE_KING					=	"King";
	public	const	string	TITLE_MASTER				=	"Master";
	public	const	string	TITLE_GRAND_MASTER			=	"Grand Master";
	public	const	string	TITLE_S_GRAND_MASTER		=	"S Grand Master";

	/// <summary>
	/// Dialogue and profile text for the tutorial opponent, with \n breaks setting the line layout.
	/// </summary>
	public	const	string	KARI_ope_serif_tuto			=	"You're the new breeder.\nWell, I can spar with you in a training stage if you want.";
	public	const	string	KARI_ope_serif_tuto_result	=	"You're good. In fact, I think you have the makings of a skilled breeder.";
	public	const	string	KARI_ope_profile_tuto		=	"PASSIONATE JARA RED\nSTRATEGY: BALANCE TYPE\nSKILL: SLEEP";

	/// <summary>
	/// The {0} value goes on the second line, so string.Format with 500 on LOGIN_GOLD gives "GOLD:"
	/// on one line and "500" on the next.
	/// </summary>
	public	const	string	LOGIN_CRYSTAL		=	"CRYSTALS: \n{0}";
	public	const	string	LOGIN_FRIEND		=	"FRIENDSHIP POINTS: \n{0}";
	public	const	string	LOGIN_GOLD			=	"GOLD: \n{0}";
	public	const	string	LOGIN_VSTICKET		=	"VS TICKETS: \n{0}";

	////////////////////////////////////////	Title_Open用
	public	const	string	OPENING_TEXT_01		=	"The greatest honor\n\nto every denizen of the Grand Galaxy\n\nis to win the Race,\n\na grand prix\n\nthat has not been opened\n\nfor years since the sudden outbreak\n\nof war.";
	public	const	string	OPENING_TEXT_02		=	"One day,\n\nSolar Foundation Chairman Tamon\n\ndeclares the reopening of the Race,\n\nand every monster breeder\n\nat the Foundation\n\nis given a new Battle Ring.\n\nThe breeders learn new operation skills\n\n and continue their winning streaks\n\nin the Race.";
	public	const	string	OPENING_TEXT_03		=	"The Race becomes\n\nbigger and more popular\n\nthan ever.\n\nWhile the entire\n\ngalaxy is fanatical about the Race,\n\nTamon smiles wolfishly,\n\nthinking about\n\nhis ulterior motive.";
	public	const	string	OPENING_TEXT_04		=	"Every day powerful breeders\n\nare flocking to the galaxy\n\nto win the Race.\n\nIt's the beginning of a\n\nnew war.";

	//Create_Unicorn.用
	public	const	string	SESSION_ERROR		= "This account is being used to log in from another location. \nPlease relog in to the game.";

	////////////////////////////////////////	Before_Load用
	public	const	string	BEFORE_LOAD_TEXT01	=	"English";
	public	const	string	BEFORE_LOAD_TEXT02	=	"한국어";
	public	const	string	BEFORE_LOAD_TEXT03	=	"日本語";
	public	const	string	BEFORE_LOAD_TEXT04	=	"中国(간체)";
	public	const	string	BEFORE_LOAD_TEXT05	=	"中國(번체)";
	public	const	string	BEFORE_LOAD_TEXT06	=	"ไทย";
	public	const	string	BEFORE_LOAD_TEXT07	=	"Indonesia";
}
