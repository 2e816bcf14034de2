/*
 * Interrupts normal play for mini-games and cut scenes. It spawns their prefabs at (1024,1024,0),
 * away from the play area, turns off the main camera and PlayerController while they run, and
 * turns both back on from completion callbacks. When the head mini-game ends, the exact type of
 * the last selected NPC and the Insanity percentage choose the cut scene that follows. Firing
 * waits until no cut scene is running, then plays the fired cut scene and fades to black before
 * reloading level 0. EnterHouse fades and quits instead.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour 
{	
	[SerializeField] GameObject m_MiniGameScenePrefab;
	HeadMiniGame m_MiniGame;
	
	[SerializeField] GameObject m_FileSlapCutScenePrefab;
	[SerializeField] GameObject m_FileGiveCutScenePrefab;
	[SerializeField] GameObject m_CutsceneSmashBossWithCoffeePrefab;
	[SerializeField] GameObject m_CutscenePourCoffeePrefab;
	[SerializeField] public GameObject m_CutsceneSmashRadioPrefab;
	[SerializeField] GameObject m_CutsceneFiredPrefab;
	
	[SerializeField] SpriteRenderer m_FadeToBlackVeilSpriteRender;
	
	[SerializeField] GameObject m_ThoughtBubble;
	
	[SerializeField] ParticleSystem m_SanityClouds;
	
	
	public InventoryBase _inventory;
	
	public SelectableObjectBase CurrentSelectedNPC { get; set; }
	
	Camera m_PlayerCamera;
	
	public bool inCutScene = false;
	public bool isFired = false;
	
	public void Awake()
	{
		_inventory = GetComponent<InventoryBase>();
	}
	
	public static Player GetLocalPlayer()
	{
		return (Player)FindObjectOfType(typeof(Player));
	}
	
	public bool HasThoughtBubble
	{
		get { return m_ThoughtBubble.activeInHierarchy; }
		set { m_ThoughtBubble.SetActive(value); }
	}
	
	void Update ()
	{		
		if(m_SanityClouds != null) {
			// Emission is 5 times the insanity percentage above 0.25, clamped at zero: a
			// percentage of 0.75 gives 2.5, and 0.25 or less gives none.
			m_SanityClouds.emissionRate = 5 * Mathf.Max(0,GetComponent<Insanity>().GetPercent() - 0.25f);
		}
		if(Input.GetKeyDown(KeyCode.Keypad0)) {
			SpawnMiniGame();
		}
		if(Input.GetKeyDown(KeyCode.Keypad1)) {
			SpawnCutScene(m_FileSlapCutScenePrefab);
		}
		if(Input.GetKeyDown(KeyCode.Keypad2)) {
			SpawnCutScene(m_CutsceneSmashBossWithCoffeePrefab);
		}
		if(Input.GetKeyDown(KeyCode.Keypad3)) {
			SpawnCutScene(m_CutscenePourCoffeePrefab);
		}
		if(Input.GetKeyDown(KeyCode.Keypad4)) {
			SpawnCutScene(m_CutsceneSmashRadioPrefab);
		}
		if(Input.GetKeyDown(KeyCode.Keypad5)) {
			GetComponent<Firedness>().DoDelta(100);						
		}
	}

	public void SpawnCutScene(GameObject _cutScenePrefab)
	{
		// A null prefab does nothing, so control is never taken away without a callback to give it
		// back.
		if(_cutScenePrefab) {
			RelenquishControl();
					
			CutSceneHUD _cutSceneHUD = (Instantiate(_cutScenePrefab, new Vector3(1024,1024,0), Quaternion.identity) as GameObject).GetComponent<CutSceneHUD>();
			// Set before StartCutScene, so an OnFired call during the scene is deferred rather
			// than stacking a second scene.
			inCutScene = true;
			_cutSceneHUD.StartCutScene(OnCutSceneCompleted);
		}
	}
	
	void RelenquishControl()
	{
		// Camera.main only finds an active camera, so the reference is cached here before
		// deactivation; RegainControl relies on this cached copy.
		m_PlayerCamera = Camera.main;
		m_PlayerCamera.gameObject.SetActive(false);
		GetLocalPlayer().GetComponent<PlayerController>().enabled = false;		
	}
	
	void RegainControl()
	{
		GetLocalPlayer().GetComponent<PlayerController>().enabled = true;
		if(m_PlayerCamera != null) {
			m_PlayerCamera.gameObject.SetActive(true);	
		}
	}
	
	public void SpawnMiniGame()
	{
		RelenquishControl();
	
		GameObject _newMiniGame = Instantiate(m_MiniGameScenePrefab, new Vector3(1024,1024,0), Quaternion.identity) as GameObject;
		
		m_MiniGame = _newMiniGame.GetComponent<HeadMiniGame>();
		m_MiniGame.StartMiniGame(this, OnMiniGameCompleted);
	}
	
	/// <summary>
	/// Called when the mini game has successfully completed.
	/// </summary>
	public void OnMiniGameCompleted()
	{
		Destroy(m_MiniGame.gameObject);
		m_MiniGame = null;

		// Control comes back before the follow-up cut scene, so the camera is active again when
		// SpawnCutScene caches Camera.main.
		RegainControl();
			
		if(CurrentSelectedNPC != null) {
			// An exact type match, so subclasses of BossMan or AnnoyingWoman get no cut scene. A
			// percentage of 1 or more picks the violent scene.
			if(CurrentSelectedNPC.GetType()==typeof(BossMan)) {
				if(GetLocalPlayer().GetComponent<Insanity>().GetPercent()>=1)
					SpawnCutScene(m_CutsceneSmashBossWithCoffeePrefab);
				else 
					SpawnCutScene(m_CutscenePourCoffeePrefab);
			}
			
			if(CurrentSelectedNPC.GetType()==typeof(AnnoyingWoman)) {
				if(GetLocalPlayer().GetComponent<Insanity>().GetPercent()>=1)
					SpawnCutScene(m_FileSlapCutScenePrefab);
				else
					SpawnCutScene(m_FileGiveCutScenePrefab);
			}
		}
	}

	/// <summary>
	/// Regain control of our player.
	/// </summary>
	void OnCutSceneCompleted()
	{
		RegainControl();
		inCutScene = false;
		
		// Completes a firing that OnFired deferred because a cut scene was running.
		if(isFired)
			OnFired();
	}

	public void OnFired()
	{
		isFired = true;
		
		// While a cut scene runs, isFired stays true and OnCutSceneCompleted calls back in here
		// later.
		if(!inCutScene) {
			GetLocalPlayer().GetComponent<PlayerController>().enabled = false;
			SpawnCutScene(m_CutsceneFiredPrefab);
			
			StartCoroutine(FadeToBlackAndRestartGame());
			
			// Cleared so that the fired cut scene's own completion does not start firing again.
			isFired = false;
		}
	}
	
	private IEnumerator FadeToBlackAndRestartGame()
	{
		var _fadeToBlackAlpha = 0.0f;
		// The body runs only once, because it ends in yield break.
		while(true) {
			yield return new WaitForSeconds(2.0f);

			// Display fade to black veil
			m_FadeToBlackVeilSpriteRender.gameObject.SetActive(true);
			while(m_FadeToBlackVeilSpriteRender.color.a < 1.0f) {
				// Alpha rises by 0.5 per second from zero, so the fade takes about two seconds
				// after the two-second wait.
				_fadeToBlackAlpha += 0.5f * Time.deltaTime;
				m_FadeToBlackVeilSpriteRender.color = new Color(0,0,0,_fadeToBlackAlpha);
				yield return null;
			}
			
			// Restart the game by loading level 0
			Application.LoadLevel(0);
			yield break;
		}
	}
	
	public void EnterHouse()
	{
		StartCoroutine(FadeToBlackAndQuitApplication());
	}
	
	private IEnumerator FadeToBlackAndQuitApplication()
	{
		var _fadeToBlackAlpha = 0.0f;
		while(true) {

			// GameObject.Find only returns active objects, so this needs an active object named
			// "UI".
			GameObject.Find("UI").SetActive(false);
			GetComponent<PlayerController>().enabled = false;
			
			// Display fade to black veil
			m_FadeToBlackVeilSpriteRender.gameObject.SetActive(true);
			while(m_FadeToBlackVeilSpriteRender.color.a < 1.0f) {
				// At 0.25 per second the fade lasts about four seconds, then one more second
				// passes before quitting.
				_fadeToBlackAlpha += 0.25f * Time.deltaTime;
				m_FadeToBlackVeilSpriteRender.color = new Color(0,0,0,_fadeToBlackAlpha);
				yield return null;
			}
			
			yield return new WaitForSeconds(1.0f);
			
			Application.Quit();
			yield break;
		}
	}
}
