/// <summary>
/// 通信結果 (status) の値. NetUtility の status と同じ番号.
/// </summary>
public class NetDefine
{
	public const int API_OK = 0;
	public const int API_MATE_NA = 2;			// メンテナンス中
	public const int API_NG = 3;
	public const int API_NOT_EXIST = 22;		// セッションなし
	public const int API_ERROR = 25;
	public const int API_CLIENT_UPDATE = 99;	// 強制アップデート
	public const int API_TIME_X = 30;			// PVP 時間外
}
