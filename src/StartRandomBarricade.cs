using UnityEngine;

/// <summary>
/// This class is for Stage 4.
/// On enable, it activates barriers chosen at random from an array of barriers.
/// On disable, all barriers are deactivated.
/// </summary>
public class StartRandomBarricade : MonoBehaviour 
{
	/// <summary>
	/// The array of barriers.
	/// </summary>
	public GameObject[] barriers;

	/// <summary>
	/// When checked, only one random barrier is activated.
	/// </summary>
	public bool oneByOne;

	void OnEnable () 
	{
		// a random number of barriers to activate, from 1 to the array length minus one
		int item = Random.Range(1, barriers.Length);
		
		for(int i=0; i<barriers.Length; i++)
		{
			if(item > 0)
			{
				// Picks can repeat, so fewer distinct barriers than item may end up active.
				int randomItem = Random.Range(0, barriers.Length);
				if(barriers[randomItem] != null)
					barriers[randomItem].SetActive(true);

				if(oneByOne)
					break;
			}
			item--;
		}
	}

	void OnDisable()
	{
		// Deactivates every barrier, so the next enable starts from none active.
		foreach(GameObject item in barriers)
		{
			if(item != null)
				item.SetActive(false);
		}
	}
}
