using UnityEngine;

namespace CyroTix
{
	/// <summary>
	/// Base for tutorials. Start and Update are private and forward to DoStart and DoUpdate, so
	/// subclasses override those instead.
	/// </summary>
	public class BaseTutorial : MonoBehaviour
	{

		public virtual void OnStartLevel(SolitaireLevel cLevel, int levelNumber)
		{
			//Called when any level starts

		}


		public virtual void OnLevelEnd()
		{
			//Called when the level ends
		}

		virtual protected void DoStart()
		{
			//Called from start
		}

		virtual protected void DoUpdate()
		{
			//Called from update
		}


		// Use this for initialization
		private void Start()
		{
			DoStart();
		}

		// Update is called once per frame
		private void Update()
		{
			DoUpdate();
		}
	}
}
