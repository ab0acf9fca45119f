/*
 * Flies a projectile from the origin to a target along four straight legs at constant speed, each
 * tween's completion starting the next. MoveTo heads to a random point lower left, Part_One to one
 * upper right, Part_Two to one lower right, and Part_Three to the stored target. On arrival the
 * emitters stop, a burst effect spawns there with a sound, and both objects are destroyed two
 * seconds later.
 */
using System;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

using UnityEngine;

public class BonusProjectileMover : MonoBehaviour {
	[SerializeField] private ParticleSystem sparks;
	[SerializeField] private ParticleSystem snowflakes;
	[SerializeField] public  float distancePerSecond = 3.0f;

	Vector3 finalTargetPos;

	public void MoveTo(Vector3 targetLocation)
	{
		finalTargetPos = targetLocation;
		transform.position = Vector3.zero;
		
		Vector3 position1 = new Vector3(UnityEngine.Random.Range(-1f, 0), UnityEngine.Random.Range(-0.75f, 0), 0.0f);		
		
		float distance = Mathf.Abs(Vector3.Distance(transform.position, position1));

		// Duration is leg length over speed; a 1.5 unit leg at the default 3 units per second
		// lasts 0.5 s.
		HOTween.To(transform, distance/distancePerSecond, 
		           new TweenParms().Prop("position", position1)
		           .Ease(EaseType.Linear)
		           .OnComplete(Part_One));
	}

	void Part_One()
	{
		Vector3 position1 = new Vector3(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0,0.75f), 0.0f);

		float distance = Mathf.Abs(Vector3.Distance(transform.position, position1));

		// Turns to face along the leg before moving; the first leg sets no rotation.
		transform.rotation = Quaternion.LookRotation(position1 - transform.position);
		
		HOTween.To(transform, distance/distancePerSecond, 
		           new TweenParms().Prop("position", position1)
		           .Ease(EaseType.Linear)
		           .OnComplete(Part_Two));
	}

	void Part_Two()
	{
		Vector3 position1 = new Vector3(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(-0.75f, 0), 0.0f);
		
		float distance = Mathf.Abs(Vector3.Distance(transform.position, position1));
		
		transform.rotation = Quaternion.LookRotation(position1 - transform.position);
		
		HOTween.To(transform, distance/distancePerSecond, 
		           new TweenParms().Prop("position", position1)
		           .Ease(EaseType.Linear)
		           .OnComplete(Part_Three));
	}

	void Part_Three()
	{
		float distance = Mathf.Abs(Vector3.Distance(transform.position, finalTargetPos));
		
		transform.rotation = Quaternion.LookRotation(finalTargetPos - transform.position);
		
		HOTween.To(transform, distance/distancePerSecond, 
		           new TweenParms().Prop("position", finalTargetPos)
		           .Ease(EaseType.Linear)
		           .OnComplete(Part_Four));
	}

	void Part_Four()
	{
		StartCoroutine("WaitAndDestroy");
	}
	
	IEnumerator WaitAndDestroy()
	{
		GameObject burstParticle = Instantiate(Resources.Load("ParticleSystems/SnowflakeExplosion")) as GameObject;
		
		burstParticle.transform.parent = transform.parent;
		burstParticle.transform.position = transform.position;
		burstParticle.transform.localScale = Vector3.one;
		
		SoundManager.PlaySFX("hollyParticle");
		
		snowflakes.Stop();
		sparks.Stop();
		
		// The wait lets the stopped emitters and the burst play out before removal.
		yield return new WaitForSeconds (2.0f);
		
		DestroyObject(burstParticle);
		DestroyObject(gameObject);
	}
}
