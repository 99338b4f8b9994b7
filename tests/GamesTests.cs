using UnityEngine;
using Xunit;

public class GamesTests : Play {

	[Fact]
	public void PlayStartsAfterOneSecond() {
		Load("Stage1");
		Run(0.9f);
		Assert.False(MainGameCtrl.flagStart);
		Run(0.2f);
		Assert.True(MainGameCtrl.flagStart);
	}
}
