using UnityEngine;

/// <summary>
/// Banner event data; start and end hold UTC times and linkType is expected to be TYPE_EXTERNAL or
/// TYPE_INTERNAL, while clear() sets it to 0, which matches neither.
/// </summary>
public class EventData {

	/// <summary> 外部 </summary>
	public static int TYPE_EXTERNAL = 1;
	/// <summary> 内部 </summary>
	public static int TYPE_INTERNAL = 2;

	/// <summary>
	/// リンクタイプ
	/// </summary>
	public int linkType;

	/// <summary>
	/// バナーURL
	/// </summary>
	public string bannerURL;

	/// <summary>
	/// タイトル
	/// </summary>
	public string title;

	/// <summary>
	/// 説明文
	/// </summary>
	public string description;

	/// <summary>
	/// リンクURL
	/// </summary>
	public string linkURL;

	/// <summary>
	/// 開始時刻(UTC)
	/// </summary>
	public long start; 

	/// <summary>
	/// 終了時刻(UTC)
	/// </summary>
	public long end; 

	/// <summary>
	/// データクリア
	/// </summary>
	public void clear()
	{
		linkType 	= 0;
		bannerURL 	= string.Empty;
		title 		= string.Empty;
		description = string.Empty;
		linkURL 	= string.Empty;
		start 		= 0;
		end			= 0;
	}

}
