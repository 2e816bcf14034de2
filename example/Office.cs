// The start's level 0, the office: one of each scripted thing, built from the game's own classes
// with blank placeholder textures and sprites, and its prefabs kept out of the scene. It sets the
// serialized fields the way the engine would from the level's file.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Office
{
	// Registers the office as level 0, loads it and runs the frame that wakes it.
	public static void Load()
	{
		Application.RegisterLevel(0, Build);
		Application.LoadLevel(0);
		Application.RunFrame();
	}

	private static void Build()
	{
		GameObject camera = Make("Main Camera", 0, 0, -10, null);
		// Camera.main goes by this tag; the mini game's camera carries it too, and the tests
		// expect this one to be the main camera again once the mini game ends.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographicSize = 6;

		GameObject player = Make("Player", -6, -3, 1, null);
		AddSprite(player, "player");
		player.AddComponent<InventoryBase>();
		player.AddComponent<Insanity>();
		player.AddComponent<Firedness>();
		Player playerScript = player.AddComponent<Player>();
		player.AddComponent<PlayerController>();
		player.AddComponent<CharacterController2D>();
		GameObject playerTrigger = Make("PlayerTrigger", -6, -3, 1, player);
		playerTrigger.AddComponent<Collider2D>();
		playerTrigger.AddComponent<CC2DTriggerHelper>();
		GameObject veil = Make("FadeVeil", -6, -3, 0, player);
		Set(playerScript, "m_FadeToBlackVeilSpriteRender", AddSprite(veil, "veil"));
		veil.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
		// Bounds here take an object's scale as its size, so the veil spans 40 by 30 units around
		// the player, well over the 12 units an orthographic size of 6 shows top to bottom.
		veil.transform.localScale = new Vector3(40, 30, 1);
		veil.SetActive(false);
		GameObject thought = Make("PlayerThought", -6, -2, 1, player);
		AddSprite(thought, "thought");
		thought.SetActive(false);
		Set(playerScript, "m_ThoughtBubble", thought);
		Set(playerScript, "m_SanityClouds", Make("SanityClouds", -6, -2, 1, player).AddComponent<ParticleSystem>());
		Set(playerScript, "m_MiniGameScenePrefab", MiniGame());
		// The two numbers are the insanity and firedness changes the cut scene applies; the tests
		// read a firedness change of 20 as 0.2 on the meter.
		Set(playerScript, "m_FileSlapCutScenePrefab", CutScene("CutSceneSlapWithFile", -30, 30));
		Set(playerScript, "m_FileGiveCutScenePrefab", CutScene("CutSceneGiveFile", 0, 0));
		Set(playerScript, "m_CutsceneSmashBossWithCoffeePrefab", CutScene("CutSceneSmashBoss", -50, 50));
		Set(playerScript, "m_CutscenePourCoffeePrefab", CutScene("CutScenePourCoffee", 0, 0));
		// Assigned directly, as the tests reach this field through the player.
		playerScript.m_CutsceneSmashRadioPrefab = CutScene("CutSceneSmashRadio", -30, 20);
		Set(playerScript, "m_CutsceneFiredPrefab", CutScene("CutSceneFired", 0, 0));

		GameObject ui = new GameObject("UI");
		MeterManager meters = ui.AddComponent<MeterManager>();
		meters.emptyTex = Texture("meter empty", 40, 300);
		meters.fullTex = Texture("meter full", 40, 300);
		meters.firedTex = Texture("fired icon", 64, 64);
		meters.angryTex = Texture("angry icon", 64, 64);
		meters.happyTex = Texture("happy icon", 64, 64);
		meters.style = new GUIStyle();
		ui.AddComponent<FileHUD>().backgroundTex = Texture("file notice", 300, 60);

		GameObject boss = Thing("Boss", 6, -3, 0, null);
		boss.AddComponent<InventoryBase>();
		Set(boss.AddComponent<BossMan>(), "m_BossDialogHUD", Dialogue("BossDialogue", null));

		GameObject maker = Thing("CoffeeMaker", 3, 2, 0, null);
		maker.AddComponent<CofeeMaker>().m_CoffeeMakerState = CoffeeMakerState.WithCoffeeJug;
		GameObject jug = Thing("CoffeeJug", 3, 2, -1, maker);
		jug.transform.localScale = new Vector3(0.6f, 0.6f, 1);
		// Inventories are asked for items by this tag, and the tests check for it after the jug is
		// taken.
		jug.tag = "Coffee";
		jug.AddComponent<CofeeJug>();

		GameObject colleague = Thing("Colleague", -3, 2, 0, null);
		colleague.AddComponent<InventoryBase>();
		Set(colleague.AddComponent<AnnoyingWoman>(), "m_DialogHUD", Dialogue("ColleagueDialogue", "Hopkins, be a dear and find me the Henderson file. It is in one of the cabinets."));
		Thing("Cabinet1", -6, 2, 0, null).AddComponent<FileStorage>();
		Thing("Cabinet2", 0, 2, 0, null).AddComponent<FileStorage>();

		GameObject radio = Thing("Radio", 7, 4, 0, null);
		// The trigger starts off; the tests click the radio only after a second, when it is on.
		radio.GetComponent<Collider2D>().isTrigger = true;
		radio.GetComponent<Collider2D>().enabled = false;
		radio.AddComponent<Radio>().brokenSprite = Placeholder("broken radio");
		radio.AddComponent<DialogueTrigger>().dialogHud = Dialogue("RadioDialogue", "The radio crackles: \"...and now, six more hours of smooth office jazz!\"");
		GameObject notes = Make("RadioNotes", 7, 4.5f, 0, radio);
		notes.AddComponent<ParticleSystem>();
		notes.AddComponent<Renderer>();
		notes.AddComponent<ParticleSortingLayerFix>();

		GameObject door = Thing("HouseDoor", -7.5f, 0, 0, null);
		door.GetComponent<SpriteRenderer>().enabled = false;
		door.AddComponent<HouseDoor>();

		GameObject stairs = Thing("Stairs", 0, -1, 0, null);
		// A scale of 2 makes the stairs cover x from -1 to 1 and y from -2 to 0.
		stairs.transform.localScale = new Vector3(2, 2, 1);
		stairs.AddComponent<PhantomFloor>();
		stairs.AddComponent<StairwayTrigger>();

		GameObject floor = Make("Floor", 0, -4.5f, 0, null);
		// Covers x from -8 to 8 and y from -5 to -4.
		floor.transform.localScale = new Vector3(16, 1, 1);
		Set(floor.AddComponent<PlatformWithNavMesh>(), "m_MeshRenderer", floor.AddComponent<MeshRenderer>());

		GameObject walker = Make("Walker", -3, -3, 0, null);
		AddSprite(walker, "walker");
		walker.AddComponent<NavMeshAgent>();
		walker.AddComponent<Animator>();
		walker.AddComponent<PlayerNavMeshAgent>();

		GameObject option = Make("DialogueOption", -3, 5, 0, null);
		option.transform.localScale = new Vector3(3, 1, 1);
		option.AddComponent<GUIText>();
		option.AddComponent<Collider2D>();
		option.AddComponent<DialogueOption>();
	}

	private static GameObject MiniGame()
	{
		GameObject bubble = Prefab("ThoughtBubble");
		bubble.AddComponent<Collider2D>();
		ClickableThoughtBubble bubbleScript = bubble.AddComponent<ClickableThoughtBubble>();
		Set(bubbleScript, "m_ThoughtBubbleSpriteRenderer", AddSprite(Make("Thought", 0, 0, 0, bubble), "thought"));
		GameObject angry = Make("AngryThought", 0, 0, 0, bubble);
		Set(bubbleScript, "m_AngrySpriteRenderer", AddSprite(angry, "angry thought"));
		angry.SetActive(false);

		GameObject miniGame = Prefab("HeadMiniGame");
		HeadMiniGame game = miniGame.AddComponent<HeadMiniGame>();
		// The bubble is a prefab of its own, outside the mini game's hierarchy, so Instantiate
		// leaves this field on the prefab while the camera and text fields move to the copies.
		Set(game, "m_ClickableThoughtBubblePrefab", bubble);
		GameObject camera = Make("MiniGameCamera", 0, 0, -10, miniGame);
		camera.tag = "MainCamera";
		Set(game, "miniGameCamera", camera.AddComponent<Camera>());
		camera.GetComponent<Camera>().orthographicSize = 10;
		Set(game, "m_RemainingText", Make("Remaining", 0, 9, 0, miniGame).AddComponent<TextMesh>());
		return miniGame;
	}

	private static GameObject CutScene(string _name, float _insanityChange, float _firednessChange)
	{
		GameObject cutScene = Prefab(_name);
		CutSceneHUD hud = cutScene.AddComponent<CutSceneHUD>();
		// The tests find each drawing by its texture's name, as "CutSceneFired 1".
		Set(hud, "m_Scenes", new List<Texture2D> { Texture(_name + " 1", 800, 600), Texture(_name + " 2", 800, 600) });
		hud.insanityChange = _insanityChange;
		hud.firednessChange = _firednessChange;
		return cutScene;
	}

	// A dialogue window, inactive until somebody opens it. Its texts are the code's defaults but for
	// the intro text, where one is given.
	private static DialogueHUD Dialogue(string _name, string _introText)
	{
		GameObject hud = new GameObject(_name);
		DialogueHUD dialogue = hud.AddComponent<DialogueHUD>();
		Set(dialogue, "chatBoxTexture", Texture("chat box", 900, 320));
		Set(dialogue, "happyHead", Texture("happy head", 100, 100));
		dialogue.otherParticipantHeadTexture = Texture(_name + " head", 100, 100);
		Set(dialogue, "happyHeadPos", new Vector2(20, 20));
		Set(dialogue, "otherParticipantHeadPos", new Vector2(630, 20));
		// The happy head is 100 wide from 20, so text 480 wide from 140 ends at 620, just before
		// the other head at 630.
		Set(dialogue, "otherParticipantTextPos", new Vector2(140, 20));
		Set(dialogue, "otherParticipantTextScale", new Vector2(480, 80));
		Set(dialogue, "optionPosition1", new Vector2(140, 110));
		Set(dialogue, "optionScale", new Vector2(480, 50));
		if(_introText != null)
		{
			dialogue.IntroText = _introText;
		}
		hud.SetActive(false);
		return dialogue;
	}

	private static GameObject Make(string _name, float _x, float _y, float _z, GameObject _parent)
	{
		GameObject made = new GameObject(_name);
		// Position first, parent after: setting a parent keeps the world position, so the numbers
		// given are world coordinates and a child placed where its parent stands gets a zero
		// offset.
		made.transform.position = new Vector3(_x, _y, _z);
		if(_parent != null)
		{
			made.transform.parent = _parent.transform;
		}
		return made;
	}

	// Something that can be seen and pointed at: a sprite and a collider.
	private static GameObject Thing(string _name, float _x, float _y, float _z, GameObject _parent)
	{
		GameObject thing = Make(_name, _x, _y, _z, _parent);
		AddSprite(thing, _name);
		thing.AddComponent<Collider2D>();
		return thing;
	}

	private static GameObject Prefab(string _name)
	{
		GameObject prefab = new GameObject(_name);
		// Neither the prefab nor its children are active or found in the scene; its instances are.
		prefab.isPrefab = true;
		return prefab;
	}

	private static SpriteRenderer AddSprite(GameObject _gameObject, string _sprite)
	{
		SpriteRenderer renderer = _gameObject.AddComponent<SpriteRenderer>();
		renderer.sprite = Placeholder(_sprite);
		return renderer;
	}

	private static Sprite Placeholder(string _name)
	{
		Sprite sprite = new Sprite();
		sprite.name = _name;
		return sprite;
	}

	private static Texture2D Texture(string _name, int _width, int _height)
	{
		Texture2D texture = new Texture2D(_width, _height);
		texture.name = _name;
		return texture;
	}

	private static void Set(object _target, string _field, object _value)
	{
		// GetField looks at the runtime type only, so a private field of a base class or a
		// misspelt name gives null and the call throws NullReferenceException.
		_target.GetType().GetField(_field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(_target, _value);
	}
}
