/*
 * Turns taps on the minefield into game actions while the game is in its play state. Each frame,
 * Update reports touch start and end to GamePlayMgr. On release it casts a ray from the main
 * camera at the board. In Byte mode the hit block is revealed through CheckCommon, and in Flag
 * mode it is flagged through CheckFlag. Awake caches the camera's start position and its
 * DragCamera before Start selects Byte mode, and the zoom methods switch dragging and zoom factor
 * together.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamePlayInput : MonoBehaviour {

	public tk2dCamera camera;

	private DragCamera dragCamera;

	/// <summary>
	/// Captured in Awake so SetZoomOut can put the camera back where it started after a zoomed-in
	/// drag has moved it.
	/// </summary>
	private Vector3 cameraInitialPosition;


	//input types
	private enum InputType
	{
		Byte,
		Flag
	}

	public void SetByteInput ()
	{
		currentInput = InputType.Byte;
		biteTexture.SetSprite ("game_mouth_selected");
		flagTexture.SetSprite ("game_flag_no_selected");
	}

	public void SetFlagInput ()
	{
		currentInput = InputType.Flag;
		biteTexture.SetSprite ("game_mouth_no_selected");
		flagTexture.SetSprite ("game_flag_selected");
	}

	/// <summary>
	/// Bit mask built in Awake from the index of the "Ignore Raycast" layer; both raycasts in
	/// Update only hit colliders on that layer.
	/// </summary>
	private int layerMask;
	private InputType currentInput;

	public AudioSource audioSource;
	public AudioClip[] biteSounds;
	public AudioClip flagSound;

	public tk2dSlicedSprite biteTexture;
	public tk2dSlicedSprite flagTexture;


	/// <summary>
	/// Set by SetCanTapTiles and SetCantTapTiles; while false, Update ignores every tap, including
	/// the touch start and end reports.
	/// </summary>
	private bool canTapTiles = true;

	// Use this for initialization
	void Start ()
	{
		SetByteInput ();
	}

	void Awake ()
	{
		layerMask = 1 << LayerMask.NameToLayer ("Ignore Raycast");
		
		cameraInitialPosition = camera.transform.position;
		dragCamera = camera.GetComponent<DragCamera> ();
	}

	public void SetZoomIn() {
		// Dragging is only switched on while zoomed in; SetZoomOut switches it off again and
		// resets the position, so the board returns to its unzoomed framing.
		dragCamera.cameraDragging = true;
		camera.GetComponent<tk2dCamera> ().ZoomFactor = 1.5f;
	}

	public void SetZoomOut() {
		dragCamera.cameraDragging = false;
		camera.GetComponent<tk2dCamera> ().ZoomFactor = 1.0f;
		camera.transform.position = cameraInitialPosition;
	}

	// Update is called once per frame
	void Update ()
	{
		// Nothing is handled outside the play state, while taps are blocked, or during an active
		// camera drag.
		if (GamePlayMgr.Instance.PlayState == GamePlayState.GAME_STATE.PLAY && canTapTiles && !dragCamera.isDragging) {
				if (Input.GetMouseButtonDown (0)) {
						GamePlayMgr.Instance.SetIsTouching ();
				} else if (Input.GetMouseButtonUp (0)) {
						GamePlayMgr.Instance.SetStoppedTouching ();
				}


				// Tiles react on release rather than press, and not when the press turned into a
				// camera drag, so panning the view never reveals or flags a tile.
				if (Input.GetMouseButtonUp (0) && currentInput == InputType.Byte && !dragCamera.GetCameraDragged ()) {
						Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
						
						RaycastHit hit;
						
						if (Physics.Raycast (ray, out hit, 20, layerMask)) {
				
								MapBlockData mapBlockData = hit.transform.GetComponent<MapBlockData> ();
								int indexX = mapBlockData.m_indexX;
								int indexY = mapBlockData.m_indexY;
				
								// Mines are laid on the first reveal, with the tapped coordinates
								// passed to InitMine, and only after that is the tapped tile
								// checked.
								if (!MineMapData.Instance.IsCreateMine) {
										GamePlayMgr.Instance.InitMine (indexX, indexY);
										CheckCommon (indexX, indexY);
								} else {
										CheckCommon (indexX, indexY);
								}
								
						}
				} else if (Input.GetMouseButtonUp (0) && currentInput == InputType.Flag && !dragCamera.GetCameraDragged ()) {
						Ray ray = Camera.main.camera.ScreenPointToRay (Input.mousePosition);
						RaycastHit hit;
			
						if (Physics.Raycast (ray, out hit, 20, layerMask)) {
								MapBlockData mapBlockData = hit.transform.GetComponent<MapBlockData> ();
								int indexX = mapBlockData.m_indexX;
								int indexY = mapBlockData.m_indexY;
				
								CheckFlag (indexX, indexY);
						}
				}
		}
	}

	private void CheckFlag (int x, int y)
	{
		if (MineMapData.Instance.RightClick (x, y)) {
				PlayFlagSound ();
				GamePlayMgr.Instance.CheckFlag (x, y);
		}
	}

	private void CheckCommon (int x, int y)
	{
		List<Vector2> tempList;
		
		// LeftClick returning true means the tile held a bomb; otherwise tempList holds the cells
		// it opened, and each one is animated in its own coroutine.
		if (!MineMapData.Instance.LeftClick (x, y, out tempList)) {
				PlayBiteSound ();

				foreach (Vector2 value_vector2 in tempList) {
						StartCoroutine (GamePlayMgr.Instance.CycleTextures ((int)value_vector2.x, (int)value_vector2.y));
				}	
		} else {
				GamePlayMgr.Instance.OpenBomb (x, y);
		}
	}

	public void PlayBiteSound () {
		// The pref defaults to 1, so effects play until the player turns them off in the menu.
		if (PlayerPrefs.GetInt(MenuManager.SETTINGS_SOUND_FX, 1) == 1) {
				// Random.Range with int arguments excludes the upper bound, so with three clips
				// the index is 0, 1 or 2.
				int cur_index = Random.Range (0, biteSounds.Length);
				audioSource.PlayOneShot(biteSounds[cur_index]);
		}
	}

	public void PlayFlagSound () {
		if (PlayerPrefs.GetInt(MenuManager.SETTINGS_SOUND_FX, 1) == 1) {
			audioSource.PlayOneShot(flagSound);
		}
	}

	public void SetCanTapTiles ()
	{
		canTapTiles = true;
	}
	
	public void SetCantTapTiles ()
	{
		canTapTiles = false;
	}
}
