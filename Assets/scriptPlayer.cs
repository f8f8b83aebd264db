using UnityEngine;
using System.Collections;

public class scriptPlayer : MonoBehaviour {

	public float speed;
	public string OuSuisJe;

	private Vector3 PositionDepart;

	/// <summary>
	/// Remembers where the player stands when the level starts.
	/// </summary>
	public void InitPlayer()
	{
		PositionDepart = transform.position;
	}

	/// <summary>
	/// Puts the player back where it stood when the level started.
	/// </summary>
	public void InitPlayerPos()
	{
		transform.position = PositionDepart;
	}
}
