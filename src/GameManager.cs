/*
 * Starts a game for the saved difficulty when the scene loads and, on Escape, asks for
 * confirmation before loading scene 0.
 */
using System;
using UnityEngine;

public class GameManager : MonoBehaviour
{
   static Action<bool> action; 

	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Play is stopped before the map is built and started after; an unset difficulty reads as
        // 0.
        GamePlayMgr.Instance.PlayStop();
        GamePlayMgr.Instance.InitMap(PlayerPrefs.GetInt("difficulty"));
        GamePlayMgr.Instance.PlayStart();
	}
	
	// Update is called once per frame
	void Update () {
	
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ExitGame();
        }
	}

    void ExitGame()
    {
        DialogManager.Instance.SetLabel("Yes", "No", string.Empty);
        DialogManager.Instance.ShowSelectDialog("Are you sure you want to exit to Main Menu?", delegate(bool result)
        { 
            if(result)
                Application.LoadLevel(0);
        });
        
    }
}
