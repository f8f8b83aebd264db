using UnityEngine;
using System.Collections;

// One entry of a level's egg scenario: the eggs of this entry appear at a trigger picked from
// NumeroPremierTrigger to NumeroDernierTrigger.
[System.Serializable]
public class ClassEggScenario {

	public int NumeroPremierTrigger;
	public int NumeroDernierTrigger;
}
