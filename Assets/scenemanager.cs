/*
 * Sets up and runs a single level scene. On start it writes the level's settings to PlayerPrefs
 * and resets the per-level counters there. It then places the cameras and on-screen controls,
 * stops the menu music and readies the player. It also schedules repeating object drops and the
 * first egg placement. Egg placement walks systemEggScenario in order, wrapping to the start, and
 * picks a random trigger index from the current entry's range. YouWin and YouLose are coroutines
 * that stop the timer, load a score menu from Resources and freeze the player. The PlayerPrefs key
 * ModeDifficulte drives most branches: 0 is normal, 1 moves the spicy marker and uses the spicy
 * score, and 2 removes tagged objects.
 */
using UnityEngine;
using System.Collections;

public class scenemanager : MonoBehaviour {
	
	/// <summary>
	/// Prefab dropped by InstantiateObj at height 75 and a random x, first after 10 seconds and
	/// then every 4 seconds.
	/// </summary>
	public Transform prefab;
	/// <summary>
	/// Last x used by InstantiateObj; the int form of Random.Range excludes its upper bound, so
	/// values run from -93 to 89.
	/// </summary>
	public int random;
	/// <summary>
	/// Last trigger index picked for an egg; only 0 to 8 lead to a spawn.
	/// </summary>
	public int random2;
		/// <summary>
		/// Egg anchors: index 0 uses Trigger01, and so on up to index 8, which uses Trigger09.
		/// </summary>
		public Transform Trigger01;
		public Transform Trigger02;
		public Transform Trigger03;
		public Transform Trigger04;
		public Transform Trigger05;
		public Transform Trigger06;
		public Transform Trigger07;
		public Transform Trigger08;
		public Transform Trigger09;
		/// <summary>
		/// Egg prefab, spawned 1000 units to the right of the chosen trigger; WaitReplaceOeuf then
		/// moves the clone.
		/// </summary>
		public Transform Stars;
	
	public bool BooleanInstantiateStars = true;
	public bool BooleanInstantiateObj = true;
	public GameObject compteurEgg;
	public string LevelName;
	public string PrefabLevelName;
	public string RetourVersLesNiveaux;
	public GameObject Player;
	public GameObject Dessin;
	public GameObject NewStar;

	public GameObject objTimer;

	public string GroupLevelEnCours;
	public string Nom_Du_Niveau_Suivant;

	public GameObject Ennemi;

	public GameObject ObjGestionGlobale;

	public GameObject objGUI;

	/// <summary>
	/// Each entry gives an inclusive range of trigger indices; entries are used in turn, one per
	/// placement.
	/// </summary>
	public ClassEggScenario[] systemEggScenario;
	/// <summary>
	/// Entry count used for wrapping Liste; with a count of 0 or 1, Liste stays 0.
	/// </summary>
	public int Nombre_Elements_Dans_Scenario;
	
	/// <summary>
	/// Index of the scenario entry used by the next egg placement.
	/// </summary>
	public int Liste;

	public int NumeroPremierTrigger;
	public int NumeroDernierTrigger;

	/// <summary>
	/// Written to ScoreRefDuNiveauEnCours in mode 0; the spicy value below is written in mode 1,
	/// and mode 2 writes neither.
	/// </summary>
	public float Scroe_Ref_Pour_Ce_Niveau = 3000;
	public float Scroe_Ref_Pour_Ce_Niveau_Spicy = 3000;

	/// <summary>
	/// Copied to a PlayerPrefs key in Start; YouLose shows its menu only when that key reads 0.
	/// </summary>
	public float LeTempsEstPasPrisEnCompte;


	public bool VersionIpad;

	public GameObject G_Ipad;

	public GameObject AutourB;
	public GameObject AutourD;
	public GameObject AutourG;
	public GameObject AutourH;

	public GameObject Commande_Jump;

	public GameObject Droite;
	public GameObject Gauche;
	public GameObject Jump;

	public GameObject Jump_Button;
	public GameObject Jump_Collider;

