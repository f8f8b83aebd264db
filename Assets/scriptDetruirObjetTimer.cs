using UnityEngine;
using System.Collections;

public class scriptDetruirObjetTimer : MonoBehaviour {

	// How far the chest moves out of the way, and how long it stays before it is destroyed.
	public Vector3 Deplacement = new Vector3(0,1000,0);
	public float Timer = 1;

	/// <summary>
	/// Started by scriptPiedPlayer when the foot breaks this special chest.
	/// </summary>
	public IEnumerator DeplacementCoffre()
	{
		transform.position = transform.position + Deplacement;

		yield return new WaitForSeconds(Timer);

		Destroy(gameObject);
	}
}
