/*
 * Declares a plain class with no members that does not derive from MonoBehaviour.
 */
using UnityEngine;

public class PrefabPositioner 
{
	
}
