using UnityEngine;
using System.Collections;

public class scriptTimer : MonoBehaviour {

	public float Temps = 120;
	public bool EnMarche = true;

	void Update () {
		if(EnMarche == true && Temps > 0)
		{
			Temps -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Called by name via messages, from YouWin and YouLose.
	/// </summary>
	void StopTimer()
	{
		EnMarche = false;
	}

	void TempsRestant()
	{
		PlayerPrefs.SetFloat("TimeRestantDuNiveauEnCours",Temps);
	}
}
