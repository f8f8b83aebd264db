/*
 * Runs the level that LevelScene builds and checks what scenemanager, the foot and the small
 * scripts leave behind: PlayerPrefs, names and positions of objects, playing clips and sprite ids.
 * Each test rebuilds the scene with LevelScene.Build, which clears the shared static scene, timers
 * and PlayerPrefs. It then moves time on with Engine.Run and sends events with LevelScene.Play.
 * Time advances in frames of 1/64 s, so each wait is chosen to land on one side or the other of a
 * scheduled moment.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene and PlayerPrefs are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
	/// <summary>
	/// Runs exactly one frame after building. In that frame every enabled behaviour gets Start and
	/// then Update, so fields must be set before this call if Start is to see them.
	/// </summary>
	static scenemanager Start(int mode)
	{
		scenemanager manager = LevelScene.Build(mode);
		Engine.Run(Time.deltaTime);
		return manager;
	}

	/// <summary>
	/// Searches only the scene, so prefab originals, which Engine.Prefab keeps out of it, are never
	/// counted.
	/// </summary>
	static int Count(string name) => Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == name);
	static Vector3 Position(string name) => GameObject.Find(name).transform.position;
	static bool Plays(string name, string clip) => GameObject.Find(name).GetComponent<Animation>().IsPlaying(clip);
	static scriptPlayer Player => GameObject.Find("Player").GetComponent<scriptPlayer>();
	/// <summary>
	/// First and last trigger are equal, so each entry leaves exactly one trigger to pick.
	/// </summary>
	static ClassEggScenario[] Scenario(params int[] triggers) =>
		triggers.Select(t => new ClassEggScenario { NumeroPremierTrigger = t, NumeroDernierTrigger = t }).ToArray();

	[Fact]
	public void LevelStartInMode0()
	{
		scenemanager manager = LevelScene.Build(0);
		// Set between Build and the first frame, so scenemanager.Start finds it already in place.
		manager.LeTempsEstPasPrisEnCompte = 1;
		foreach (string key in new[] { "ScoreCoinsDuNiveauEnCours", "TimeRestantDuNiveauEnCours", "ItemRecupereDuNiveauEnCours", "On_A_Gagner_Un_Niveau" })
			PlayerPrefs.SetFloat(key, 5);
		PlayerPrefs.SetInt("CompteurOeufEnCours", 2);
		PlayerPrefs.SetInt("Un_Ecran_YouLose_Ou_YouWin_Affiche", 1);
		// Disabled before the first frame, so the check further down that it is enabled shows the
		// start sequence turns it back on.
		Player.enabled = false;
		// 0.04 s is 2.56 frames, which rounds to 3 frames.
		Engine.Run(0.04f);

		Assert.Equal(1, PlayerPrefs.GetInt("Univers"));
		Assert.Equal(1, PlayerPrefs.GetInt("VersionIPad"));
		Assert.Equal(1, PlayerPrefs.GetFloat("LeTempsEstPasPrisEnCompte"));
		Assert.Equal(3000, PlayerPrefs.GetFloat("ScoreRefDuNiveauEnCours"));
		foreach (string key in new[] { "Phase_Tuto", "On_A_Gagner_Un_Niveau", "ScoreCoinsDuNiveauEnCours", "TimeRestantDuNiveauEnCours", "ItemRecupereDuNiveauEnCours" })
			Assert.Equal(0, PlayerPrefs.GetFloat(key));
		Assert.Equal(0, PlayerPrefs.GetInt("CompteurOeufEnCours"));
		Assert.Equal(0, PlayerPrefs.GetInt("Un_Ecran_YouLose_Ou_YouWin_Affiche"));
		Assert.Equal(100, PlayerPrefs.GetInt("DernierTriggerAffiche"));
		Assert.Equal("Levels_Univers_01", PlayerPrefs.GetString("GroupLevelEnCours"));
		Assert.Equal("Levels/Prefab/Level_02", PlayerPrefs.GetString("NextLevel"));
		Assert.Equal("Level_01", PlayerPrefs.GetString("NiveauEnCours"));
		Assert.Equal("Levels/Prefab/Level_01", PlayerPrefs.GetString("PrefabNiveauEnCours"));
		foreach (string camera in new[] { "Main Camera", "Camera_Oeuf", "Camera_OeufDuPerso", "CameraPlayer" })
			Assert.Equal(115, GameObject.Find(camera).camera.orthographicSize);
		Assert.Equal(23.14598f, Position("G_Ipad").y);
		Assert.False(GameObject.Find("S_GestionMusicMP").GetComponent<AudioSource>().isPlaying);
		Assert.True(Player.enabled);
		Assert.Equal("Autour", Player.OuSuisJe);
		Assert.True(Plays("DecorFond", "RideauFermetureOuverture"));
		Assert.False(Plays("Dessin", "Pili"));

		// 0.03 s rounds to 2 frames, so Pili begins between the 3rd and 5th frame.
		Engine.Run(0.03f);
		Assert.True(Plays("Dessin", "Pili"));
		// 0.4 s is 26 frames and 0.1 s is 6 frames, so the curtain is gone between about 0.48 s
		// and 0.58 s. Its child DecorFond goes with it.
		Engine.Run(0.4f);
		Assert.NotNull(GameObject.Find("Rideau(Clone)"));
		Engine.Run(0.1f);
		Assert.Null(GameObject.Find("Rideau(Clone)"));
		Assert.Null(GameObject.Find("DecorFond"));
	}

	[Fact]
	public void LevelStartInModes1And2()
	{
		// Build returns the manager before any frame has run, so the spicy reference score is set
		// in time for Start to copy it.
		LevelScene.Build(1).Scroe_Ref_Pour_Ce_Niveau_Spicy = 4500;
		Engine.Run(0.1f);
		Assert.Equal(42, Position("ModeSpicy").y);
		Assert.Equal(4500, PlayerPrefs.GetFloat("ScoreRefDuNiveauEnCours"));
		Assert.True(Plays("Dessin", "PiliOnFire"));
		Assert.NotNull(GameObject.Find("ObstacleDuDebut"));

		// In mode 2 the player ends at x -40, the value of valeurInitPlayer, while keeping y 5.
		LevelScene.Build(2).InitPositionPlayer = true;
		// A reference score set before the first frame survives in mode 2, unlike mode 1, which
		// writes the level's own value.
		PlayerPrefs.SetFloat("ScoreRefDuNiveauEnCours", 1234);
		Engine.Run(0.1f);
		Assert.Equal(0, Position("ModeSpicy").y);
		Assert.Equal(1234, PlayerPrefs.GetFloat("ScoreRefDuNiveauEnCours"));
		Assert.Null(GameObject.Find("ObstacleDuDebut"));
		Assert.Equal(new Vector3(-40, 5, 0), Position("Player"));
		Assert.False(Plays("Dessin", "Pili") || Plays("Dessin", "PiliOnFire"));
	}

	[Fact]
	public void BonusLevelAndLevel54()
	{
		scenemanager manager = LevelScene.Build(1);
		manager.niveauBonus = true;
		manager.SpeNiveauCinquanteQuatre = true;
		Engine.Run(0.1f);
		Assert.True(Plays("Dessin", "PiliCat"));
		Assert.Equal("Levels/Prefab/Level_55_Fin_Spicy", PlayerPrefs.GetString("NextLevel"));

		LevelScene.Build(0).SpeNiveauCinquanteQuatre = true;
		Engine.Run(0.1f);
		Assert.Equal("Levels/Prefab/Level_55_Fin_Normal", PlayerPrefs.GetString("NextLevel"));

		LevelScene.Build(2).SpeNiveauCinquanteQuatre = true;
		// The preset NextLevel is kept in mode 2, while modes 0 and 1 on level 54 overwrite it
		// with an ending level.
		PlayerPrefs.SetString("NextLevel", "Levels/Prefab/Level_30");
		Engine.Run(0.1f);
		Assert.Equal("Levels/Prefab/Level_30", PlayerPrefs.GetString("NextLevel"));
	}

	[Fact]
	public void ObjectsFallFrom10sEvery4s()
	{
		Start(0);
		// After the one start frame, 9.9 s rounds to 634 frames, ending near 9.92 s. The next 0.2
		// s (13 frames) reaches 10.125 s. Then 3.8 s (243 frames) reaches 13.92 s and a final 13
		// frames reaches 14.125 s. These steps straddle 10 s and 14 s.
		Engine.Run(9.9f);
		Assert.Equal(0, Count("ObjetQuiTombe(Clone)"));
		Engine.Run(0.2f);
		Vector3 fallen = Position("ObjetQuiTombe(Clone)");
		Assert.Equal(75, fallen.y);
		Assert.InRange(fallen.x, -93, 89);
		Engine.Run(3.8f);
		Assert.Equal(1, Count("ObjetQuiTombe(Clone)"));
		Engine.Run(0.2f);
		Assert.Equal(2, Count("ObjetQuiTombe(Clone)"));
	}

	[Fact]
	public void EggsFollowTheScenarioUpTo3()
	{
		scenemanager manager = LevelScene.Build(0);
		// Two entries, triggers 1 and 8. Trigger01 stands at (20,10,0) and Trigger08 at
		// (160,10,0). The expected egg x values, 1040 and 1180, are each trigger's x plus 1020.
		manager.systemEggScenario = Scenario(1, 8);
		manager.Nombre_Elements_Dans_Scenario = 2;
		Engine.Run(2 * Time.deltaTime);
		Assert.Equal(new Vector3(1040, 10, 0), Position("Starss(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("TriggerOeufEnCours"));
		// Liste moves to the next entry after each egg: 1 after the first egg, then back to 0
		// after the second of the two entries.
		Assert.Equal(1, manager.Liste);
		Engine.Run(0.12f);
		Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Starss(Clone)").transform.localPosition);

		Object.Destroy(GameObject.Find("Starss(Clone)"));
		LevelScene.Play(manager, "InstantiateStars");
		Assert.Equal(new Vector3(1180, 10, 0), Position("Starss(Clone)"));
		Assert.Equal(8, PlayerPrefs.GetInt("TriggerOeufEnCours"));
		Assert.Equal(0, manager.Liste);

		// With the egg counter at 3 no further egg appears, and Liste stays where it was.
		PlayerPrefs.SetInt("CompteurOeufEnCours", 3);
		LevelScene.Play(manager, "InstantiateStars");
		Assert.Equal(1, Count("Starss(Clone)"));
		Assert.Equal(0, manager.Liste);
	}

	[Fact]
	public void EggAfterAHitHasNoCounterCheck()
	{
		scenemanager manager = LevelScene.Build(0);
		// Turned off before the first frame, so Start places no egg.
		manager.BooleanInstantiateStars = false;
		manager.systemEggScenario = Scenario(0);
		manager.Nombre_Elements_Dans_Scenario = 1;
		Engine.Run(Time.deltaTime);
		PlayerPrefs.SetInt("CompteurOeufEnCours", 3);
		// This message places an egg even with the counter at 3.
		LevelScene.Play(manager, "InstantiateStarsQdOnSeFaitToucher");
		Assert.Equal(new Vector3(1020, 10, 0), Position("Starss(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("TriggerOeufEnCours"));
	}

	[Fact]
	public void YouWinShowsTheScoreAndResetsThePlayer()
	{
		scenemanager manager = Start(0);
		Engine.Run(1);
		Assert.Single(GameObject.FindGameObjectsWithTag("Oeufs"));
		Player.transform.position = new Vector3(50, 5, 0);
		LevelScene.Play(manager, "YouWin");
		scriptTimer timer = GameObject.Find("Timer").GetComponent<scriptTimer>();
		Assert.False(timer.EnMarche);
		// Start's frame plus 64 frames makes 65 updates, so Temps is 120 − 65/64 ≈ 118.98. YouWin
		// arrives through a direct SendMessage, so the timer is stopped at that exact value.
		Assert.InRange(timer.Temps, 118, 119.5f);
		Assert.Equal(timer.Temps, PlayerPrefs.GetFloat("TimeRestantDuNiveauEnCours"));
		Assert.Equal(1, PlayerPrefs.GetFloat("On_A_Gagner_Un_Niveau"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Oeufs"));
		Assert.False(GameObject.Find("HurryUp(Clone)").renderer.enabled);
		Assert.Equal(0, Count("MenuScore(Clone)"));
		// 0.25 s is 16 frames, enough for the delayed score menu and the player reset.
		Engine.Run(0.25f);
		Assert.Equal(1, Count("MenuScore(Clone)"));
		Assert.Equal(new Vector3(-80, 5, 0), Position("Player"));
		Assert.Equal(0, Player.speed);
		Assert.False(Player.enabled);

		manager = Start(0);
		// In the tutorial the player stays where it was moved, but is still disabled.
		manager.Tuto = true;
		Player.transform.position = new Vector3(50, 5, 0);
		LevelScene.Play(manager, "YouWin");
		Engine.Run(0.25f);
		Assert.Equal(new Vector3(50, 5, 0), Position("Player"));
		Assert.False(Player.enabled);
	}

	[Fact]
	public void YouLoseOnlyWhileTheTimeCounts()
	{
		scenemanager manager = Start(0);
		// Preset to 1 so the test can check that YouLose clears it.
		PlayerPrefs.SetFloat("On_A_Gagner_Un_Niveau", 1);
		Player.transform.position = new Vector3(50, 5, 0);
		LevelScene.Play(manager, "YouLose");
		Assert.False(GameObject.Find("Timer").GetComponent<scriptTimer>().EnMarche);
		Assert.Equal(0, PlayerPrefs.GetFloat("On_A_Gagner_Un_Niveau"));
		Engine.Run(0.25f);
		Assert.Equal(1, Count("MenuScoreYouLose(Clone)"));
		Assert.Equal(new Vector3(-80, 5, 0), Position("Player"));
		Assert.False(Player.enabled);

		manager = LevelScene.Build(0);
		// When time is not counted, YouLose leaves no menu, keeps the timer running and leaves the
		// player enabled.
		manager.LeTempsEstPasPrisEnCompte = 1;
		Engine.Run(Time.deltaTime);
		LevelScene.Play(manager, "YouLose");
		Engine.Run(0.25f);
		Assert.Equal(0, Count("MenuScoreYouLose(Clone)"));
		Assert.True(GameObject.Find("Timer").GetComponent<scriptTimer>().EnMarche);
		Assert.True(Player.enabled);
	}

	[Fact]
	public void BackKeyOpensOnePauseMenuOnAndroid()
	{
		scenemanager manager = Start(0);
		PlayerPrefs.SetInt("Unique", 1);
		// Each Escape event is a single frame with the key up. The second press is ignored once
		// Unique has dropped to 0, until Remise_A_Zero_UneFoisSeulement2 allows one more menu.
		LevelScene.Play(manager, "Escape");
		LevelScene.Play(manager, "Escape");
		Assert.Equal(1, Count("MenuPause(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("Unique"));
		LevelScene.Play(manager, "Remise_A_Zero_UneFoisSeulement2");
		LevelScene.Play(manager, "Escape");
		Assert.Equal(2, Count("MenuPause(Clone)"));

		manager = Start(0);
		// The platform is switched after Start has run, so the back key is checked on every press
		// rather than only at start.
		Application.platform = RuntimePlatform.IPhonePlayer;
		LevelScene.Play(manager, "Escape");
		Assert.Equal(0, Count("MenuPause(Clone)"));
	}

	[Fact]
	public void FootBreaksAnOrdinaryAndASpecialChest()
	{
		scenemanager manager = Start(0);
		scriptPiedPlayer pied = GameObject.Find("PiedPlayer").GetComponent<scriptPiedPlayer>();
		// Two chests share a name, as copies of one prefab do: the one touched (at 30) breaks.
		GameObject.Find("Coffre_coffre_Univers_02").name = "Coffre_coffre_Univers_03";
		LevelScene.Play(manager, "coffre_Univers_03");
		// The bonus appears at the foot's world position, (-80,0,0).
		Assert.Equal(Position("PiedPlayer"), Position("Bonus3(Clone)"));
		Assert.Equal(1, Count("Coffre_coffre_Univers_03"));
		Assert.Equal(new Vector3(15, 0, 0), Position("Coffre_coffre_Univers_03"));
		Assert.Equal(new[] { pied.audioClip }, pied.audio.playedOneShots);
		Assert.Equal(1, Count("Explosion(Clone)"));

		// coffre_41 has index 9, so it stands at x 135. DeplacementCoffre lifts it by 1000 at once
		// and destroys it after Timer (1 s).
		LevelScene.Play(manager, "coffre_41");
		Assert.Equal(Position("PiedPlayer"), Position("BonusSp4(Clone)"));
		Assert.Equal(new Vector3(135, 1000, 0), Position("Coffre_coffre_41"));
		// 0.9 s is 58 frames and the next 0.2 s is 13 more, about 1.11 s in all, so the chest is
		// gone only after the second wait.
		Engine.Run(0.9f);
		Assert.NotNull(GameObject.Find("Coffre_coffre_41"));
		Engine.Run(0.2f);
		Assert.Null(GameObject.Find("Coffre_coffre_41"));
		Assert.Equal(2, pied.audio.playedOneShots.Count);
		Assert.Equal(2, Count("Explosion(Clone)"));
	}

	[Fact]
	public void LeavingAChestAndAChestOfNoWorld()
	{
		Start(0);
		GameObject foot = GameObject.Find("PiedPlayer");
		scriptPiedPlayer pied = foot.GetComponent<scriptPiedPlayer>();
		Collider chest = GameObject.Find("Coffre_coffre_21").GetComponent<Collider>();
		foot.SendMessage("OnTriggerEnter", chest);
		Assert.True(pied.Touche_Coffre);
		// The foot reads the world number from the touched chest's tag; here coffre_21 gives 21.
		Assert.Equal(21, pied.UniversCoffre);
		foot.SendMessage("OnTriggerExit", chest);
		Assert.False(pied.Touche_Coffre);

		// A world number with no matching bonus still plays the sound and the explosion, but makes
		// no bonus.
		pied.UniversCoffre = 7;
		foot.SendMessage("DetruirCoffre");
		Assert.DoesNotContain(Object.FindObjectsOfType(typeof(Transform)), t => t.name.StartsWith("Bonus"));
		Assert.Single(pied.audio.playedOneShots);
		Assert.Equal(1, Count("Explosion(Clone)"));
	}

	[Fact]
	public void SpriteSwapsByName()
	{
		scenemanager manager = Start(0);
		tk2dSprite sprite = GameObject.Find("Dessin").GetComponent<tk2dSprite>();
		LevelScene.Play(manager, "AffichageImage_01");
		// In the sprite list LevelScene gives, Pili_Content has index 1 and Pili_Triste has index
		// 2.
		Assert.Equal(1, sprite.spriteId);
		LevelScene.Play(manager, "AffichageImage_02");
		Assert.Equal(2, sprite.spriteId);
	}
}
