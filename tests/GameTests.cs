using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	[Fact]
	public void SailClosesTheMenuAndHidesItTwoSecondsLater()
	{
		var sail = new GameObject("Sail");
		Animator animator = sail.AddComponent<Animator>();
		sail.AddComponent<UI>().SetSail();
		Assert.True(animator.GetBool("CloseMenu"));
		for (int i = 0; i < 120; i++)
		{
			Loop.Frame();
		}
		Assert.True(sail.activeSelf);
		Loop.Frame();
		Assert.False(sail.activeSelf);
	}
}
