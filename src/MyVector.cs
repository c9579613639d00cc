using System.Collections.Generic;

/// <summary>
/// 文字列リスト (Out のログ).
/// </summary>
public class MyVector : List<string>
{
	public void addElement(string text)
	{
		Add(text);
	}
}
