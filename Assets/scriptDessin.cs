using UnityEngine;
using System.Collections;

public class scriptDessin : MonoBehaviour {

	/// <summary>
	/// Called by name via messages, from scenemanager.ChangePili.
	/// </summary>
	void PlayAnimPili()
	{
		animation.Play("Pili");
	}

	void PlayAnimPiliCat()
	{
		animation.Play("PiliCat");
	}

	void PlayAnimPiliOnFire()
	{
		animation.Play("PiliOnFire");
	}
}
