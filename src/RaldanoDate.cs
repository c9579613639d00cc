using System;
using System.Globalization;

/// <summary>
/// 日時. Unix time in seconds (UTC); date strings "yyyy-MM-dd HH:mm:ss" are UTC.
/// </summary>
public class RaldanoDate
{
	static long _serverDiff;	// 端末 - サーバー

	public static long getUnixTime()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	public static void SetServerTime(int now)
	{
		_serverDiff = getUnixTime() - now;
	}

	/// <summary>読めない時は 0.</summary>
	public static long StringToUnixTime(string date)
	{
		DateTime dt;
		if (DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out dt))
		{
			return new DateTimeOffset(dt, TimeSpan.Zero).ToUnixTimeSeconds();
		}
		return 0;
	}

	/// <summary>今 + offset 秒の曜日 (0 = 日曜).</summary>
	public static int GetDayOfWeekToday(long offset)
	{
		return (int)DateTimeOffset.FromUnixTimeSeconds(getUnixTime() + offset).UtcDateTime.DayOfWeek;
	}
}
