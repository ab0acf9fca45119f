/*
 * Fades a full-screen sprite in or out to cover scene changes and other actions, using one static
 * instance that registers itself in Start and then fades in. The static calls stop any running
 * fade, fade out, and then run an action such as loading a scene. Game time can be frozen while a
 * fade runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Curtains : MonoBehaviour
{
   /// <summary>
   /// Set in Start and cleared when a fade-out ends. After that, calls log an error and run their
   /// action at once until a new Curtains starts.
   /// </summary>
   static Curtains currentCurtains;

   public static void TransitionTo(string sceneName)
   {
      if(currentCurtains != null)
      {
         // Cancels a fade-in that is still running, so two coroutines don't fight over alpha and
         // Time.timeScale.
         currentCurtains.StopAllCoroutines();
         currentCurtains.StartCoroutine(currentCurtains.fadeOut(() =>
            {
               Application.LoadLevel(sceneName);
            }));
      }
      else
      {
         Debug.LogError("Curtains not current set");
         Application.LoadLevel(sceneName);
      }
   }

   public static void SetText(string nText)
   {
      if(currentCurtains != null)
      {
         UILabel myLabel = currentCurtains.GetComponentInChildren<UILabel>();
         if (myLabel != null)
         {
            myLabel.text = nText;
         }
      }
   }

   /// <summary>
   /// Alpha change per unscaled second, so a full fade takes about 1 / 1.5 ≈ 0.67 s.
   /// </summary>
   static float curtainSpeed = 1.5f;

   public static void FadeThen(Action then)
   {
      if(currentCurtains != null)
      {
         currentCurtains.StopAllCoroutines();
         currentCurtains.StartCoroutine(currentCurtains.fadeOut(then));
      }
      else
      {
         Debug.LogError("Curtains not current set");
         if(then != null)
         {
            then();
         }
      }
   }

   public bool pauseDuringTransition = true;

   IEnumerator fadeOut(Action then)
   {
      Debug.LogError("Fading out");
      if (pauseDuringTransition)
      {
         Time.timeScale = 0f;
      }

      float alpha = 0f;

      UISprite cSprite = GetComponent<UISprite>();

      if(cSprite != null)
      {
         cSprite.alpha = alpha;
      }

      yield return null;
      while(alpha < 1f)
      {
         // Unscaled time is needed because timeScale may be 0 here. A scaled delta would stay 0
         // and the loop would never end.
         alpha = Mathf.Clamp01(alpha + Mathf.Min(Time.unscaledDeltaTime, 50f) * curtainSpeed);
         
         if(cSprite != null)
         {
            cSprite.alpha = alpha;
         }

         yield return null;
      }

      if (pauseDuringTransition)
      {
         Time.timeScale = 1f;
      }

      // Cleared before the action runs, so a scene load starts with no active curtain.
      currentCurtains = null;
      

      if(then != null)
      {
         then();
      }

      yield return null;
   }

   IEnumerator fadeIn()
   {
      Debug.LogError("Fading in");

      if (pauseDuringTransition)
      {
         Time.timeScale = 0f;
      }

      float alpha = 1f;

      UISprite cSprite = GetComponent<UISprite>();

      if(cSprite != null)
      {
         cSprite.alpha = alpha;
      }
      // Holds fully opaque for five frames before fading.
      for(int t = 0; t< 5; t++)
         yield return null;

      while(alpha > 0f)
      {
         alpha = Mathf.Clamp01(alpha - Mathf.Min(Time.unscaledDeltaTime, 50f) * curtainSpeed);
         
         if(cSprite != null)
         {
            cSprite.alpha = alpha;
         }

         yield return null;
      }

      if (pauseDuringTransition)
      {
         Time.timeScale = 1f;
      }

      yield return null;
   }

   // Use this for initialization
   void Start()
   {
      currentCurtains = this;

      StartCoroutine(fadeIn());
   }
}
