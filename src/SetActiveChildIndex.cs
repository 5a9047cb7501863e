/*
 * Shows only the child at the stage's objectIndexes each time the object is enabled, and hides
 * every child when it is disabled.
 */
using UnityEngine;
using Utilities;

/// <summary>
/// This script activates only the child whose index matches the stage's object index.
/// </summary>
public class SetActiveChildIndex : EMonoBehaviour 
{
	private StageManager stage;
	private int index;

	void Awake()
	{
		stage = StageManager.instance;
		Enabled();
	}

	void OnEnable()
	{
		Enabled();
	}

	void OnDisable()
	{
		Disabled();
	}

	protected void Enabled()
	{
		// Without a StageManager, the children keep their current states.
		if(stage == null)
		{
			return;
		}

		// An index outside the child range hides every child.
		index = stage.stageSpecs.objectIndexes;
		for(int i=0; i<transform.childCount; i++)
		{
			if(i == index)
			{
				transform.GetChild(i).gameObject.SetActive(true);
			}
			else
			{
				transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	protected void Disabled()
	{
		for(int i=0; i<transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}
	}
}
