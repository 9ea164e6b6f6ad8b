using Xunit;

public class SmokeTests : GameTest {
	[Fact]
	public void SplashOpensMainMenu () {
		Load("SplashScreen");
		Frames(2);
		Click("Play");
		Frames(2);
		Assert.Equal("MainMenu", UnityEngine.Application.loadedLevelName);
	}
}
