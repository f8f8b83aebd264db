/*
 * Tracks which chest-tagged collider this object is touching and opens that chest on request.
 * Entering a chest trigger stores the chest's GameObject in CoffreTempo, sets Touche_Coffre and
 * turns the tag into a numeric code in UniversCoffre. Leaving any chest trigger clears only the
 * flag. DetruirCoffre acts on the stored chest and code: single-digit codes spawn a bonus and
 * destroy the chest, while two-digit codes keep the chest, start its DeplacementCoffre coroutine
 * and spawn a special bonus. A sound and an explosion follow in every case.
 */
using System;
using UnityEngine;

[Serializable]
public class scriptPiedPlayer : MonoBehaviour
{
	/// <summary>
	/// Set on entering a chest trigger and cleared on leaving one; DetruirCoffre does not read it,
	/// so checking it falls to the caller.
	/// </summary>
	public bool Touche_Coffre = false;
	public GameObject objBonus;
	public GameObject objBonus2;
	public GameObject objBonus3;
	public GameObject objBonus4;
	public GameObject objBonus5;
	public GameObject objBonus6;
	public GameObject objBonusSp1;
	public GameObject objBonusSp2;
	public GameObject objBonusSp3;
	public GameObject objBonusSp4;
	public GameObject objBonusSp5;
	public GameObject objBonusSp6;
	/// <summary>
	/// Last chest entered; it is not reset on exit, so it can still point at a chest already left.
	/// </summary>
	public GameObject CoffreTempo;
	/// <summary>
	/// Tag code for CoffreTempo, for example "coffre_21" gives 21 and "coffre_Univers_02" gives 2;
	/// starts at 1.
	/// </summary>
	public int UniversCoffre = 1;
	public AudioClip audioClip;
	public GameObject objExplosion;
	public AudioClip KillEnnemi;
	/// <summary>
	/// The tags are distinct strings, so at most one branch runs; colliders with other tags leave
	/// all three fields unchanged.
	/// </summary>
	public virtual void OnTriggerEnter( Collider other  )  
	{
		if( other.tag == "coffre" )
		{
			UniversCoffre = 1;
			Touche_Coffre = true;
			CoffreTempo = other.gameObject;
		}
		if( other.tag == "coffre_11" )
		{
			UniversCoffre = 11;
			Touche_Coffre = true;
			CoffreTempo = other.gameObject;
		}
		if( other.tag == "coffre_Univers_02" )
		{
			UniversCoffre = 2;
			Touche_Coffre = true;
			CoffreTempo = other.gameObject;
		}
		if( other.tag == "coffre_21" )
		{
			UniversCoffre = 21;
			Touche_Coffre = true;
			CoffreTempo = other.gameObject;
		}
		if( other.tag == "coffre_Univers_03" )
		{
			UniversCoffre = 3;
			Touche_Coffre = true;
			CoffreTempo = other.gameObject;
		}
		if( other.tag == "coffre_31" )
		{
			UniversCoffre = 31;
			Touche_Coffre = true;
			CoffreTempo = other.gameObject;
		}
		if( other.tag == "coffre_Univers_04" )
		{
			UniversCoffre = 4;
			Touche_Coffre = true;
			CoffreTempo = other.gameObject;
		}
		if( other.tag == "coffre_41" )
		{
			UniversCoffre = 41;
			Touche_Coffre = true;
			CoffreTempo = other.gameObject;
		}
		if( other.tag == "coffre_Univers_05" )
		{
			UniversCoffre = 5;
			Touche_Coffre = true;
			CoffreTempo = other.gameObject;
		}
		if( other.tag == "coffre_51" )
		{
			UniversCoffre = 51;
			Touche_Coffre = true;
			CoffreTempo = other.gameObject;
		}
		if( other.tag == "coffre_Univers_06" )
		{
			UniversCoffre = 6;
			Touche_Coffre = true;
			CoffreTempo = other.gameObject;
		}
		if( other.tag == "coffre_61" )
		{
			UniversCoffre = 61;
			Touche_Coffre = true;
			CoffreTempo = other.gameObject;
		}

	}

