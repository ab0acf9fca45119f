using System.Collections.Generic;
using UnityEngine;

public class GARNORENAudioManager : MonoBehaviour
{
    private void OnApplicationPause(bool pauseStatus)
    {
        // Halts all SoundManager audio while the application is paused.
        if (pauseStatus)
            SoundManager.Pause();
        else
            SoundManager.UnPause();
    }

    void Awake()
    {
        // Survives scene loads, so pause handling covers every scene.
        DontDestroyOnLoad(this);
    }
}

/// <summary>
/// Cooldowns only count down while an active instance of this exists. Without one, an effect with a
/// cooldown above zero plays just once.
/// </summary>
public class GARNORENAudio : MonoBehaviour
{
    //Update method, called automatically by Unity every frame.
    void Update()
    {
        //for now, only updates the FX cooldown timers.

        GARNORENAudio.FX.UpdateCooldowns(Time.deltaTime);
    }

    public static class FX
    {
        private const float DEFAULTVOLUME = 1f;
        private const float DEFAULTPITCH = 1f;

        //Inner class for playbackInfo
        private class playbackInfo
        {
            //The amount of time remaining is cooldown time.
            public float timer;
        }

        //Cooldown timers for each sound effect that has one.
        private static Dictionary<string, playbackInfo> cooldowns = new Dictionary<string, playbackInfo>();

        //Plays an effect with a cooldown, pitch, and volume.
        public static void PlayWithCooldown(string effect, float cooldown, float pitch, float volume)
        {
            //Return because timer is not 0.
            if (cooldowns.ContainsKey(effect) && cooldowns[effect].timer > 0) return;

            //Create new timer info if timer info does not yet exist.
            if (!cooldowns.ContainsKey(effect))
            {
                // Entries are keyed by effect name and never removed. playbackInfo is a class so
                // UpdateCooldowns can change timer while iterating Keys; replacing an entry there
                // would throw. Any timer of zero or less counts as ready, so a cooldown of 0
                // allows the next call.
                cooldowns[effect] = new playbackInfo();
            }

            //Set timer remaining to cooldown.
            cooldowns[effect].timer = cooldown;

            Debug.Log("Playing effect");

            //Play effect.
            SoundManager.PlaySFX(effect, false, 0, volume, pitch);
        }

        //Plays an effect with a cooldown and pitch. Uses default volume.
        public static void PlayWithCooldown(string effect, float cooldown, float pitch)
        {
            PlayWithCooldown(effect, cooldown, pitch, DEFAULTVOLUME);
        }

        //Plays an effect with a cooldown. Uses default volume and pitch.
        public static void PlayWithCooldown(string effect, float cooldown)
        {
            PlayWithCooldown(effect, cooldown, DEFAULTPITCH);
        }

        //Plays an effect with a cooldown, and modifications to volume and pitch.
        public static void PlayWithCooldownAndPitchVarVol(string effect, float cooldown, float pitch, float pitchVar, float vol)
        {
            // pitchVar is the full width of the range, centred on pitch. Pitch 1 with pitchVar 0.2
            // gives 0.9 to 1.1.
            float xVar = pitchVar / 2;
            PlayWithCooldown(effect, cooldown, pitch + Random.Range(-xVar, xVar), vol);
        }

        //Plays an effect with a cooldown and a pitch modification. Uses default volume.
        public static void PlayWithCooldownAndPitchVar(string effect, float cooldown, float pitch, float pitchVar)
        {
            float xVar = pitchVar / 2;
            PlayWithCooldown(effect, cooldown, pitch + Random.Range(-xVar, xVar), DEFAULTVOLUME);

        }

        //Plays an effect with a cooldown and a pitch modification based on a default pitch.
        public static void PlayWithCooldownAndPitchVar(string effect, float cooldown, float pitchVar)
        {
            PlayWithCooldownAndPitchVar(effect, cooldown, DEFAULTPITCH, pitchVar);
        }

        //Call this method every frame to update cooldown timers.
        public static void UpdateCooldowns(float deltaT)
        {
            //Update all cooldown timers.
            foreach (string key in cooldowns.Keys)
            {
                //Subtract elapsed time if greater than 0.
                if (cooldowns[key].timer > 0)
                    cooldowns[key].timer -= deltaT;
            }
        }
    }
}
