/*
 * Spawns toast labels under a single static instance that registers itself in Awake. The static
 * entry waits out the delay in a coroutine, then clones the prefab at the parent's origin with
 * unit scale and starts its fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class LabelToastCreator : MonoBehaviour
{
   static LabelToastCreator self;

   IEnumerator delaySpawn(string text, float timing, float delay)
   {
      // WaitForSeconds uses scaled time, so while timeScale is 0 the spawn waits until time
      // resumes.
      yield return new WaitForSeconds(delay);
      self.SpawnToast(text, timing);
      yield return null;
   }

   public static void sSpawnToast(string text, float timing, float delay = 0f)
   {
      if (self == null)
      {
         Debug.LogError("TOAST NOT CREATED YET");
         // Requests made before any Awake are dropped.
         return;
      }

      self.StartCoroutine(self.delaySpawn(text, timing, delay));
   }

   public LabelToast ToastPrefab;

   void Awake()
   {
      self = this;
   }

   public void SpawnToast(string toastText)
   {
      SpawnToast(toastText, 1f);
   }

   public void SpawnToast(string toastText, float timing)
   {
      LabelToast clone = Instantiate(ToastPrefab) as LabelToast;
      clone.transform.parent = transform;
      clone.transform.localScale = Vector3.one;
      clone.transform.localPosition = Vector3.zero;
      clone.StartToast(toastText, timing);
   }

}
