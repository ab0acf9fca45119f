/*
 * Relays level start and level end to every BaseTutorial found on a direct child of this object.
 * This lets several tutorials sit under one runner, and each one decides for itself whether the
 * level concerns it.
 */
using UnityEngine;

namespace CyroTix
{
	public class TutorialRunner : MonoBehaviour
	{
		// Use this for initialization
		void Start()
		{
		}

		// Update is called once per frame
		void Update()
		{
		}

		internal void RunTutorial(SolitaireLevel currentLevel, int levelNumber)
		{
			// Iterating a Transform visits only its direct children, so tutorials nested deeper
			// are not reached.
			foreach (Transform cChild in transform)
			{
				BaseTutorial nTutorial = cChild.GetComponent<BaseTutorial>();
				if (nTutorial != null)
				{
					nTutorial.OnStartLevel(currentLevel, levelNumber);
				}
			}
		}

		internal void HideTutorial()
		{
			Debug.Log("Running the end tutorial stuff");
			foreach (Transform cChild in transform)
			{
				BaseTutorial nTutorial = cChild.GetComponent<BaseTutorial>();
				if (nTutorial != null)
				{
					nTutorial.OnLevelEnd();
				}
			}
		}
	}
}