	public GameObject Camera_Oeuf;
	public GameObject Camera_OeufDuPerso;

	public GameObject CameraPlayer;

	public bool UnlockUnivers;
	public string UniversName;

	/// <summary>
	/// Read only in mode 2, where the player's x is set to valeurInitPlayer.
	/// </summary>
	public bool InitPositionPlayer;
	public float valeurInitPlayer;

	public bool testDevice;

	public bool ModeSpicy = false;
	public Transform objModeSpicy;

	public bool niveauBonus = false;

	public bool Tuto = false;

	public GameObject objHurry;

	public int Univers;

	public GameObject objOeuf;

	/// <summary>
	/// When true, NextLevel becomes a fixed mode-specific prefab path instead of
	/// Nom_Du_Niveau_Suivant; in mode 2 it leaves NextLevel unchanged.
	/// </summary>
	public bool SpeNiveauCinquanteQuatre = false;

	/// <summary>
	/// Stops repeated Escape presses from opening several pause menus; it stays false until
	/// Remise_A_Zero_UneFoisSeulement2 sets it back.
	/// </summary>
	public bool UneFoisSeulement = true;

	void Start () {

		PlayerPrefs.SetInt("Univers",Univers);


		Player = GameObject.Find("Player");
		Dessin = GameObject.Find("Dessin");	

		// Runs after a 0.05 s delay, so Dessin has been found by then.
		StartCoroutine(ChangePili());

		if(PlayerPrefs.GetInt("ModeDifficulte") == 1)
		{
			// Transform positions are structs, so the copy is edited and then assigned back; the
			// same pattern is used below.
			Vector3 spicyPosition = objModeSpicy.localPosition;
			spicyPosition.y = 42;
			objModeSpicy.localPosition = spicyPosition;
		}


		if(PlayerPrefs.GetInt("ModeDifficulte") == 2)
		{
			// Mode 2 destroys every object tagged AVirerInit before the player is placed.
			GameObject[] objectsToRemove = GameObject.FindGameObjectsWithTag("AVirerInit");
			foreach (GameObject objectToRemove in objectsToRemove){
				Destroy(objectToRemove);
			}
			
			if(InitPositionPlayer)
			{
				Player = GameObject.Find("Player");
				Vector3 playerPosition = Player.transform.position;
				playerPosition.x = valeurInitPlayer;
				Player.transform.position = playerPosition;
			}
			
		}
		


			objGUI = GameObject.Find("GUI");

		// Assigned true here, so the branch below sets every camera to orthographic size 115 and
		// lays out the controls for that view.
		VersionIpad = true;
		if(VersionIpad == true)
		{


			PlayerPrefs.SetInt("VersionIPad",1);

		this.camera.orthographicSize = 115;
		Camera_Oeuf.camera.orthographicSize = 115;
		Camera_OeufDuPerso.camera.orthographicSize = 115;
		CameraPlayer.camera.orthographicSize = 115;

		Vector3 selfPosition = transform.localPosition;
		selfPosition.y = 16;
		transform.localPosition = selfPosition;

		Vector3 ipadPosition = G_Ipad.transform.localPosition;
		ipadPosition.y = 23.14598f;
		G_Ipad.transform.localPosition = ipadPosition;


		Vector3 guiPosition = objGUI.transform.localPosition;
		guiPosition.y = 3.064915f;
		objGUI.transform.localPosition = guiPosition;


		Commande_Jump = GameObject.Find("Commande_Jump");
		Commande_Jump.transform.localPosition = new Vector3(-0.1587124f,-1.877644f,0.4576424f);
		Commande_Jump.transform.localScale = new Vector3(0.005187987f,0.03702719f,2.229609f);

		
		Jump_Button = GameObject.Find("Jump_Button");
		Jump_Button.transform.localPosition = new Vector3(0.9597393f,-1.877644f,0.4576424f);
		Jump_Button.transform.localScale = new Vector3(0.003456119f,0.02466666f,2.618134f);

		Gauche = GameObject.Find("Gauche");
		Gauche.transform.localPosition = new Vector3(-0.2984254f,-1.533368f,0);
		Gauche.transform.localScale = new Vector3(0.2742963f,1.941554f,1);

		Droite = GameObject.Find("Droite");
		Droite.transform.localPosition = new Vector3(0.068908f,-1.533368f,0);


		AutourD = GameObject.Find("AutourD");
		AutourD.transform.localPosition = new Vector3(0.3394533f,-2.249564f,0);

		AutourG = GameObject.Find("AutourG");
		AutourG.transform.localPosition = new Vector3(-0.5113832f,-2.249564f,0);

		AutourB = GameObject.Find("AutourB");
		AutourB.transform.localPosition = new Vector3(-0.1460143f,-3.066118f,0);

		AutourH = GameObject.Find("AutourH");
		AutourH.transform.localPosition = new Vector3(-0.1460143f,-0.004202907f,0);



		// Jump_Button is placed a second time; these values replace the ones set just above, so
		// they are the ones in effect.
		Jump_Button = GameObject.Find("Jump_Button");
		Jump_Button.transform.localPosition = new Vector3(0.9178757f,-1.83034f,0.4576424f);
		Jump_Button.transform.localScale = new Vector3(0.005245827f,0.03744f,2.618134f);


		Jump_Collider = GameObject.Find("Jump");
		Jump_Collider.transform.localPosition = new Vector3(0.9609113f,-0.7658753f,0);
		Jump_Collider.transform.localScale = new Vector3(0.6762956f,4.547768f,1);
		
		}
		
		
		if(VersionIpad == false)
		{
			PlayerPrefs.SetInt("VersionIPad",0);
			
			// Outside the iPad layout, the GUI height depends on a stored purchase flag: 2.5 when
			// it equals "Achete", otherwise -17.
			if(PlayerPrefs.GetString("MerciPourAvoirAcheteLeJeu") == "Achete")
			{	
				Vector3 guiPositionAchete = objGUI.transform.localPosition;
				guiPositionAchete.y = 2.5f;
				objGUI.transform.localPosition = guiPositionAchete;
			}
			else
			{
				Vector3 guiPositionNonAchete = objGUI.transform.localPosition;
				guiPositionNonAchete.y = -17;
				objGUI.transform.localPosition = guiPositionNonAchete;
			}
			
			Commande_Jump = GameObject.Find("Commande_Jump");
			Commande_Jump.transform.localPosition = new Vector3(-0.01269809f,-1.842488f,0.4576424f);
			Commande_Jump.transform.localScale = new Vector3(0.005187987f,0.03702719f,2.229609f);
			
			
			Jump_Button = GameObject.Find("Jump_Button");
			Jump_Button.transform.localPosition = new Vector3(0.8460423f,-1.83034f,0.4576424f);
			Jump_Button.transform.localScale = new Vector3(0.005245827f,0.03744f,2.618134f);
		}
		
		
		// Stops the menu music through the global music object when the level starts.
		ObjGestionGlobale = GameObject.Find("S_GestionMusicMP");
		(ObjGestionGlobale.GetComponent("scriptAudioGestionMusiqueMP") as scriptAudioGestionMusiqueMP).ArretMusique();

		PlayerPrefs.SetFloat("LeTempsEstPasPrisEnCompte",LeTempsEstPasPrisEnCompte);
		PlayerPrefs.SetFloat("Phase_Tuto",0);
		
		
		// Clears the win flag so a result from an earlier level does not carry over.
		PlayerPrefs.SetFloat("On_A_Gagner_Un_Niveau",0);

		if(PlayerPrefs.GetInt("ModeDifficulte") == 0)
		{
			PlayerPrefs.SetFloat("ScoreRefDuNiveauEnCours",Scroe_Ref_Pour_Ce_Niveau);
		}
		if(PlayerPrefs.GetInt("ModeDifficulte") == 1)
		{
			PlayerPrefs.SetFloat("ScoreRefDuNiveauEnCours",Scroe_Ref_Pour_Ce_Niveau_Spicy);
		}
		

		// Resets the egg count; InstantiateStars reads this key and places eggs only while it is 2
		// or less.
		PlayerPrefs.SetInt("CompteurOeufEnCours",0);

		PlayerPrefs.SetInt("Un_Ecran_YouLose_Ou_YouWin_Affiche",0);

		PlayerPrefs.SetString("GroupLevelEnCours",RetourVersLesNiveaux);
		
		if(SpeNiveauCinquanteQuatre == true)
		{
			if(PlayerPrefs.GetInt("ModeDifficulte") == 0)
			{
				PlayerPrefs.SetString("NextLevel","Levels/Prefab/Level_55_Fin_Normal");
			}
			if(PlayerPrefs.GetInt("ModeDifficulte") == 1)
			{
				PlayerPrefs.SetString("NextLevel","Levels/Prefab/Level_55_Fin_Spicy");
			}
		}
		else
		{
			PlayerPrefs.SetString("NextLevel", Nom_Du_Niveau_Suivant);
		}
		
		objTimer = GameObject.Find("Timer");
		
		PlayerPrefs.SetFloat("ScoreCoinsDuNiveauEnCours",0);
		PlayerPrefs.SetFloat("TimeRestantDuNiveauEnCours",0);
		PlayerPrefs.SetFloat("ItemRecupereDuNiveauEnCours",0);
		
		
		PlayerPrefs.SetInt("DernierTriggerAffiche",100);
		
		// Turns off physics collisions between layers 8 and 12 for the rest of the session.
		Physics.IgnoreLayerCollision(8,12,true);
		(Player.GetComponent("scriptPlayer") as scriptPlayer).InitPlayer();
		(Player.GetComponent("scriptPlayer") as scriptPlayer).OuSuisJe = "Autour";
		(Player.GetComponent("scriptPlayer") as scriptPlayer).enabled = true;
		
		PlayerPrefs.SetString("NiveauEnCours",LevelName);
		PlayerPrefs.SetString("PrefabNiveauEnCours",PrefabLevelName);


		// Starts after 10 seconds and then repeats every 4 seconds until the object is destroyed
		// or the invoke is cancelled.
		if(BooleanInstantiateObj == true)
		{
			InvokeRepeating("InstantiateObj",10,4);
		}
		
		if(BooleanInstantiateStars == true)
		{
			// A zero delay still runs the first egg placement through Invoke rather than inside
			// Start.
			Invoke("InstantiateStars",0);
		}

		// The check looks for DecorFond under the curtain clone, but the message goes to whichever
		// object named DecorFond Find returns first.
		if(GameObject.Find("Rideau(Clone)/DecorFond"))
		{
			GameObject.Find("DecorFond").SendMessage("RideauFermetureOuverture");
		}

		// Any object tagged Rideau is removed 0.5 s after Start.
		StartCoroutine(DetruirRideau());

	}

