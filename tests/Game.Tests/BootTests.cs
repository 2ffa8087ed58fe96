using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void BootReachesHome()
	{
		GoHome();
		WaitShown<ViewHome>();
	}
}
