/*
 * Reloading IntroScene after another scene keeps the same GameManager, SoundManagaer and
 * ThirdParties instances, with exactly one object of each.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest {
	[Fact]
	public void IntroSceneLoadedAgainKeepsOneGameManagerSoundManagaerAndThirdParties() {
		Load("IntroScene");
		object kept = (GameManager._obj, SoundManagaer._obj, ThirdParties.i);
		Load("TeamSelection");
		Load("IntroScene");

		Assert.Equal(kept, (GameManager._obj, SoundManagaer._obj, ThirdParties.i));
		foreach (string name in new[] { "GameManager", "SoundManagaer", "ThirdParties" })
			Assert.Single(Runner.objects, g => g.name == name);
	}
}
