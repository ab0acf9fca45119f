/*
 * Positions, scales and plays a particle effect, with an optional capped sound. It then polls
 * every half second and destroys the whole object once no particles, children's included, are
 * alive.
 */
using System;
using System.Collections;
using UnityEngine;

public class ParticleEffectRunner : MonoBehaviour
{
	public void Init(Vector3 position, bool worldSpace)
	{
		position.z = 0f;
		if (worldSpace)
		{
			transform.position = position;
		}
		else
		{
			transform.localPosition = position;
		}
		// Scale is reset to 0.38 on every Init, whatever the prefab's scale.
		transform.localScale = new Vector3(0.38f, 0.38f, 0.38f);
		PlayParticles();
	}

	private void PlayParticles()
	{
		particles.Play(true);
		if (soundClipName != null && soundClipName != string.Empty)
		{
			SoundManager.PlayCappedSFX(soundClipName, "particles" + soundClipName);
		}
		StartCoroutine(CheckIfAlive());
	}

	private IEnumerator CheckIfAlive()
	{
		while (particles != null)
		{
			yield return new WaitForSeconds(0.5f);
			if (!particles.IsAlive(true))
			{
				Destroy(gameObject);
				break;
			}
		}
		yield break;
	}

	public ParticleSystem particles;

	public string soundClipName;
}
