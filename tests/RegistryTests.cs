/*
 * Checks Registry's screens and key handling by running whole stub frames and capturing what they
 * print. The constructor resets Registry's static flags, which outlive a test. It then queues
 * level 0 so that its frame rebuilds two cameras and a Registry through sceneBuilder. Tests run
 * one at a time because they share those flags, the stub's object list and Console.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Registry's jobs, run through the stand-in's frames on a scene like the start's.
public class RegistryTests
{
	StringWriter screen = new StringWriter();
	Registry registry;
	GameObject cam1, cam2;
	int levelsLoaded;

	public RegistryTests()
	{
		Registry.PLAYER_ALIVE = true;
		Registry.GAME_STARTED = false;
		Registry.LEVEL_COMPLETE = false;
		Registry.INPUT_PAUSED = false;
		Registry.SCORE = 0;
		Application.quitRequested = false;
		Console.SetOut(screen);
		Application.sceneBuilder = level => {
			levelsLoaded++;
			cam1 = new GameObject("_ObjectiveCam1");
			cam2 = new GameObject("_ObjectiveCam2");
			registry = (Registry) new GameObject("Registry").AddComponent("Registry");
			registry.gameTitle = Registry.GAME_NAME;
		};
		Application.LoadLevel(0);
		Application.RunFrame();
		// The scene is built at the end of that frame, so Registry's Start runs in the test's
		// first frame. Resetting the count leaves only the loads a test causes.
		levelsLoaded = 0;
	}

	string frame(params KeyCode[] keys)
	{
		// Clearing first keeps only what this one frame printed.
		screen.GetStringBuilder().Clear();
		Application.RunFrame(keys);
		return screen.ToString();
	}

	[Fact]
	public void TitleScreenPausesInputAndShowsOnlyTheObjectivesItHas()
	{
		registry.firstObj = "Find the exit";
		registry.secondObj = "Avoid the enemies";
		registry.hasSecondObj = true;
		string drawn = frame();
		Assert.True(Registry.INPUT_PAUSED);
		Assert.Equal("font", registry.titleTextStyle.font.name);
		Assert.Contains("Hot NATO", drawn);
		Assert.Contains("Press Spacebar To Begin", drawn);
		Assert.DoesNotContain("Find the exit", drawn);
		Assert.Contains("Avoid the enemies", drawn);
		Assert.DoesNotContain("Score", drawn);
	}

	[Fact]
	public void SpaceStartsTheGame()
	{
		frame();
		frame(KeyCode.Space);
		Assert.True(Registry.GAME_STARTED);
		Assert.False(Registry.INPUT_PAUSED);
		Assert.False(cam1.active);
		Assert.False(cam2.active);
		string drawn = frame();
		Assert.Contains("Score: 0", drawn);
		Assert.DoesNotContain("Press Spacebar", drawn);
	}

	[Fact]
	public void GameOverThenRReloadsLevelZero()
	{
		frame(KeyCode.Space);
		Registry.PLAYER_ALIVE = false;
		string drawn = frame();
		Assert.Contains("GAME OVER", drawn);
		Assert.Contains("R to Restart", drawn);
		Registry before = registry;
		GameObject oldCam1 = cam1, oldCam2 = cam2;
		frame(KeyCode.R);
		Assert.Equal(1, levelsLoaded);
		Assert.NotSame(before, registry);
		Assert.True(Registry.PLAYER_ALIVE);
		Assert.False(Registry.GAME_STARTED);
		// The cameras that Space switched off are expected to be active again after R.
		Assert.True(oldCam1.active);
		Assert.True(oldCam2.active);
		Assert.Contains("Press Spacebar To Begin", frame());
	}

	[Fact]
	public void LevelCompleteThenEscapeQuits()
	{
		Registry.LEVEL_COMPLETE = true;
		string drawn = frame();
		Assert.Contains("Level Complete!", drawn);
		Assert.Contains("ESC to Exit", drawn);
		frame(KeyCode.Escape);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void KeysDoNothingInTheWrongState()
	{
		frame(KeyCode.R);
		frame(KeyCode.Escape);
		Assert.Equal(0, levelsLoaded);
		Assert.False(Application.quitRequested);
		frame(KeyCode.Space);
		// A second Space after the game has started must not switch the camera off again.
		cam1.active = true;
		frame(KeyCode.Space);
		Assert.True(cam1.active);
	}
}
