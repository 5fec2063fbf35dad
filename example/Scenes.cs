/*
 * Builds each scene's objects in code whenever the engine loads a level by name. Install sets the
 * portrait screen, the platform and the scene list, and registers Build as the builder. Build then
 * picks one scene method. Those methods make the script components, fill their public fields, and
 * hang named child objects under them through Add, Image, Button and Prefab. The names given here
 * are the ones that Program's click, slide and show commands match and print. The order of the
 * scene list fixes the level indices that Program and the back handlers load.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects as the scene file would: just the objects that its scripts read,
/// with their public fields set. Prefabs are inactive objects that the scripts clone; art is named
/// materials, sprites and colours.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Program's Pixels output falls within this 1080 × 1920 portrait screen.
	/// </summary>
	public const int ScreenWidth = 1080;
	public const int ScreenHeight = 1920;

	/// <summary>
	/// A phone's portrait screen, Android, and the build's scene list.
	/// </summary>
	public static void Install()
	{
		Screen.width = ScreenWidth;
		Screen.height = ScreenHeight;
		Application.platform = RuntimePlatform.Android;
		// The order fixes the indices: splash 0, which Program loads first; menu 1; play 2;
		// statistics 3.
		Engine.Levels = new string[] { "splash", "menu", "play", "statistics" };
		// RunFrame calls this after unloading the old scene's objects.
		Engine.BuildLevel = Build;
	}

	public static void Build(string level)
	{
		// An unknown name builds nothing and leaves the scene empty.
		switch (level)
		{
		case "splash":
			Splash();
			break;
		case "menu":
			Menu();
			break;
		case "play":
			Play();
			break;
		case "statistics":
			Statistics();
			break;
		}
	}

	public static void Splash()
	{
		new GameObject("Splash").AddComponent<SplashScreenHandler>();
	}

	public static void Menu()
	{
		// Tagged MainCamera, so Camera.main finds it for the board scripts and for Program's pixel
		// output.
		MainCamera();
		EventHandler handler = new GameObject("Menu").AddComponent<EventHandler>();
		// The board-size slider runs from 3 to GamePreference.MaxZerosPerRow.
		handler.zerosCountSlider = Add<Slider>("BoardSize", handler.gameObject);
		handler.zerosCountSlider.minValue = 3;
		handler.zerosCountSlider.maxValue = GamePreference.MaxZerosPerRow;
		// The value passed to the listener is dropped; OnZerosCountChanged takes no argument.
		handler.zerosCountSlider.onValueChanged.AddListener(value => handler.OnZerosCountChanged());
		// All five selection ticks share the "tick" sprite and differ only by name.
		handler.singlePlayerSelection = Image("SinglePlayerSelection", handler.gameObject, "tick");
		handler.twoPlayerSelection = Image("TwoPlayerSelection", handler.gameObject, "tick");
		handler.lowDifficultySelection = Image("LowSelection", handler.gameObject, "tick");
		handler.mediumDifficultySelection = Image("MediumSelection", handler.gameObject, "tick");
		handler.highDifficultySelection = Image("HighSelection", handler.gameObject, "tick");
		Button("Play", handler.gameObject, handler.OnPlay);
		Button("SinglePlayer", handler.gameObject, handler.OnPlayingModeSingle);
		Button("TwoPlayer", handler.gameObject, handler.OnPlayingModeTwo);
		Button("Low", handler.gameObject, handler.OnDifficultyLow);
		Button("Medium", handler.gameObject, handler.OnDifficultyMedium);
		Button("High", handler.gameObject, handler.OnDifficultyHigh);
		Button("Statistics", handler.gameObject, handler.OnStatisticsPressed);
		Button("Share", handler.gameObject, handler.OnSharePressed);

		// The menu's back handler gets -1, and the play scene's gets 1.
		BackPress(-1, "Quit the game?");

		GameServiceHandler panel = new GameObject("PlayGames").AddComponent<GameServiceHandler>();
		panel.signInButton = Button("SignIn", panel.gameObject, panel.OnSignInClicked);
		panel.signOutButton = Button("SignOut", panel.gameObject, panel.OnSignOutClicked);
		panel.leaderboardButton = Button("Leaderboard", panel.gameObject, panel.OnLeaderboardClicked);
		panel.achievementsButton = Button("Achievements", panel.gameObject, panel.OnAchievementsClicked);
		// The Spinner sits on the spinner image's own object, and panel.spinner holds that whole
		// object.
		Spinner spinner = Image("Spinner", panel.gameObject, "spinner").gameObject.AddComponent<Spinner>();
		// SpinnerDot is an inactive prefab with only a "dot" image.
		spinner.targetObject = Prefab("SpinnerDot");
		spinner.targetObject.AddComponent<Image>().sprite = new Sprite("dot");
		panel.spinner = spinner.gameObject;
	}

	public static void Play()
	{
		Camera camera = MainCamera();
		GameResources resources = new GameObject("GameResources").AddComponent<GameResources>();
		// The three markers are inactive prefabs, so Show lists none of them until active copies
		// exist.
		resources.humanObject1 = Prefab("Human1Marker", "human1-marker");
		resources.humanObject2 = Prefab("Human2Marker", "human2-marker");
		resources.computerObject = Prefab("ComputerMarker", "computer-marker");
		resources.humanSprite = new Sprite("human");
		resources.computerSprite = new Sprite("computer");
		resources.player1Color = new Color(0.9f, 0.2f, 0.2f, 1);
		resources.player2Color = new Color(0.2f, 0.4f, 0.9f, 1);

		// The board spans half the screen's height and as much of its width, so its cells are square.
		BoardCreator creator = new GameObject("Board").AddComponent<BoardCreator>();
		creator.gameResource = resources;
		creator.boardCamera = camera;
		// On this screen the board is 0.5 × 1920 = 960 pixels high and 8/9 × 1080 = 960 wide.
		creator.BoardPercentage = 0.5f;
		creator.BoardWidthPercentage = 8f / 9f;
		creator.ZeroNormalMaterial = new Material("zero");
		creator.ZeroSelectedMaterial = new Material("zero-selected");
		creator.LineNormalMaterial = new Material("line");
		creator.LineSelectedMaterial = new Material("line-selected");
		creator.LinePlayer1Material = new Material("line-player1");
		creator.LinePlayer2Material = new Material("line-player2");
		creator.zeroObject = Prefab("Zero", "zero");
		// The zero prefab carries the "Zero" tag, a collider, and a ZeroObject whose burst prefab
		// is a separate inactive object.
		creator.zeroObject.tag = "Zero";
		creator.zeroObject.AddComponent<Collider>();
		creator.zeroObject.AddComponent<ZeroObject>().particleSystem = Prefab("Burst");
		// The ParticleSystem sits on a child named BurstParticles, not on Burst itself.
		Add<ParticleSystem>("BurstParticles", creator.zeroObject.GetComponent<ZeroObject>().particleSystem);
		creator.lineObject = Prefab("Line", "line");
		// Line points are local, so Program's OnScreen passes them through the line's transform.
		creator.lineObject.AddComponent<LineRenderer>().useWorldSpace = false;
		// The drag lines are active root objects, not prefabs, so Show prints them once they have
		// two points in front of the camera.
		creator.dragLinePlayer1 = Add<LineRenderer>("DragLine1", null);
		creator.dragLinePlayer1.material = creator.LinePlayer1Material;
		creator.dragLinePlayer2 = Add<LineRenderer>("DragLine2", null);
		creator.dragLinePlayer2.material = creator.LinePlayer2Material;
		creator.simpleAnimator = creator.gameObject.AddComponent<SimpleAnimator>();
		creator.inkParticle = Prefab("Ink");
		// Ink gets a SelfDestructor with a duration of 0.5, and its particles sit on a child
		// object.
		creator.inkParticle.AddComponent<SelfDestructor>().duration = 0.5f;
		Add<ParticleSystem>("InkParticles", creator.inkParticle);
		creator.gameObject.AddComponent<DoubleTapZoomer>();

		BoardBackground background = Add<BoardBackground>("Background", creator.gameObject);
		background.backgroundCamera = camera;
		// The background copies the board's two percentages, so it covers the same area.
		background.Percentage = creator.BoardPercentage;
		background.WidthPercentage = creator.BoardWidthPercentage;
		// Tagged "Board", with a collider, apart from the zero prefab's "Zero".
		background.gameObject.tag = "Board";
		background.gameObject.AddComponent<Collider>();
		background.gameObject.AddComponent<Renderer>().material = new Material("board");
		// At z 1 it lies farther from the camera at z -10 than objects at z 0.
		background.transform.localPosition = new Vector3(0, 0, 1);

		WinnerDialog dialog = new GameObject("WinnerDialog").AddComponent<WinnerDialog>();
		// winnerObject is the parent of WinnerImage, not the image itself.
		dialog.winnerObject = new GameObject("Winner");
		dialog.winnerObject.transform.SetParent(dialog.transform);
		Image("WinnerImage", dialog.winnerObject, null);
		dialog.message = Add<Text>("Message", dialog.gameObject);
		dialog.gameResource = resources;
		dialog.adsScript = new GameObject("Ads").AddComponent<Ads>();
		Button("PlayAgain", dialog.gameObject, dialog.PlayAgain);
		Button("GoBack", dialog.gameObject, dialog.GoBack);

		GameUpdater updater = new GameObject("GameUpdater").AddComponent<GameUpdater>();
		updater.boardCreator = creator;
		updater.gameResource = resources;
		updater.winnerDialog = dialog;
		updater.turnImage = Image("Turn", updater.gameObject, null);
		updater.player1Image = Image("Player1", updater.gameObject, null);
		updater.player2Image = Image("Player2", updater.gameObject, null);
		// Score1 and Score2 are plain holders with a text child each.
		updater.scorePlayer1 = new GameObject("Score1");
		Add<Text>("Score1Text", updater.scorePlayer1);
		updater.scorePlayer2 = new GameObject("Score2");
		Add<Text>("Score2Text", updater.scorePlayer2);
		updater.fireWorksPlayer1 = Prefab("Fireworks1");
		// Each player's fireworks take that player's colour as their start colour.
		updater.fireWorksPlayer1.AddComponent<ParticleSystem>().startColor = resources.player1Color;
		updater.fireWorksPlayer2 = Prefab("Fireworks2");
		updater.fireWorksPlayer2.AddComponent<ParticleSystem>().startColor = resources.player2Color;
		updater.transparentCover = Prefab("Cover");
		// The cover is half-transparent black, like the back dialog's Dim.
		updater.transparentCover.AddComponent<Image>().color = new Color(0, 0, 0, 0.5f);

		// 1 is the menu's index in the scene list.
		BackPress(1, "Leave this game?");
	}

	public static void Statistics()
	{
		Statistics statistics = new GameObject("Statistics").AddComponent<Statistics>();
		GameObject o = statistics.gameObject;
		// Twelve texts: three difficulties, each with human and computer wins and scores.
		statistics.lowHumanWins = Add<Text>("LowHumanWins", o);
		statistics.lowComputerWins = Add<Text>("LowComputerWins", o);
		statistics.mediumHumanWins = Add<Text>("MediumHumanWins", o);
		statistics.mediumComputerWins = Add<Text>("MediumComputerWins", o);
		statistics.highHumanWins = Add<Text>("HighHumanWins", o);
		statistics.highComputerWins = Add<Text>("HighComputerWins", o);
		statistics.lowHumanScores = Add<Text>("LowHumanScores", o);
		statistics.lowComputerScores = Add<Text>("LowComputerScores", o);
		statistics.mediumHumanScores = Add<Text>("MediumHumanScores", o);
		statistics.mediumComputerScores = Add<Text>("MediumComputerScores", o);
		statistics.highHumanScores = Add<Text>("HighHumanScores", o);
		statistics.highComputerScores = Add<Text>("HighComputerScores", o);
		// Unlike BackPress, this handler gets no target scene, dialog or dim background; they keep
		// their defaults.
		new GameObject("Back").AddComponent<BackPressHandler>();
	}

	private static Camera MainCamera()
	{
		Camera camera = new GameObject("Camera").AddComponent<Camera>();
		camera.gameObject.tag = "MainCamera";
		// Program's Behind compares line ends against this z.
		camera.transform.localPosition = new Vector3(0, 0, -10);
		return camera;
	}

	/// <summary>
	/// The back key's handler, with a confirmation dialog and a dim background.
	/// </summary>
	private static void BackPress(int sceneToLoad, string question)
	{
		BackPressHandler back = new GameObject("Back").AddComponent<BackPressHandler>();
		back.sceneToLoad = sceneToLoad;
		// Dim is a root object with no sprite; its colour is set through the component afterwards.
		back.dimBackground = Image("Dim", null, null).gameObject;
		back.dimBackground.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
		back.confirmationDialog = new GameObject("Confirm");
		Add<Text>("Question", back.confirmationDialog).text = question;
		Button("Yes", back.confirmationDialog, back.OnYes);
		Button("No", back.confirmationDialog, back.OnNo);
	}

	private static T Add<T>(string name, GameObject parent) where T : Component, new()
	{
		GameObject o = new GameObject(name);
		if (parent != null)
		{
			// With worldPositionStays false, the child keeps the local position it was given.
			o.transform.SetParent(parent.transform, false);
		}
		return o.AddComponent<T>();
	}

	private static Image Image(string name, GameObject parent, string sprite)
	{
		Image image = Add<Image>(name, parent);
		// A null sprite name leaves no sprite, which Show prints as "none".
		image.sprite = sprite == null ? null : new Sprite(sprite);
		return image;
	}

	private static Button Button(string name, GameObject parent, UnityAction onClick)
	{
		Button button = Add<Button>(name, parent);
		// Program's click command calls onClick.Invoke, which reaches this listener.
		button.onClick.AddListener(onClick);
		return button;
	}

	/// <summary>
	/// An inactive object for the scripts to clone, drawn with the named material when one is
	/// given.
	/// </summary>
	private static GameObject Prefab(string name, string material = null)
	{
		GameObject o = new GameObject(name);
		// While inactive, the object gets no Start or Update from RunFrame, and Show skips it.
		o.SetActive(false);
		if (material != null)
		{
			// Prefabs without a material (Burst, Ink, SpinnerDot, Fireworks, Cover) get their
			// components from the caller instead.
			o.AddComponent<Renderer>().material = new Material(material);
		}
		return o;
	}
}
