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
			base.transform.position = position;
		}
		else
		{
			base.transform.localPosition = position;
		}
		base.transform.localScale = new Vector3(0.38f, 0.38f, 0.38f);
		this.PlayParticles();
	}

	private void PlayParticles()
	{
		this.particles.Play(true);
		if (this.soundClipName != null && this.soundClipName != string.Empty)
		{
			SoundManager.PlayCappedSFX(this.soundClipName, "particles" + this.soundClipName);
		}
		base.StartCoroutine(this.CheckIfAlive());
	}

	private IEnumerator CheckIfAlive()
	{
		while (this.particles != null)
		{
			yield return new WaitForSeconds(0.5f);
			if (!this.particles.IsAlive(true))
			{
				UnityEngine.Object.Destroy(base.gameObject);
				break;
			}
		}
		yield break;
	}

	public ParticleSystem particles;

	public string soundClipName;
}
