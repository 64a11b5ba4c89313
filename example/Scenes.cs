// The scenes that Unity would load, built from code: each object by the name the scripts look up,
// with the components and inspector values they read. Art is blank placeholders, clips are names.
using UnityEngine;

/// <summary>
/// Each builder runs inside Host.LoadLevel after the object list is reset, so the objects it
/// creates form the whole scene, and Awake reaches them only after the builder returns, with every
/// value set here already in place.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Register must run before Host.LoadLevel, whose lookup by these names fails for a scene never
	/// added; adding a name again replaces its builder.
	/// </summary>
	public static void Register()
	{
		Host.AddScene("Splash", BuildSplash);
		Host.AddScene("MainMenu", BuildMainMenu);
		Host.AddScene("Maze", BuildMaze);
	}

	/// <summary>
	/// The name is all the stub keeps of the art: it is what the host's show command lists for each
	/// drawn texture, next to its rectangle.
	/// </summary>
	static Texture2D Art(string name, int width = 1024, int height = 1024)
	{
		Texture2D art = new Texture2D(width, height);
		art.name = name;
		return art;
	}

	/// <summary>
	/// As with art, the name is what the stub's AudioSource prints when the clip plays.
	/// </summary>
	static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	// Four frames a loop; three loops (north, south, side) where changeAnimation(0..2) is called.
	static SpriteSheetAnimator Sheet(GameObject o, string name, int loops)
	{
		SpriteSheetAnimator sheet = o.AddComponent<SpriteSheetAnimator>();
		// The sheet is sized so each of the four by loops cells is 128 pixels square: three loops
		// give 512 by 384, one loop 512 by 128.
		sheet.sheet = Art(name, 512, 128 * loops);
		sheet.sprites = new Vector2(4, loops);
		sheet.animationDelay = 3;
		// A one-loop sheet, as for Key, keeps loopsOptional as the empty array the stub's
		// AddComponent puts in null public array fields.
		if (loops == 3)
			sheet.loopsOptional = new int[] { 4, 8, 0 };
		return sheet;
	}

	static void Puffs(GameObject o, string name)
	{
		MultiSpriteSheetAnimator puffs = o.AddComponent<MultiSpriteSheetAnimator>();
		puffs.sheet = Art(name, 512, 128);
		puffs.sprites = new Vector2(4, 1);
		puffs.animationDelay = 2;
	}

	// type 0 rises, type 1 grows.
	static void Rising(GameObject o, string name, int type)
	{
		RisingTextAndSimbols rising = o.AddComponent<RisingTextAndSimbols>();
		rising.pic = Art(name, 256, 256);
		rising.sourceSize = new Vector2(128, 128);
		rising.type = type;
		rising.riseSpeed = 1;
		rising.scaleMax = 1;
		rising.scaleSpeed = 0.05f;
		rising.fadeDelayOptional = 15;
	}

	static void BuildSplash()
	{
		new GameObject("Splash").AddComponent<SplashLoading>().splashImage = Art("splashImage", 640, 960);
	}

	static void BuildMainMenu()
	{
		GameObject o = new GameObject("MainMenu");
		MainMenu menu = o.AddComponent<MainMenu>();
		menu.mainMenuBG = Art("mainMenuBG");
		menu.howToPlay = Art("howToPlay");
		menu.getReady = Art("getReady");
		menu.debugButton = Art("debugButton", 4, 4);
		menu.button_select = Clip("button_select");
		menu.button_back = Clip("button_back");
		menu.loop_intro = Clip("loop_intro");
		menu.loop_menu = Clip("loop_menu");
		// The AudioSource sits on the same object because a component's audio property looks only
		// there; without it, audio is null.
		o.AddComponent<AudioSource>();
	}

	static void BuildMaze()
	{
		GameObject o = new GameObject("MazeManager");
		MazeManager manager = o.AddComponent<MazeManager>();
		manager.headerUI = Art("headerUI");
		manager.letterboxBlack = Art("letterboxBlack", 4, 4);
		manager.orange = Art("orange", 4, 4);
		manager.sound_bgm_loop = Clip("sound_bgm_loop");
		// TouchToBegin, WarningTime, PauseMenu, RecapScreen and GameOverScreen sit on the
		// MazeManager object itself; WarningTime finds its MazeManager with GetComponent on its
		// own object and plays through that object's AudioSource.
		TouchToBegin touchToBegin = o.AddComponent<TouchToBegin>();
		touchToBegin.pic = Art("touchToBegin");
		touchToBegin.isShowing = true;
		WarningTime warning = o.AddComponent<WarningTime>();
		warning.pic = Art("warningTime", 4, 4);
		warning.sound_tick = Clip("sound_tick");
		PauseMenu pause = o.AddComponent<PauseMenu>();
		pause.pauseImage = Art("pauseImage");
		pause.debugImage = Art("debugImage", 4, 4);
		pause.sound_pause = Clip("sound_pause");
		pause.sound_resume = Clip("sound_resume");
		pause.sound_quit = Clip("sound_quit");
		RecapScreen recap = o.AddComponent<RecapScreen>();
		recap.black = Art("black", 4, 4);
		// The 4 by 4 debug image and the black texture are shared objects, not copies, across
		// pause, recap, game over and the player's touch markers.
		recap.debugImage = pause.debugImage;
		recap.recapImages = new Texture2D[5];
		for (int i = 0; i < recap.recapImages.Length; i++)
			recap.recapImages[i] = Art("recapImage" + i);
		recap.sound_continue = Clip("sound_continue");
		recap.sound_recap = Clip("sound_recap");
		GameOverScreen gameOver = o.AddComponent<GameOverScreen>();
		gameOver.gameOverImage = Art("gameOverImage");
		gameOver.debugImage = pause.debugImage;
		gameOver.black = recap.black;
		gameOver.sound_resume = Clip("sound_resume");
		gameOver.sound_quit = Clip("sound_quit");
		gameOver.sound_game_over = Clip("sound_game_over");
		o.AddComponent<AudioSource>();

		// In the order of MazeManager.LevelIndexes: tutorials, grass, urban, sewer.
		manager.Mazes = new Transform[17];
		for (int i = 0; i < manager.Mazes.Length; i++)
		{
			// Worked ids: i 0 and 1 give 01_01 and 01_02; from i 2 on, five per world, so i 2 is
			// 02_01, i 6 is 02_05, i 7 is 03_01 and i 16 is 04_05.
			string id = i < 2 ? "01_0" + (i + 1) : "0" + ((i - 2) / 5 + 2) + "_0" + ((i - 2) % 5 + 1);
			GameObject maze = new GameObject("Maze_" + id);
			maze.AddComponent<MazeData_Header>().mazeArt = Art("Maze_" + id, 640, 960);
			// The data class is looked up by name in MazeManager's assembly; an id with no
			// MazeData_ class gives a null type, and creating it throws.
			maze.AddComponent(typeof(MazeManager).Assembly.GetType("MazeData_" + id));
			// The manager keeps transforms; the header and data are reached from them with
			// GetComponent, as MazeData_Header does for NextMaze.
			manager.Mazes[i] = maze.transform;
		}

		o = new GameObject("PlayerManager");
		PlayerManager player = o.AddComponent<PlayerManager>();
		player.player = Art("player", 512, 384);
		player.debugTouch = pause.debugImage;
		player.debugTouchError = pause.debugImage;
		player.sound_map_end = Clip("sound_map_end");
		player.sound_wall_hit = Clip("sound_wall_hit");
		Sheet(o, "playerSheet", 3);
		o.AddComponent<AudioSource>();

		o = new GameObject("PrisonerManager");
		PrisonerManager prisoners = o.AddComponent<PrisonerManager>();
		prisoners.enemyTexture = Art("enemyTexture", 512, 384);
		prisoners.sound_capture = Clip("sound_capture");
		prisoners.sound_prisoner_spotted = Clip("sound_prisoner_spotted");
		Sheet(o, "prisonerSheet", 3);
		Rising(o, "captured", 0);
		o.AddComponent<AudioSource>();

		// PrisonerBoss, Trap, Door, Key and dusty1 carry only art components and no manager
		// script.
		Sheet(new GameObject("PrisonerBoss"), "bossSheet", 3);

		o = new GameObject("ObstacleMan");
		ObstacleManager obstacles = o.AddComponent<ObstacleManager>();
		obstacles.obst_trap = Art("obst_trap", 256, 256);
		obstacles.obst_key = Art("obst_key", 256, 256);
		obstacles.obst_door = Art("obst_door", 256, 256);
		obstacles.sound_patrol_caught = Clip("sound_patrol_caught");
		obstacles.sound_trap_hit = Clip("sound_trap_hit");
		obstacles.sound_key_grabbed = Clip("sound_key_grabbed");
		Sheet(o, "patrolSheet", 3);
		Rising(o, "keyGrabbed", 0);
		o.AddComponent<AudioSource>();

		Rising(new GameObject("Trap"), "trapHit", 1);
		Puffs(new GameObject("Door"), "doorOpening");
		Sheet(new GameObject("Key"), "keySheet", 1);

		o = new GameObject("TrailManager");
		TrailManager trails = o.AddComponent<TrailManager>();
		trails.trailFadeTimePlayer = 1.5f;
		trails.trailFadeTimePrisoner = 6f;
		trails.trailFadeTimePatrol = 1.5f;
		trails.playerTrail = Art("playerTrail", 256, 256);
		trails.prisonerTrail = Art("prisonerTrail", 256, 256);
		trails.patrolTrail = Art("patrolTrail", 256, 256);
		trails.spriteSize = new Vector2(128, 128);

		Puffs(new GameObject("dusty1"), "dust");

		o = new GameObject("Popups");
		PopupManager popups = o.AddComponent<PopupManager>();
		popups.pic = Art("popups");
		popups.sprites = new Vector2(4, 2);
	}
}
