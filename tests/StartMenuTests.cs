using UnityEngine;
using Xunit;
using zombiehunter;

public class StartMenuTests
{
	[Fact]
	public void DwellOnStartLoadsTheFirstStageOnce()
	{
		World.Start("Zombie_OPENING");
		World.Run(2);
		Assert.Equal(new[] { "Zombie_OPENING", "Zombie_GAME1" }, World.Loaded);
		Assert.Equal(Stages.STAGE1, PlayManager.stage);
	}
}
