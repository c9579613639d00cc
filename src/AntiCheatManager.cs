using System;
using System.Diagnostics;
using UnityEngine;

/// <summary>
/// スピードハック検知. Detects a clock that runs faster than real time: after 30 real
/// seconds, the system clock has moved more than 1.5 times as far.
/// </summary>
public class AntiCheatManager : MonoBehaviour
{
	const double CHECK_SEC = 30.0;
	const double RATE = 1.5;

	public bool isSpeedHackWarning;

	bool _detect;
	DateTime _startClock = DateTime.UtcNow;
	Stopwatch _watch = Stopwatch.StartNew();
	Dialog _dialog;

	public bool isSpeedHackDetect
	{
		get
		{
			double real = _watch.Elapsed.TotalSeconds;
			if (!_detect && real >= CHECK_SEC && (DateTime.UtcNow - _startClock).TotalSeconds > real * RATE)
			{
				_detect = true;
			}
			return _detect;
		}
	}

	/// <summary>警告を一度だけ出す. OK でアプリ終了.</summary>
	public void SetWarningDialog(Dialog dialog)
	{
		isSpeedHackWarning = true;
		_dialog = dialog;
		_dialog.open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("SPEED_HACK_WARNING"), gameObject, "warningButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
	}

	void warningButton(GameObject obj)
	{
		_dialog.close(string.Empty);
		Application.Quit();
	}
}
