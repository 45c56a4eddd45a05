using UnityEngine;
using Xunit;

public class SmokeTest : GameTest
{
	[Fact]
	public void Boots()
	{
		Start();
		Assert.Equal("MyPage", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}
}
