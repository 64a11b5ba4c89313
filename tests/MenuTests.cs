/*
 * Drives the Splash and MainMenu scenes with taps at fixed screen points, then checks the scene,
 * the drawn textures and the printed sound, music, bridge and URL lines.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void SplashOpensTheMainMenuAfterItsFrames()
	{
		Host.LoadLevel("Splash");
		Wait(30);
		Assert.Equal("Splash", Host.scene);
		// The 31st frame brings the main menu, since a level that is asked for loads at the end of
		// a frame.
		Wait(1);
		Assert.Equal("MainMenu", Host.scene);
		Assert.Contains("music: loop_menu", printed.ToString());
	}

	[Fact]
	public void StartThenGetReadyThenGoLoadsTheMaze()
	{
		Host.LoadLevel("MainMenu");
		Wait(30);
		Tap(150, 800);
		Wait(40);
		Assert.Equal(2, Drawn("texture getReady"));
		Tap(320, 880);
		Wait(12);
		// Twelve frames after Go the menu is still shown; the Maze loads within five more.
		Assert.Equal("MainMenu", Host.scene);
		Wait(5);
		Assert.Equal("Maze", Host.scene);
		Assert.True(Maze.IsWaiting());
	}

	[Fact]
	public void HowToPlayThenBack()
	{
		Host.LoadLevel("MainMenu");
		Wait(30);
		Tap(400, 800);
		Wait(30);
		Assert.Equal(2, Drawn("texture howToPlay"));
		Tap(320, 900);
		Wait(45);
		Assert.Equal(10, Drawn("texture mainMenuBG"));
		Tap(150, 800);
		Wait(30);
		Assert.Equal(2, Drawn("texture getReady"));
		// After the first two printed lines come exactly these three sounds and nothing else.
		Assert.Equal(new[] { "sound: button_select", "sound: button_back", "sound: button_select" },
			printed.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries)[2..]);
	}

	[Fact]
	public void OpenFeintReachesTheBridgeAndTheOtherButtonsOpenTheirAddresses()
	{
		Host.LoadLevel("MainMenu");
		Wait(30);
		string bridge = Bridge(() => { Tap(40, 920); Wait(15); });
		Assert.Equal("javabridge: launchOpenFeint\n", bridge);
		Tap(220, 920);
		Wait(5);
		Tap(420, 920);
		Wait(5);
		Tap(600, 920);
		Wait(5);
		// The two middle buttons open the same address.
		Assert.Equal(new[] { "open url: http://www.tvnetwork.example/show/", "open url: http://www.tvnetwork.example/show/", "open url: http://www.facebook.com/ExampleNetwork" },
			System.Array.FindAll(printed.ToString().Split('\n'), l => l.StartsWith("open url")));
	}
}
