/*
 * Slides this object to the world origin to show it, and back to where it started to hide it, over
 * 0.4 s with a sound each way.
 */
using UnityEngine;

using Holoville.HOTween;

public class IngameMenuDialog : MonoBehaviour
{
   public void DoShow()
   {
      HOTween.To(gameObject.transform, 0.4f,
         new TweenParms()
         .Prop("position", Vector3.zero)
         .Ease(EaseType.EaseOutSine)
         .UpdateType(UpdateType.TimeScaleIndependentUpdate));

      SoundManager.PlaySFX ("whooshIn");
   }

   private Vector3 m_StartPosition;

   public void DoHide()
   {
      HOTween.To(gameObject.transform, 0.4f,
         new TweenParms()
         .Prop("position", m_StartPosition)
         .Ease(EaseType.EaseInSine)
         .UpdateType(UpdateType.TimeScaleIndependentUpdate));

      SoundManager.PlaySFX ("whooshOut");
   }

   // Use this for initialization
   void Start()
   {
      // Hide targets this value, which stays the zero vector until Start runs.
      m_StartPosition = transform.position;
   }
}
