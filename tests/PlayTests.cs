/*
 * Each test drives the game only through Play.Move and checks the screen text it returns. xUnit
 * builds a new class instance for every test, so the constructor's Load gives each test a freshly
 * built scene, even though Play keeps its state in static fields.
 */
using UnityEngine;
using Xunit;

public class PlayTests
{
	public PlayTests()
	{
		Play.Load();
	}

	[Fact]
	public void Title()
	{
		// Ten idle frames leave the title shown, with one pepper at x 12 and y equal to one of
		// three values.
		Assert.Matches("^title  bird idle  pepper 12 (0.5|-1.25|-3)  score 0$", Play.Move("10"));
		Assert.False(Play.bird.gameOver.active || Play.bird.again.active || Play.bird.scoreDisplayTens.active);
	}

	[Fact]
	public void Flap()
	{
		Assert.Matches("^bird flap .* sound flap$", Play.Move("c"));
		Assert.False(Play.bird.startPrompt.active || Play.bird.byLine.active);
		for (int i = 0; i < 5; i++)
		{
			Play.Move("c");
		}
		Assert.Equal(4, Play.player.GetComponent<Rigidbody2D>().velocity.y);
	}

	[Fact]
	public void Scroll()
	{
		Play.Move("c");
		Assert.Matches("  pepper 0.9 \\S+  pepper 5.8 (0.5|-1.25|-3)  ", Play.Move("111"));
		Assert.Matches("  pepper -0.2 \\S+  pepper 5.8 (0.5|-1.25|-3)  ", Play.Move("60"));
		Assert.Equal(-0.05f * 171, Play.bird.clouds.transform.position.x, 3);
	}

	[Fact]
	public void Score()
	{
		Assert.EndsWith("score 1  sound point", Play.Move("p"));
		// The second trigger leaves the score at 1, and the point sound is not repeated.
		Assert.EndsWith("score 1", Play.Move("p"));
		for (int i = 0; i < 9; i++)
		{
			Play.bird.PassPepper();
		}
		// A move of "0" runs no frames and only redraws. Ten points in all show the tens digit,
		// giving "10".
		Assert.EndsWith("score 10", Play.Move("0"));
	}

	[Fact]
	public void Crash()
	{
		Play.Move("c");
		Assert.EndsWith("GAME OVER  sound hit", Play.Move("x"));
		Assert.True(Play.bird.again.active);
		// After the crash, a click gives the same screen as ten idle frames.
		Assert.Equal(Play.Move("10"), Play.Move("c"));
		Assert.Equal(0, Play.bird.stars.transform.position.x);
	}

	[Fact]
	public void Restart()
	{
		Play.Move("p");
		Play.Move("x");
		Assert.Contains("GAME OVER", Play.Move("c"));
		Play.Move("60");
		// Sixty frames after the crash, a click makes Frame reload the scene, so the title and a
		// score of 0 return.
		Assert.Matches("^title  bird idle  pepper 12 \\S+  score 0$", Play.Move("c"));
	}
}
