// Each test loads the office as the start does and plays it through the start's own commands. The
// engine stand-in's state is static, so the tests of this one class run one at a time.
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Collects everything written to the console, because the constructor points Console at it.
	/// Tests read it back for the stairs log, the selected-option log and the command list.
	/// </summary>
	private readonly StringWriter m_Log = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance for every test, so each test gets a fresh log, a cleared quit
	/// flag and a newly loaded office. The console is redirected before loading, so anything the
	/// load prints lands in this test's log.
	/// </summary>
	public GameTests()
	{
		System.Console.SetOut(m_Log);
		Application.hasQuit = false;
		Office.Load();
	}

	private static void Run(params string[] _commands)
	{
		foreach(string command in _commands)
		{
			Program.Execute(command);
		}
	}

	/// <summary>
	/// GameObject.Find skips objects that are not active in the hierarchy and returns null for
	/// them, so calling this for such an object throws a NullReferenceException.
	/// </summary>
	private static T Find<T>(string _name) where T : Component
	{
		return GameObject.Find(_name).GetComponent<T>();
	}

	private static T FindObject<T>() where T : Object
	{
		return Object.FindObjectOfType<T>();
	}

	/// <summary>
	/// Looked up on every use rather than stored, because a restart after being fired replaces the
	/// player, as the fired test checks.
	/// </summary>
	private static Player ThePlayer
	{
		get { return Player.GetLocalPlayer(); }
	}

	/// <summary>
	/// A fraction from 0 to 1. DoDelta(50) on a new player gives 0.5, and the meters test shows the
	/// value held at 0 and 1.
	/// </summary>
	private static float InsanityPercent
	{
		get { return ThePlayer.GetComponent<Insanity>().GetPercent(); }
	}

	private static float FirednessPercent
	{
		get { return ThePlayer.GetComponent<Firedness>().GetPercent(); }
	}

	private static bool Drew(string _content)
	{
		return GUI.drawn.Exists(drawing => drawing.content == _content);
	}

	/// <summary>
	/// The invariant culture keeps a decimal point whatever the machine's culture, so 12.5 is sent
	/// as "12.5" and not "12,5".
	/// </summary>
	private static void ClickPixel(float _x, float _y)
	{
		Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", _x, _y));
	}

	/// <summary>
	/// Clicks the middle of the first drawing with this content. For example, a drawing at x 100, y
	/// 200, 80 wide and 20 high is clicked at 140, 210.
	/// </summary>
	private static void ClickDrawn(string _content)
	{
		Rect position = GUI.drawn.Find(drawing => drawing.content == _content).position;
		ClickPixel(position.x + position.width / 2, position.y + position.height / 2);
	}

	/// <summary>
	/// The screen point's y and the click command's y run in opposite directions, so y is flipped
	/// against the screen height: on a screen 600 high, y 100 becomes 500.
	/// </summary>
	private static void ClickWorld(Vector3 _point)
	{
		Vector3 screen = Program.ScreenPoint(_point);
		ClickPixel(screen.x, Screen.height - screen.y);
	}

	/// <summary>
	/// Picks the boss's first option and closes his response. The coffee tests need this first,
	/// because the jug stays in the maker until he has talked.
	/// </summary>
	private static void TalkToBoss()
	{
		Run("click Boss", "wait 3");
		ClickDrawn(FindObject<DialogueHUD>().OptionText1);
		ClickDrawn("...");
	}

	// Clicks the newest bubble that can be caught until the mini game ends.
	private static void CatchBubbles()
	{
		// Capped at 2000 rounds, so a mini game that never ends fails the assertion below instead
		// of hanging the run.
		for(int frame = 0; frame < 2000 && FindObject<HeadMiniGame>() != null; frame++)
		{
			ClickableThoughtBubble clickable = null;
			foreach(ClickableThoughtBubble bubble in Object.FindObjectsOfType(typeof(ClickableThoughtBubble)))
			{
				if(bubble.m_IsClickable)
				{
					clickable = bubble;
				}
			}
			if(clickable != null)
			{
				ClickWorld(clickable.transform.position);
			}
			else
			{
				// With nothing to catch, a little time passes so that new bubbles can become
				// clickable.
				Run("wait 0.02");
			}
		}
		Assert.Null(FindObject<HeadMiniGame>());
	}

	[Fact]
	public void Start_WakesTheLevel_PutsTheFileInOneCabinet_DrawsTheMeters()
	{
		int withFile = 0;
		foreach(FileStorage cabinet in Object.FindObjectsOfType(typeof(FileStorage)))
		{
			withFile += cabinet.hasFile ? 1 : 0;
		}
		Assert.Equal(1, withFile);
		Assert.Equal(2, GUI.drawn.FindAll(drawing => drawing.content == "meter empty").Count);
	}

	[Fact]
	public void Walk_AClickOnTheFloorWalksThePlayerThere()
	{
		Run("click Floor", "wait 5");
		Assert.Equal(0f, ThePlayer.transform.position.x, 3);
		Assert.Equal(-4.5f, ThePlayer.transform.position.y, 3);
		Assert.Equal(Vector2.zero, ThePlayer.GetComponent<PlayerController>().desiredPosition);
	}

	[Fact]
	public void HoverAndSelect_TintsTheObject_WalksToItAndSelectsIt()
	{
		Run("click Colleague");
		Assert.Equal(0.75f, Find<SpriteRenderer>("Colleague").color.b, 3);
		Assert.False(Find<AnnoyingWoman>("Colleague").hasBeenTalkedTo);
		Run("wait 2");
		Assert.True(Find<AnnoyingWoman>("Colleague").hasBeenTalkedTo);
		Assert.Same(Find<AnnoyingWoman>("Colleague"), ThePlayer.CurrentSelectedNPC);
	}

	[Fact]
	public void BossDialogue_EachAnswerMovesTheMetersAndShowsHisResponse()
	{
		// Each answer in a newly loaded office, from half insanity; the meters after each.
		float[] insanity = { 0.6f, 0.4f, 0.4f };
		float[] firedness = { 0f, 0.1f, 0f };
		for(int i = 0; i < 3; i++)
		{
			// Reloaded for each answer so that one answer's meters don't carry into the next. The
			// first round reloads the office the constructor already loaded.
			Office.Load();
			ThePlayer.GetComponent<Insanity>().DoDelta(50);
			Run("click Boss", "wait 3");
			DialogueHUD dialogue = FindObject<DialogueHUD>();
			string[] options = { dialogue.OptionText1, dialogue.OptionText2, dialogue.OptionText3 };
			string[] responses = { dialogue.ResponseText1, dialogue.ResponseText2, dialogue.ResponseText3 };
			Assert.True(Drew(dialogue.IntroText));
			Assert.All(options, option => Assert.True(Drew(option)));
			Assert.False(ThePlayer.GetComponent<PlayerController>().enabled);

			ClickDrawn(options[i]);
			// Option 1 takes insanity from 0.5 to 0.6. Option 2 takes it to 0.4 and adds 0.1
			// firedness. Option 3 takes it to 0.4 and leaves firedness at 0.
			Assert.Equal(insanity[i], InsanityPercent, 3);
			Assert.Equal(firedness[i], FirednessPercent, 3);
			Assert.True(Drew(responses[i]));

			ClickDrawn("...");
			Assert.False(dialogue.gameObject.activeSelf);
			Assert.True(ThePlayer.GetComponent<PlayerController>().enabled);
		}
	}

	[Fact]
	public void Coffee_OnceTheBossHasTalked_TheJugIsTakenFromTheMakerAndPutBack()
	{
		TalkToBoss();
		CofeeMaker maker = Find<CofeeMaker>("CoffeeMaker");
		Run("click CoffeeJug", "wait 3");
		Assert.True(ThePlayer._inventory.HasItemWithTag("Coffee"));
		Assert.Equal(CoffeeMakerState.Empty, maker.m_CoffeeMakerState);

		// The player walks off to the floor, then clicks the maker, which takes the jug back and
		// becomes its parent.
		Run("click Floor", "wait 3", "click CoffeeMaker", "wait 3");
		Assert.Equal(CoffeeMakerState.WithCoffeeJug, maker.m_CoffeeMakerState);
		Assert.False(ThePlayer._inventory.HasItemWithTag("Coffee"));
		Assert.Same(maker.transform, Find<CofeeJug>("CoffeeJug").transform.parent);
	}

	[Fact]
	public void CoffeeToTheBoss_HeTakesTheJug_TheMiniGameThenThePourCoffeeCutScenePlay()
	{
		TalkToBoss();
		Run("click CoffeeJug", "wait 3", "click Boss", "wait 2");
		// Handing the coffee to the boss moves the jug into his inventory and starts the mini game
		// at once.
		Assert.True(Find<InventoryBase>("Boss").HasItemWithTag("Coffee"));
		Assert.NotNull(FindObject<HeadMiniGame>());

		CatchBubbles();
		Assert.True(Drew("CutScenePourCoffee 1"));
		Assert.False(ThePlayer.GetComponent<PlayerController>().enabled);
		Run("wait 4.1");
		Assert.Null(FindObject<CutSceneHUD>());
		Assert.True(ThePlayer.GetComponent<PlayerController>().enabled);
	}

	[Fact]
	public void File_TheColleagueAsks_CabinetsAnswer_GivenTheFileSheStartsTheMiniGameThenTheGiveFileCutScene()
	{
		Run("click Colleague", "wait 2");
		DialogueHUD dialogue = FindObject<DialogueHUD>();
		Assert.Contains("file", dialogue.IntroText);
		Assert.True(Drew(dialogue.IntroText));
		ClickDrawn(dialogue.OptionText1);
		ClickDrawn("...");

		FileStorage first = Find<FileStorage>("Cabinet1");
		FileStorage second = Find<FileStorage>("Cabinet2");
		// The test doesn't depend on which cabinet got the file at the start; it reads hasFile to
		// tell the two apart.
		FileStorage full = first.hasFile ? first : second;
		FileStorage empty = first.hasFile ? second : first;
		Run("click " + empty.gameObject.name, "wait 2");
		Assert.True(Drew("No file there"));
		Run("click " + full.gameObject.name, "wait 2");
		Assert.True(Drew("Obtained the file"));
		Assert.False(full.hasFile);
		Assert.True(ThePlayer._inventory.HasItemWithTag("File"));

		Run("click Colleague", "wait 2");
		Assert.True(Find<InventoryBase>("Colleague").HasItemWithTag("File"));
		CatchBubbles();
		Assert.True(Drew("CutSceneGiveFile 1"));
	}

	[Fact]
	public void HeadMiniGame_BubblesFadeInAndFly_AClickCatchesOne_AnEscapedOneTurnsAngry_EnoughCaughtEndsIt()
	{
		// Keypad0 starts the mini game directly. After 2.2 seconds the first bubble is clickable
		// and the counter reads 5.
		Run("key Keypad0", "wait 2.2");
		TextMesh remaining = FindObject<TextMesh>();
		Assert.Equal("5", remaining.text);
		ClickableThoughtBubble bubble = FindObject<ClickableThoughtBubble>();
		Assert.True(bubble.m_IsClickable);
		Assert.True(bubble.GetComponentInChildren<SpriteRenderer>().color.a > 0);
		Assert.True((bubble.transform.position - FindObject<HeadMiniGame>().transform.position).magnitude > 4);

		ClickWorld(bubble.transform.position);
		// The stub's == treats a destroyed object as null, so this confirms that the caught bubble
		// was destroyed.
		Assert.True(bubble == null);
		Assert.Equal("4", remaining.text);

		// Left alone for a second, a bubble escapes, an AngryThought appears and insanity rises
		// above 0.
		Run("wait 1");
		Assert.NotNull(GameObject.Find("AngryThought"));
		Assert.True(InsanityPercent > 0);

		CatchBubbles();
		Assert.True(ThePlayer.GetComponent<PlayerController>().enabled);
		Assert.Equal("Main Camera", Camera.main.gameObject.name);
	}

	[Fact]
	public void CutScene_ShowsItsTexturesInTurn_ChangesTheMetersOnTheLast_ThenGivesControlBack()
	{
		Run("key Keypad4");
		Assert.True(Drew("CutSceneSmashRadio 1"));
		// There is no main camera while the cut scene plays. Firedness is still 0 on the first
		// texture and reaches 0.2 on the second, which is the last.
		Assert.Null(Camera.main);
		Assert.Equal(0f, FirednessPercent);
		Run("wait 2.1");
		Assert.True(Drew("CutSceneSmashRadio 2"));
		Assert.Equal(0.2f, FirednessPercent, 3);
		Run("wait 2.1");
		Assert.Null(FindObject<CutSceneHUD>());
		Assert.NotNull(Camera.main);
		Assert.True(ThePlayer.GetComponent<PlayerController>().enabled);

		// A cut scene with only one meter change still applies it.
		ThePlayer.m_CutsceneSmashRadioPrefab.GetComponent<CutSceneHUD>().insanityChange = 0;
		Run("key Keypad4", "wait 4.2");
		Assert.Equal(0.4f, FirednessPercent, 3);
	}

	[Fact]
	public void Radio_AboveHalfInsanity_IsSmashed()
	{
		// Its collider comes on a second after the start.
		ThePlayer.GetComponent<Insanity>().DoDelta(60);
		// 60 points puts insanity at 0.6, above half, so clicking the radio smashes it instead of
		// opening its dialogue.
		Run("wait 1", "click Radio", "wait 4");
		Radio radio = Find<Radio>("Radio");
		Assert.True(radio.isBroken);
		Assert.True(Drew("CutSceneSmashRadio 1"));
		Assert.Equal("broken radio", radio.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Null(GameObject.Find("RadioNotes"));
		Assert.False(radio.collider2D.enabled);
		Assert.False(radio.GetComponent<DialogueTrigger>().enabled);
	}

	[Fact]
	public void Fired_WaitsForThePlayingCutScene_ThenPlaysTheFiredOne_FadesToBlackAndRestarts()
	{
		Player firedPlayer = ThePlayer;
		// The second key's fired cut scene has to wait until the pour-coffee one has finished.
		Run("key Keypad3", "key Keypad5");
		Assert.True(Drew("CutScenePourCoffee 1"));
		Assert.False(Drew("CutSceneFired 1"));
		Run("wait 4.1");
		Assert.True(Drew("CutSceneFired 1"));
		Run("wait 2.1");
		Assert.NotNull(GameObject.Find("FadeVeil"));
		Run("wait 2.5");
		// After the veil the game restarts: the old player compares equal to null, and the new
		// player starts with no firedness.
		Assert.True(firedPlayer == null);
		Assert.Equal(0f, FirednessPercent);
	}

	[Fact]
	public void Home_TheDoorShowsWhenHovered_AClickFadesToBlackAndQuits()
	{
		Assert.False(Find<SpriteRenderer>("HouseDoor").enabled);
		Run("click HouseDoor");
		Assert.True(Find<SpriteRenderer>("HouseDoor").enabled);
		Assert.Null(GameObject.Find("UI"));
		Run("wait 6");
		Assert.True(Application.hasQuit);
		// Six seconds later the game has quit and the veil is fully opaque, checked to one decimal
		// place.
		Assert.Equal(1f, Find<SpriteRenderer>("FadeVeil").color.a, 1);
	}

	[Fact]
	public void DebugKeys_StartTheMiniGameAndTheCutScenes()
	{
		Run("key Keypad0");
		Assert.NotNull(FindObject<HeadMiniGame>());
		string[] cutScenes = { "CutSceneSlapWithFile", "CutSceneSmashBoss", "CutScenePourCoffee", "CutSceneSmashRadio" };
		// Keypad1 to Keypad4 start these scenes in this order. The office is reloaded before each
		// so that no earlier cut scene is still playing.
		for(int i = 0; i < cutScenes.Length; i++)
		{
			Office.Load();
			Run("key Keypad" + (i + 1));
			Assert.True(Drew(cutScenes[i] + " 1"));
		}
	}

	[Fact]
	public void Stairs_DropTheirColliderForAPlayerWalkingBelowThem_AndLogWhenClicked()
	{
		Collider2D stairs = Find<Collider2D>("Stairs");
		// Walking below the stairs turns their collider off until the player has arrived.
		Run("click Floor");
		Assert.False(stairs.enabled);
		Run("wait 3");
		Assert.True(stairs.enabled);
		Run("click Stairs");
		Assert.Contains("Hey stairway", m_Log.ToString());
	}

	[Fact]
	public void NavMeshWalker_AClickSendsItThere_FacingItsWay()
	{
		PlayerNavMeshAgent walker = Find<PlayerNavMeshAgent>("Walker");
		// A target to the left makes the walker face left at once, with its x scale flipped
		// negative; two seconds later it stands at x -7.
		ClickWorld(new Vector3(-7, -3, 0));
		Assert.False(walker.facingRight);
		Assert.True(walker.transform.localScale.x < 0);
		Run("wait 2");
		Assert.Equal(-7f, walker.transform.position.x, 3);
	}

	[Fact]
	public void DialogueOption_TurnsRedWhileHovered_AndLogsWhenClicked()
	{
		Run("click DialogueOption");
		Assert.Equal(Color.red, Find<GUIText>("DialogueOption").color);
		Assert.Contains("Selected: DialogueOption", m_Log.ToString());
		Run("click Floor");
		Assert.Equal(Color.white, Find<GUIText>("DialogueOption").color);
	}

	[Fact]
	public void Meters_StayBetweenZeroAndFull()
	{
		// Values below zero or past full are clamped: -10 leaves 0, and 250 points give 1.
		ThePlayer.GetComponent<Insanity>().DoDelta(-10);
		ThePlayer.GetComponent<Firedness>().DoDelta(-10);
		Assert.Equal(0f, InsanityPercent);
		Assert.Equal(0f, FirednessPercent);
		ThePlayer.GetComponent<Insanity>().DoDelta(250);
		Assert.Equal(1f, InsanityPercent);
	}

	[Fact]
	public void Inventory_RefusesNothing_AndFindsNoMissingTag()
	{
		Assert.False(ThePlayer._inventory.AddItem(null));
		Assert.Null(ThePlayer._inventory.FindAndRemoveFirstObjectWithTag("File"));
	}

	[Fact]
	public void Jug_BeforeTheBossHasTalked_StaysInTheMaker()
	{
		Run("click CoffeeJug", "wait 3");
		Assert.False(ThePlayer._inventory.HasItemWithTag("Coffee"));
		Assert.Equal(CoffeeMakerState.WithCoffeeJug, Find<CofeeMaker>("CoffeeMaker").m_CoffeeMakerState);
	}

	[Fact]
	public void Radio_AtHalfInsanity_IsNotSmashed_WalkingIntoItOpensItsDialogue()
	{
		// Exactly half is not enough to smash the radio. Walking into it opens the radio's
		// dialogue and disables the controller.
		ThePlayer.GetComponent<Insanity>().DoDelta(50);
		Run("click Radio", "wait 5");
		Assert.False(Find<Radio>("Radio").isBroken);
		DialogueHUD dialogue = FindObject<DialogueHUD>();
		Assert.Equal("RadioDialogue", dialogue.gameObject.name);
		Assert.True(Drew(dialogue.IntroText));
		Assert.False(ThePlayer.GetComponent<PlayerController>().enabled);
	}

	[Fact]
	public void CoffeeAtFullInsanity_TheMiniGameEndsOnAnEscape_ThenTheSmashBossCutScenePlays()
	{
		TalkToBoss();
		ThePlayer.GetComponent<Insanity>().DoDelta(100);
		Run("click CoffeeJug", "wait 3", "click Boss", "wait 4");
		Assert.Null(FindObject<HeadMiniGame>());
		Assert.True(Drew("CutSceneSmashBoss 1"));
	}

	[Fact]
	public void UnknownCommand_PrintsTheCommandsAndChangesNothing()
	{
		float time = Time.time;
		// A bare "click" and a "wait" without a number count as unknown too. Each of the three
		// prints the command list once, and no time passes.
		Run("dance", "click", "wait soon");
		Assert.Equal(time, Time.time);
		// Split gives one more piece than there are matches, hence the minus one.
		Assert.Equal(3, m_Log.ToString().Split("commands: click NAME").Length - 1);
	}
}
