using Xunit;

public class SmokeTest
{
	[Fact]
	public void GameSceneLoads()
	{
		World.Load("game");
		World.Run(1);
		Assert.Equal(GameManager.GameState.Play, World.GM.gameState);
	}
}
