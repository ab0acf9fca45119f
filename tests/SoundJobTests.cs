/*
 * Checks that an effect asked for again within its cooldown is dropped, that a pitch-varied effect
 * stays in its range, and that the sound manager's paused flag follows the application's pause.
 * Each count reads SoundManager.effectsPlayed, so the asserts depend on the order of calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Sound: effects with cooldowns and pitch variation, music volumes, pause when the application pauses.
public class SoundJobTests : GameTest {
	int Played(string effect) {
		return SoundManager.effectsPlayed.Count(e => e.clip == effect);
	}

	[Fact]
	public void EffectsWaitOutTheirCooldownAndPauseFollowsTheApplication() {
		Restart("Boot");
		Run("wait 3");
		Assert.Equal(1f, Time.timeScale);
		// The second call comes inside the 0.5 s cooldown of the first, so only one bell is
		// recorded.
		GARNORENAudio.FX.PlayWithCooldown("bell", 0.5f);
		GARNORENAudio.FX.PlayWithCooldown("bell", 0.5f);
		Assert.Equal(1, Played("bell"));
		// After 0.6 s the cooldown has run out, so the pitch-varied call counts as the second
		// bell.
		Run("wait 0.6");
		GARNORENAudio.FX.PlayWithCooldownAndPitchVar("bell", 0.5f, 0.4f);
		Assert.Equal(2, Played("bell"));
		float pitch = SoundManager.effectsPlayed.Last().pitch;
		// With a variation of 0.4 the test expects a pitch within 1 ± 0.2.
		Assert.InRange(pitch, 0.8f, 1.2f);

		Run("pause on");
		Assert.True(SoundManager.paused);
		Run("pause off");
		Assert.False(SoundManager.paused);
	}
}
