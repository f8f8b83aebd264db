// The host's part: the level's scene, built in code since engine scenes are not written, with
// blank placeholder prefabs, and the events that the host delivers. The tests start from here too.
using System.Globalization;
using UnityEngine;

public static class LevelScene
{
	/// <summary>
	/// Chests with the first six tags are ordinary. Those with the last six, from index 6 on, also
	/// get scriptDetruirObjetTimer. Play treats any event equal to one of these tags as the foot
	/// breaking that chest.
	/// </summary>
	public static readonly string[] ChestTags = { "coffre", "coffre_Univers_02", "coffre_Univers_03", "coffre_Univers_04", "coffre_Univers_05", "coffre_Univers_06",
		"coffre_11", "coffre_21", "coffre_31", "coffre_41", "coffre_51", "coffre_61" };

	// A new level in that difficulty mode, on Android; Start runs on the first frame.
	public static scenemanager Build(int mode)
	{
		// Reset clears the scene, timers and PlayerPrefs, so ModeDifficulte is written after it
		// and survives.
		Engine.Reset();
		Application.platform = RuntimePlatform.Android;
		PlayerPrefs.SetInt("ModeDifficulte", mode);

		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		// The manager sits on the main camera. Play sends any event it does not recognise to this
		// object.
		scenemanager manager = camera.AddComponent<scenemanager>();
		manager.Univers = 1;
		manager.LevelName = "Level_01";
		manager.PrefabLevelName = "Levels/Prefab/Level_01";
		manager.RetourVersLesNiveaux = "Levels_Univers_01";
		manager.Nom_Du_Niveau_Suivant = "Levels/Prefab/Level_02";
		// Engine.Prefab keeps originals out of the scene, so only clones made by Instantiate are
		// ever found or counted.
		manager.prefab = Engine.Prefab("ObjetQuiTombe").transform;
		GameObject stars = Engine.Prefab("Starss");
		// Instantiate copies the tag, so every egg clone can be found by the tag Oeufs.
		stars.tag = "Oeufs";
		manager.Stars = stars.transform;
		// Fills Trigger01 to Trigger09 by name; trigger i stands at x = i·20, so Trigger05 is at
		// (100,10,0).
		for (int i = 1; i <= 9; i++)
			typeof(scenemanager).GetField("Trigger0" + i).SetValue(manager, Place("Trigger0" + i, new Vector3(i * 20, 10, 0)).transform);
		// Three entries, with first and last trigger numbers 0–2, 3–5 and 6–8. The count on the
		// next line equals the array length.
		manager.systemEggScenario = new[] { Scenario(0, 2), Scenario(3, 5), Scenario(6, 8) };
		manager.Nombre_Elements_Dans_Scenario = 3;
		manager.Camera_Oeuf = new GameObject("Camera_Oeuf");
		manager.Camera_OeufDuPerso = new GameObject("Camera_OeufDuPerso");
		manager.CameraPlayer = new GameObject("CameraPlayer");
		manager.Camera_Oeuf.AddComponent<Camera>();
		manager.Camera_OeufDuPerso.AddComponent<Camera>();
		manager.CameraPlayer.AddComponent<Camera>();
		// These objects are created with just their names and are kept in no field.
		foreach (string control in new[] { "GUI", "Commande_Jump", "Jump_Button", "Gauche", "Droite", "AutourD", "AutourG", "AutourB", "AutourH", "Jump" })
			new GameObject(control);
		manager.G_Ipad = new GameObject("G_Ipad");
		manager.objModeSpicy = new GameObject("ModeSpicy").transform;
		// In the tests this obstacle is still present after the start in mode 1 and removed in
		// mode 2.
		new GameObject("ObstacleDuDebut").tag = "AVirerInit";
		manager.valeurInitPlayer = -40;
		manager.objHurry = new GameObject("HurryUp(Clone)");
		manager.objHurry.AddComponent<Renderer>();

		GameObject player = Place("Player", new Vector3(-80, 5, 0));
		player.AddComponent<scriptPlayer>().speed = 30;
		GameObject foot = Place("PiedPlayer", new Vector3(0, -5, 0));
		// The parent is set after the position, so (0,-5,0) stays as the local offset. Under the
		// player at (-80,5,0) the foot's world position is (-80,0,0).
		foot.transform.parent = player.transform;
		foot.AddComponent<AudioSource>();
		scriptPiedPlayer pied = foot.AddComponent<scriptPiedPlayer>();
		pied.audioClip = new AudioClip { name = "CoffreCasse" };
		pied.objExplosion = Engine.Prefab("Explosion");
		for (int i = 1; i <= 6; i++)
		{
			// The first ordinary bonus field is objBonus, and the others are objBonus2 to
			// objBonus6. Each is paired with objBonusSp1 to objBonusSp6.
			typeof(scriptPiedPlayer).GetField(i == 1 ? "objBonus" : "objBonus" + i).SetValue(pied, Engine.Prefab("Bonus" + i));
			typeof(scriptPiedPlayer).GetField("objBonusSp" + i).SetValue(pied, Engine.Prefab("BonusSp" + i));
		}
		for (int i = 0; i < ChestTags.Length; i++)
		{
			// Chest i stands at x = i·15; coffre_41, at index 9, stands at (135,0,0).
			GameObject chest = Place("Coffre_" + ChestTags[i], new Vector3(i * 15, 0, 0));
			chest.tag = ChestTags[i];
			chest.AddComponent<Collider>();
			if (i >= 6) chest.AddComponent<scriptDetruirObjetTimer>();
		}

		GameObject dessin = new GameObject("Dessin");
		dessin.AddComponent<Animation>();
		dessin.AddComponent<scriptDessin>();
		// The names are in index order, so Pili_Content is sprite 1 and Pili_Triste is sprite 2.
		dessin.AddComponent<tk2dSprite>().Collection = new tk2dSpriteCollectionData { spriteNames = new[] { "Pili_Normal", "Pili_Content", "Pili_Triste" } };
		scriptChangeSprite change = dessin.AddComponent<scriptChangeSprite>();
		change.NomImage_01 = "Pili_Content";
		change.NomImage_02 = "Pili_Triste";

		GameObject music = new GameObject("S_GestionMusicMP");
		// The music is already playing, so a stopped AudioSource shows that ArretMusique was
		// called.
		music.AddComponent<AudioSource>().Play();
		music.AddComponent<scriptAudioGestionMusiqueMP>();
		new GameObject("Timer").AddComponent<scriptTimer>();
		GameObject curtain = new GameObject("Rideau(Clone)");
		curtain.tag = "Rideau";
		GameObject decor = new GameObject("DecorFond");
		// DecorFond is a child of the curtain, so destroying the curtain removes it as well.
		decor.transform.parent = curtain.transform;
		decor.AddComponent<Animation>();
		decor.AddComponent<scriptRideau>();
		return manager;
	}

