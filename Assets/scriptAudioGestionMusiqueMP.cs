using UnityEngine;
using System.Collections;

public class scriptAudioGestionMusiqueMP : MonoBehaviour {

	/// <summary>
	/// Stops the menu music playing on this object's AudioSource.
	/// </summary>
	public void ArretMusique()
	{
		audio.Stop();
	}
}
