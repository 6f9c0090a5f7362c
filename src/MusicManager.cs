/*
 * Keeps one music object tagged "Music" by creating it from MusicPrefab only when none is found,
 * then mutes its AudioSource if the music setting is off.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
	public GameObject MusicPrefab;

	// Use this for initialization
	void Start ()
	{
		if (GameObject.FindGameObjectWithTag ("Music") == null) {
				Instantiate (MusicPrefab);
		}

		Debug.Log(PlayerPrefs.GetInt (MenuManager.SETTINGS_MUSIC, 1));

		if (PlayerPrefs.GetInt (MenuManager.SETTINGS_MUSIC, 1) == 0) {
				var music = GameObject.FindGameObjectWithTag ("Music");
				music.GetComponent<AudioSource> ().mute = true;
		}

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
