// Stand-in for 2D Toolkit's sprite, which can't be had here: the sprite shows the image of its
// collection whose index is spriteId. Nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public int spriteId;
	public tk2dSpriteCollectionData Collection;

	// -1 when the collection holds no image of that name.
	public int GetSpriteIdByName(string name) => System.Array.IndexOf(Collection.spriteNames, name);
}

public class tk2dSpriteCollectionData
{
	public string[] spriteNames;
}
