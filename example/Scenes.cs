using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the two scenes as the engine's editor holds them: one object a script, each serialized
/// or public field pointing at the scene's object of its script type, or at a placeholder named
/// after the field; popup contents under their containers, containers in their first states.
/// </summary>
public static class Scenes
{
	// The board materials in MapObjectViewer.MAT_STATE order, named by the character they print.
	const string BOARD_MATERIALS = ".12345678#F?*oooooo";

	static bool s_registered;
	static Dictionary<string, GameObject> s_placeholders = new Dictionary<string, GameObject>();

	/// <summary>
	/// The placeholders for GameObject fields of the loaded scene: shown on screen while active.
	/// </summary>
	public static readonly List<GameObject> Containers = new List<GameObject>();

	/// <summary>
	/// Registers "Menu" (0) and "Game" (1) in build order.
	/// </summary>
	public static void Register()
	{
		if (s_registered)
			return;
		s_registered = true;
		Host.AddScene("Menu", BuildMenu);
		Host.AddScene("Game", BuildGame);
	}

	#region Scenes
	static void BuildMenu()
	{
		Build(typeof(MenuManager), typeof(HomeManager), typeof(MusicManager), typeof(HighScoreManager),
		      typeof(SupersonicController), typeof(UIInputManager));

		Under("homeContainer", "background");
		Under("settingsContainer", "musicGraphic", "soundEffectsGraphic", "vibrationGraphic");
		Under("highscoreContainer", Named(name => name.Contains("Label")));
		Under("achievementsContainer", Named(name => name.StartsWith("Ach_")));
		Under("noAdsContainer", "noAdsGraphic", "coinsCountNoAds");
		Hide("DifficultyContainer", "popupContainer", "settingsContainer", "highscoreContainer",
		     "achievementsContainer", "howToPlayContainer");
		s_placeholders["noAdsContainer"].AddComponent<BoxCollider>();

		GameObject music = Prefab("MusicPrefab");
		music.tag = "Music";
		music.AddComponent<AudioSource>().clip = new AudioClip("music");
	}

	static void BuildGame()
	{
		Build(typeof(GameManager), typeof(GamePlayMgr), typeof(GamePlayInput), typeof(GamePlayState),
		      typeof(UIGameState), typeof(MapObjectViewer), typeof(HighScoreManager),
		      typeof(SupersonicController), typeof(UIInputManager));

		Under("gameOverContainer", "gameOverTitle", "timeCount", "gamesPlayedCount", "gamesWonCount", "coinsCountGameOver");
		Under("rewindContainer", "countdown", "coinsCountToRewind");
		Under("noAdsContainer", "noAdsGraphic", "coinsCountNoAds");
		Hide("gameOverContainer", "rewindContainer");
		s_placeholders["noAdsContainer"].AddComponent<BoxCollider>();
		s_placeholders["m_mineCount"].GetComponent<TextMesh>().text = "0";
		s_placeholders["m_timeCount"].GetComponent<TextMesh>().text = "0";

		GameObject block = Prefab("m_blockPrefab");
		block.AddComponent<MapBlockData>();
		block.AddComponent<Renderer>();
		block.AddComponent<BoxCollider>();
	}
	#endregion

	#region Building
	/// <summary>
	/// The main camera, one object for each script, then every field that the scene sets.
	/// </summary>
	static void Build(params Type[] scripts)
	{
		s_placeholders = new Dictionary<string, GameObject>();
		Containers.Clear();

		var camera = new GameObject("MainCamera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -10f);
		camera.AddComponent<Camera>();
		camera.AddComponent<tk2dCamera>();
		camera.AddComponent<DragCamera>();

		var behaviours = new Dictionary<Type, Component>();
		foreach (Type type in scripts)
			behaviours[type] = new GameObject(type.Name).AddComponent(type);

		foreach (Component behaviour in behaviours.Values)
		{
			foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && field.GetValue(behaviour) == null)
					field.SetValue(behaviour, Refer(field, behaviours, camera));
			}
		}
	}

	static object Refer(FieldInfo field, Dictionary<Type, Component> behaviours, GameObject camera)
	{
		Type type = field.FieldType;
		string name = field.Name;
		if (behaviours.ContainsKey(type))
			return behaviours[type];
		if (type == typeof(Camera))
			return camera.GetComponent<Camera>();
		if (type == typeof(tk2dCamera))
			return camera.GetComponent<tk2dCamera>();
		if (type == typeof(Material[]))
			return Array.ConvertAll(BOARD_MATERIALS.ToCharArray(), c => new Material(c.ToString()));
		if (type == typeof(Texture[]))
			return Array.ConvertAll(new[] { 1, 2, 3, 4, 5, 6 }, i => new Texture("donut" + i));
		if (type == typeof(AudioClip[]))
			return Array.ConvertAll(new[] { 1, 2, 3 }, i => new AudioClip("bite" + i));
		if (type == typeof(AudioClip))
			return new AudioClip(name);
		if (!typeof(UnityEngine.Object).IsAssignableFrom(type))
			return null;

		GameObject holder;
		if (!s_placeholders.TryGetValue(name, out holder))
			s_placeholders[name] = holder = new GameObject(name);
		if (type == typeof(GameObject))
		{
			Containers.Add(holder);
			return holder;
		}

		Component component = holder.AddComponent(type);
		if (component is tk2dBaseSprite sprite)
			sprite.spriteName = name;
		if (component is AudioSource source)
			source.clip = new AudioClip(name);
		return component;
	}

	static string[] Named(Predicate<string> match)
	{
		return new List<string>(s_placeholders.Keys).FindAll(match).ToArray();
	}

	static void Under(string parent, params string[] children)
	{
		foreach (string child in children)
			s_placeholders[child].transform.parent = s_placeholders[parent].transform;
	}

	static void Hide(params string[] names)
	{
		foreach (string name in names)
			s_placeholders[name].SetActive(false);
	}

	static GameObject Prefab(string name)
	{
		GameObject prefab = s_placeholders[name];
		Containers.Remove(prefab);
		Host.Prefab(prefab);
		return prefab;
	}
	#endregion
}
