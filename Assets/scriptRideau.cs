using UnityEngine;
using System.Collections;

public class scriptRideau : MonoBehaviour {

	/// <summary>
	/// Called by name via messages, from scenemanager.Start.
	/// </summary>
	void RideauFermetureOuverture()
	{
		animation.Play("RideauFermetureOuverture");
	}
}
