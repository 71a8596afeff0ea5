/*
 * Treats each object in the array as a level and keeps only the one at the current index active.
 * Key 1 moves forward and wraps to the first level, and key 2 moves back but stops at the first.
 */
using UnityEngine;

public class ElephantSDKExample : MonoBehaviour
{
	private void Start()
	{
		this.LoadLevel(0);
	}

	private void LoadLevel(int level)
	{
		this.currentLevel = level;
		// Every entry is visited, so each object other than the chosen one is switched off.
		for (int i = 0; i < this.objects.Length; i++)
		{
			if (i == level)
			{
				this.objects[i].SetActive(true);
			}
			else
			{
				this.objects[i].SetActive(false);
			}
		}
	}

	private void CompleteLevel()
	{
		this.currentLevel++;
		// With three objects, moving past index 2 gives 3, which wraps to 0.
		if (this.objects.Length <= this.currentLevel)
		{
			this.currentLevel = 0;
		}
		this.LoadLevel(this.currentLevel);
	}

	private void FailLevel()
	{
		this.currentLevel--;
		// Failing at level 0 reloads level 0.
		if (this.currentLevel < 0)
		{
			this.currentLevel = 0;
		}
		this.LoadLevel(this.currentLevel);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Alpha1))
		{
			this.CompleteLevel();
		}
		if (Input.GetKeyDown(KeyCode.Alpha2))
		{
			this.FailLevel();
		}
	}

	public GameObject[] objects;

	private int currentLevel;
}