	// Seconds of frames, the back key, the foot breaking a chest of that tag, InstantiateNewChess to
	// the foot, a sprite swap, or a message to the scene manager.
	public static void Play(scenemanager manager, string evenement)
	{
		float seconds;
		// The number check comes first, with invariant culture, so "0.25" always means 16 frames
		// of 1/64 s.
		if (float.TryParse(evenement, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			Engine.Run(seconds);
		else if (evenement == "Escape")
			Engine.ReleaseKey(KeyCode.Escape);
		else if (System.Array.IndexOf(ChestTags, evenement) >= 0)
		{
			GameObject foot = GameObject.Find("Player/PiedPlayer");
			// OnTriggerEnter goes first because it records the touched chest (Touche_Coffre and
			// UniversCoffre, as the tests show). DetruirCoffre then breaks that chest. Only the
			// first object with the tag is touched.
			foot.SendMessage("OnTriggerEnter", GameObject.FindGameObjectsWithTag(evenement)[0].GetComponent<Collider>());
			foot.SendMessage("DetruirCoffre");
		}
		else if (evenement == "InstantiateNewChess")
			GameObject.Find("Player/PiedPlayer").SendMessage(evenement);
		else if (evenement.StartsWith("AffichageImage_"))
			GameObject.Find("Dessin").SendMessage(evenement);
		else
			manager.gameObject.SendMessage(evenement);
	}

	static GameObject Place(string name, Vector3 position)
	{
		GameObject placed = new GameObject(name);
		placed.transform.position = position;
		return placed;
	}

	static ClassEggScenario Scenario(int premier, int dernier)
	{
		return new ClassEggScenario { NumeroPremierTrigger = premier, NumeroDernierTrigger = dernier };
	}
}
