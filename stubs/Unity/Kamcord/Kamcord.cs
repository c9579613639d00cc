// Stand-in for the Kamcord screen-recording SDK: keeps the recording / paused state, counts captured
// frames and records the other calls in SdkPump.calls. Nothing is recorded for real.
public class Kamcord
{
	public enum MetadataType { GENERIC_METADATA, NUMBER_METADATA }

	static bool _recording, _paused;
	public static int framesCaptured;

	/// <summary>
	/// Fixed answers: recording always counts as enabled, with an empty disabled reason, whereas
	/// the real SDK reports whether the device can record and why not.
	/// </summary>
	public static bool IsEnabled() { return true; }
	public static string GetDisabledReason() { return string.Empty; }
	public static bool IsRecording() { return _recording; }
	public static bool IsPaused() { return _paused; }

	public static void StartRecording()
	{
		SdkPump.Call("Kamcord.StartRecording");
		_recording = true;
		_paused = false;
	}

	public static void StopRecording()
	{
		SdkPump.Call("Kamcord.StopRecording");
		_recording = _paused = false;
	}

	public static void Pause()
	{
		SdkPump.Call("Kamcord.Pause");
		if (_recording) { _recording = false; _paused = true; }
	}

	public static void Resume()
	{
		SdkPump.Call("Kamcord.Resume");
		if (_paused) { _paused = false; _recording = true; }
	}

	public static void CaptureFrame()
	{
		if (_recording) framesCaptured++;
	}

	public static void ShowView() { SdkPump.Call("Kamcord.ShowView"); }
	public static void ShowWatchView() { SdkPump.Call("Kamcord.ShowWatchView"); }
	public static void SetVideoTitle(string title) { SdkPump.Call("Kamcord.SetVideoTitle", title); }

	public static void SetDeveloperMetadata(MetadataType type, string key, string value)
	{
		SdkPump.Call("Kamcord.SetDeveloperMetadata", type, key, value);
	}

	public static void SetDeveloperMetadataWithNumericValue(MetadataType type, string key, string value, double number)
	{
		SdkPump.Call("Kamcord.SetDeveloperMetadataWithNumericValue", type, key, value, number);
	}
}