	void Update () {
		
		// Only on Android does the Escape key, on release, open the pause menu.
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyUp (KeyCode.Escape)) 
			{
				if(UneFoisSeulement == true)
				{
					UneFoisSeulement = false;
					
					
					// Sets Unique to 0 just before the pause menu prefab is created.
					PlayerPrefs.SetInt("Unique", 0);
					Instantiate(Resources.Load("Score/MenuPause"));

				}
			}

		}
		
	}
	
	void Remise_A_Zero_UneFoisSeulement2()
	{
		UneFoisSeulement = true;
	}
	
	IEnumerator ChangePili()
	{
		yield return new WaitForSeconds(0.05f);

		// A bonus level always plays the cat animation; otherwise mode 0 or 1 picks the animation,
		// and mode 2 plays none.
		if(niveauBonus == true)
		{
			Dessin.SendMessage("PlayAnimPiliCat");
		}
		else
		{
			if(PlayerPrefs.GetInt("ModeDifficulte") == 0)
			{
				Dessin.SendMessage("PlayAnimPili");
			}
			if(PlayerPrefs.GetInt("ModeDifficulte") == 1)
			{
				Dessin.SendMessage("PlayAnimPiliOnFire");
			}
		}
	}

	IEnumerator DetruirRideau() 
	{
		// The short delay lets the curtain message sent in Start play before the curtains are
		// destroyed.
		yield return new WaitForSeconds(0.5f);

		
		GameObject[] curtains = GameObject.FindGameObjectsWithTag("Rideau");
		foreach (GameObject curtain in curtains){
			Destroy(curtain);
		}
	}

	void InstantiateObj () {
		
		random = Random.Range(-93,90);
		
		Instantiate(prefab, new Vector3(random, 75, 0), Quaternion.identity);
		
		
	}
		void InstantiateStars () {
		// No new egg once CompteurOeufEnCours is above 2; Liste is not advanced then either.
		if(PlayerPrefs.GetInt("CompteurOeufEnCours") <= 2)
		{
			NumeroPremierTrigger = systemEggScenario[Liste].NumeroPremierTrigger;
			// Plus one because the int form of Random.Range excludes its upper bound; for an entry
			// of 2 to 5, random2 is 2, 3, 4 or 5.
			NumeroDernierTrigger = systemEggScenario[Liste].NumeroDernierTrigger + 1;
			// Moves to the next entry and wraps after the last; with a count of 3, Liste goes 0,
			// 1, 2, 0.
			if(Liste < Nombre_Elements_Dans_Scenario - 1)
			{
				Liste++;
			}
			else
			{
				Liste = 0;
			}
			
			random2 = Random.Range(NumeroPremierTrigger, NumeroDernierTrigger);
			

			
			
			
			// Values 0..8 map to Trigger01..Trigger09. Any value outside 0..8 spawns nothing and
			// leaves TriggerOeufEnCours unchanged.
			if (random2 == 0)
			{
				Instantiate(Stars, new Vector3(Trigger01.position.x + 1000, Trigger01.position.y, Trigger01.position.z), Quaternion.identity);
				// After 0.1 s the new clone is found by name and moved; the trigger index is
				// stored at once for other readers.
				Invoke("WaitReplaceOeuf",0.1f);
				PlayerPrefs.SetInt("TriggerOeufEnCours",random2);
			}
			if (random2 == 1)
			{
				Instantiate(Stars, new Vector3(Trigger02.position.x + 1000, Trigger02.position.y, Trigger02.position.z), Quaternion.identity);
				
				Invoke("WaitReplaceOeuf",0.1f);
				PlayerPrefs.SetInt("TriggerOeufEnCours",random2);
			}
			if (random2 == 2)
			{
				Instantiate(Stars, new Vector3(Trigger03.position.x + 1000, Trigger03.position.y, Trigger03.position.z), Quaternion.identity);
				Invoke("WaitReplaceOeuf",0.1f);
				PlayerPrefs.SetInt("TriggerOeufEnCours",random2);
			}
			if (random2 == 3)
			{
				Instantiate(Stars, new Vector3(Trigger04.position.x + 1000, Trigger04.position.y, Trigger04.position.z), Quaternion.identity);
				Invoke("WaitReplaceOeuf",0.1f);
				PlayerPrefs.SetInt("TriggerOeufEnCours",random2);
			}
			if (random2 == 4)
			{
				Instantiate(Stars, new Vector3(Trigger05.position.x + 1000, Trigger05.position.y, Trigger05.position.z), Quaternion.identity);
				Invoke("WaitReplaceOeuf",0.1f);
				PlayerPrefs.SetInt("TriggerOeufEnCours",random2);
			}
			if (random2 == 5)
			{
				Instantiate(Stars, new Vector3(Trigger06.position.x + 1000, Trigger06.position.y, Trigger06.position.z), Quaternion.identity);
				Invoke("WaitReplaceOeuf",0.1f);
				PlayerPrefs.SetInt("TriggerOeufEnCours",random2);
			}
			if (random2 == 6)
			{
				Instantiate(Stars, new Vector3(Trigger07.position.x + 1000, Trigger07.position.y, Trigger07.position.z), Quaternion.identity);
				Invoke("WaitReplaceOeuf",0.1f);
				PlayerPrefs.SetInt("TriggerOeufEnCours",random2);
			}
			if (random2 == 7)
			{
				Instantiate(Stars, new Vector3(Trigger08.position.x + 1000, Trigger08.position.y, Trigger08.position.z), Quaternion.identity);
				Invoke("WaitReplaceOeuf",0.1f);
				PlayerPrefs.SetInt("TriggerOeufEnCours",random2);
			}
			if (random2 == 8)
			{
				Instantiate(Stars, new Vector3(Trigger09.position.x + 1000, Trigger09.position.y, Trigger09.position.z), Quaternion.identity);
				Invoke("WaitReplaceOeuf",0.1f);
				PlayerPrefs.SetInt("TriggerOeufEnCours",random2);
			}
		}
		
	}
	
	
	
	void WaitReplaceOeuf()
	{

		// Finds the clone by its name; if several exist, Find returns only one of them.
		objOeuf = GameObject.Find("Starss(Clone)");
		
		
		// Places the egg at the local origin, so the trigger-based spawn point only sets where it
		// first appears.
		objOeuf.transform.localPosition = new Vector3(0,0,0);
	}
	
	/// <summary>
	/// Same rotation through the scenario as InstantiateStars, with one difference: there is no
	/// egg-counter check. Values 0..8 map to Trigger01..Trigger09 there too.
	/// </summary>
	void InstantiateStarsQdOnSeFaitToucher () {
			
			// With no counter check, each call advances Liste and spawns an egg, whatever the egg
			// count.
			NumeroPremierTrigger = systemEggScenario[Liste].NumeroPremierTrigger;
			NumeroDernierTrigger = systemEggScenario[Liste].NumeroDernierTrigger + 1;
			if(Liste < Nombre_Elements_Dans_Scenario - 1)
			{
				Liste++;
			}
			else
			{
				Liste = 0;
			}
			
			// Same inclusive range rule as in InstantiateStars: the stored end is one past the
			// entry's last trigger.
			random2 = Random.Range(NumeroPremierTrigger, NumeroDernierTrigger);
			

			
			if (random2 == 0)
			{
				Instantiate(Stars, new Vector3(Trigger01.position.x + 1000, Trigger01.position.y, Trigger01.position.z), Quaternion.identity);
				Invoke("WaitReplaceOeuf",0.1f);
				PlayerPrefs.SetInt("TriggerOeufEnCours",random2);
			}
			if (random2 == 1)
			{
				Instantiate(Stars, new Vector3(Trigger02.position.x + 1000, Trigger02.position.y, Trigger02.position.z), Quaternion.identity);
				
				Invoke("WaitReplaceOeuf",0.1f);
				PlayerPrefs.SetInt("TriggerOeufEnCours",random2);
			}
			if (random2 == 2)
			{
				Instantiate(Stars, new Vector3(Trigger03.position.x + 1000, Trigger03.position.y, Trigger03.position.z), Quaternion.identity);
				Invoke("WaitReplaceOeuf",0.1f);
PlayerPrefs.SetInt("TriggerOeufEnCours",random2);
			}
			if (random2 == 3)
			{
				Instantiate(Stars, new Vector3(Trigger04.position.x + 1000, Trigger04.position.y, Trigger04.position.z), Quaternion.identity);
				Invoke("WaitReplaceOeuf",0.1f);
PlayerPrefs.SetInt("TriggerOeufEnCours",random2);
			}
			if (random2 == 4)
			{
				Instantiate(Stars, new Vector3(Trigger05.position.x + 1000, Trigger05.position.y, Trigger05.position.z), Quaternion.identity);
				Invoke("WaitReplaceOeuf",0.1f);
			PlayerPrefs.SetInt("TriggerOeufEnCours",random2);
			}
			if (random2 == 5)
			{
				Instantiate(Stars, new Vector3(Trigger06.position.x + 1000, Trigger06.position.y, Trigger06.position.z), Quaternion.identity);
				Invoke("WaitReplaceOeuf",0.1f);
			PlayerPrefs.SetInt("TriggerOeufEnCours",random2);
			}
			if (random2 == 6)
			{
				Instantiate(Stars, new Vector3(Trigger07.position.x + 1000, Trigger07.position.y, Trigger07.position.z), Quaternion.identity);
				Invoke("WaitReplaceOeuf",0.1f);
PlayerPrefs.SetInt("TriggerOeufEnCours",random2);
			}
			if (random2 == 7)
			{
				Instantiate(Stars, new Vector3(Trigger08.position.x + 1000, Trigger08.position.y, Trigger08.position.z), Quaternion.identity);
				Invoke("WaitReplaceOeuf",0.1f);
PlayerPrefs.SetInt("TriggerOeufEnCours",random2);
			}
			if (random2 == 8)
			{
				Instantiate(Stars, new Vector3(Trigger09.position.x + 1000, Trigger09.position.y, Trigger09.position.z), Quaternion.identity);
				Invoke("WaitReplaceOeuf",0.1f);
				PlayerPrefs.SetInt("TriggerOeufEnCours",random2);
			}
			
		
	}
	
	
	
	IEnumerator YouWin () {

		
		// Only when the field is already set does the code look for the HurryUp clone and hide its
		// renderer.
		if(objHurry)
		{
			objHurry = GameObject.Find("HurryUp(Clone)");
			objHurry.renderer.enabled = false;
		}
		
		// Marks the level as won before the score menu loads and reads the result.
		PlayerPrefs.SetFloat("On_A_Gagner_Un_Niveau",1);
		
		// The timer is stopped first, then asked for the remaining time, so the time it reports is
		// frozen.
		objTimer.SendMessage("StopTimer");
		objTimer.SendMessage("TempsRestant");
		
		
		// All eggs are destroyed before the 0.2 s wait, so none remain under the score menu.
		GameObject[] eggs = GameObject.FindGameObjectsWithTag("Oeufs");
		foreach (GameObject egg in eggs){
			Destroy(egg);
		}

			
		
		
		yield return new WaitForSeconds(0.2f);
		
		
		
		
		Instantiate(Resources.Load("Score/MenuScore"));
		
		// In tutorial levels the player's position is kept; in every case the player stops and its
		// script is turned off.
		if(!Tuto)
		{
			(Player.GetComponent("scriptPlayer") as scriptPlayer).InitPlayerPos();
		}
		(Player.GetComponent("scriptPlayer") as scriptPlayer).speed = 0;
		(Player.GetComponent("scriptPlayer") as scriptPlayer).enabled = false;
		

	}
	
	IEnumerator YouLose () {
		

		
		if(objHurry)
		{
			objHurry = GameObject.Find("HurryUp(Clone)");
			objHurry.renderer.enabled = false;
		}
		
		
		// When the stored time flag is non-zero, losing only hides the hurry sign; no menu appears
		// and the player keeps moving.
		if(PlayerPrefs.GetFloat("LeTempsEstPasPrisEnCompte") == 0)
		{
			PlayerPrefs.SetFloat("On_A_Gagner_Un_Niveau",0);
			
			objTimer.SendMessage("StopTimer");
			
			yield return new WaitForSeconds(0.2f);
			
			
			// Unlike YouWin, remaining time is not requested and eggs are not destroyed before the
			// lose menu appears.
			Instantiate(Resources.Load("Score/MenuScoreYouLose"));
			
			if(!Tuto)
			{
				(Player.GetComponent("scriptPlayer") as scriptPlayer).InitPlayerPos();
			}
			(Player.GetComponent("scriptPlayer") as scriptPlayer).speed = 0;
			(Player.GetComponent("scriptPlayer") as scriptPlayer).enabled = false;
		}
	}
}
