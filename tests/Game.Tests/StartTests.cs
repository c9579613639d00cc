using Xunit;

public class StartTests
{
	[Fact]
	public void InitHandsOnToTop()
	{
		using var p = new Play(withServer: false);
		var log = p.Out.ToString();
		Assert.Contains("[scene] Init (0)", log);
		Assert.Contains("[scene] Top (1)", log);
		Assert.Contains("[scene] Top (1)", p.Do("scene"));
	}
}
