/// <summary>
/// Net の受信先. Failure and timeout give an empty string.
/// </summary>
public interface HTTPHandler
{
	void onGetText(string text);
}
