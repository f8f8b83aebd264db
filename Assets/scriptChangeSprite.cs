/*
 * Switches the attached tk2dSprite between two sprite names set as public fields, looking up each
 * name's sprite id.
 */
using UnityEngine;

public class scriptChangeSprite : MonoBehaviour {

	private tk2dSprite sprite;
	
	public string NomImage_01 = string.Empty;
	public string NomImage_02 = string.Empty;

	// Use this for initialization
	void Start () {
		// Cached here, so the display methods need Start to have run first.
		sprite = GetComponent<tk2dSprite>();
	}

	void AffichageImage_01(){
		sprite.spriteId = sprite.GetSpriteIdByName(NomImage_01);
	}

	void AffichageImage_02(){
		sprite.spriteId = sprite.GetSpriteIdByName(NomImage_02);
	}
}