	/// <summary>
	/// The flag is cleared for any chest tag, even if another chest collider is still being
	/// touched, and CoffreTempo and UniversCoffre keep their last values.
	/// </summary>
	public virtual void OnTriggerExit( Collider other  )  
	{
		if( other.tag == "coffre" || other.tag == "coffre_11" )
		{
			Touche_Coffre = false;
		}
		if( other.tag == "coffre_Univers_02" || other.tag == "coffre_21" )
		{
			Touche_Coffre = false;
		}
		if( other.tag == "coffre_Univers_03" || other.tag == "coffre_31" )
		{
			Touche_Coffre = false;
		}
		if( other.tag == "coffre_Univers_04" || other.tag == "coffre_41" )
		{
			Touche_Coffre = false;
		}
		if( other.tag == "coffre_Univers_05" || other.tag == "coffre_51" )
		{
			Touche_Coffre = false;
		}
		if( other.tag == "coffre_Univers_06" || other.tag == "coffre_61" )
		{
			Touche_Coffre = false;
		}

	}

	/// <summary>
	/// Uses the code and chest saved by the last OnTriggerEnter; every bonus and the explosion
	/// appear at this object's position, not at the chest's.
	/// </summary>
	public virtual void DetruirCoffre()  
	{
		if( UniversCoffre == 1 )
		{
			Instantiate( objBonus, transform.position, Quaternion.identity );
			Destroy( CoffreTempo );
		}
		if( UniversCoffre == 11 )
		{
			// CoffreTempo must have a scriptDetruirObjetTimer, and the coroutine runs on that
			// component, so it lives with the chest object.
			CoffreTempo.GetComponent<scriptDetruirObjetTimer>().StartCoroutine_Auto( CoffreTempo.GetComponent<scriptDetruirObjetTimer>().DeplacementCoffre() );
			Instantiate( objBonusSp1, transform.position, Quaternion.identity );
		}
		if( UniversCoffre == 2 )
		{
			Instantiate( objBonus2, transform.position, Quaternion.identity );
			Destroy( CoffreTempo );
		}
		if( UniversCoffre == 21 )
		{
			CoffreTempo.GetComponent<scriptDetruirObjetTimer>().StartCoroutine_Auto( CoffreTempo.GetComponent<scriptDetruirObjetTimer>().DeplacementCoffre() );
			Instantiate( objBonusSp2, transform.position, Quaternion.identity );
		}
		if( UniversCoffre == 3 )
		{
			Instantiate( objBonus3, transform.position, Quaternion.identity );
			Destroy( CoffreTempo );
		}
		if( UniversCoffre == 31 )
		{
			CoffreTempo.GetComponent<scriptDetruirObjetTimer>().StartCoroutine_Auto( CoffreTempo.GetComponent<scriptDetruirObjetTimer>().DeplacementCoffre() );
			Instantiate( objBonusSp3, transform.position, Quaternion.identity );
		}
		if( UniversCoffre == 4 )
		{
			Instantiate( objBonus4, transform.position, Quaternion.identity );
			Destroy( CoffreTempo );
		}
		if( UniversCoffre == 41 )
		{
			CoffreTempo.GetComponent<scriptDetruirObjetTimer>().StartCoroutine_Auto( CoffreTempo.GetComponent<scriptDetruirObjetTimer>().DeplacementCoffre() );
			Instantiate( objBonusSp4, transform.position, Quaternion.identity );
		}
		if( UniversCoffre == 5 )
		{
			Instantiate( objBonus5, transform.position, Quaternion.identity );
			Destroy( CoffreTempo );
		}
		if( UniversCoffre == 51 )
		{
			CoffreTempo.GetComponent<scriptDetruirObjetTimer>().StartCoroutine_Auto( CoffreTempo.GetComponent<scriptDetruirObjetTimer>().DeplacementCoffre() );
			Instantiate( objBonusSp5, transform.position, Quaternion.identity );
		}
		if( UniversCoffre == 6 )
		{
			Instantiate( objBonus6, transform.position, Quaternion.identity );
			Destroy( CoffreTempo );
		}
		if( UniversCoffre == 61 )
		{
			CoffreTempo.GetComponent<scriptDetruirObjetTimer>().StartCoroutine_Auto( CoffreTempo.GetComponent<scriptDetruirObjetTimer>().DeplacementCoffre() );
			Instantiate( objBonusSp6, transform.position, Quaternion.identity );
		}
		// Runs for every code, including codes no branch above matched.
		audio.PlayOneShot( audioClip );
		Instantiate( objExplosion, transform.position, Quaternion.identity );
	}

	public virtual void InstantiateNewChess()  
	{
		print( "WTF" );
	}
}
