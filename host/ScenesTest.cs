// The developers' test screens, each a scene of its own: the story lines, the skill lines and the pose editor.
using System.Text;

public static partial class Host
{
	static partial void BuildSerifTest() => Add<SerifTest>("SerifTest");
	static partial void BuildMainGameSerifTest() => Add<MainGameSerifTest>("MainGameSerifTest");
	static partial void BuildClippingTest()
	{
		// Unity's runtime carries the Shift_JIS code page the pose file is kept in.
		Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		Add<ClippingTest>("ClippingTest");
	}
}
