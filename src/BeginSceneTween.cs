/*
 * Slides this transform in from a screen edge or out toward one using HOTween, each run starting
 * after a 0.3 second wait. Start runs it once with the inspector settings, and RunTween lets other
 * code trigger it later, though it always passes false for using the object transform. The first
 * run records the world and local start positions, and later In calls can jump back to them.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class BeginSceneTween : MonoBehaviour
{
    
    public EaseType m_easyType;

    public TWEENFROM tweenDir;
    public bool isWorldSpace;
    public bool tweenIn;
    public float tweenDuration = 0.3f;
    public bool useObjectTransform = false;

    /// <summary>
    /// Nullable so the first DoTween can tell the start positions are not yet captured; both are
    /// set together, so localStartPos has a value whenever startPos does.
    /// </summary>
    public Vector3? startPos;
    public Vector3? localStartPos;

    public enum TWEENFROM
    {
        LEFT,
        RIGHT,
        TOP,
        BOTTOM
    };

    public void RunTween(TWEENFROM _tweenDir, bool isTweenIn, bool _isWorldSpace)
    {
        StartCoroutine(DoTween(_tweenDir, isTweenIn, _isWorldSpace, false)); 
    }

    IEnumerator DoTween(TWEENFROM _tweenDir, bool _tweenIn, bool _isWorldSpace, bool _useObjectTransform = false)
    {
        // The positions below are captured after this wait, so any movement during the delay
        // becomes part of the recorded start.
        yield return new WaitForSeconds(0.3f);

        if (startPos == null)
        {
            startPos = transform.position;
            localStartPos = transform.localPosition;
        }

        if (_tweenIn)
        {
            In(_tweenDir, _isWorldSpace, _useObjectTransform);
        }

        else
        {
            Out(_tweenDir, _isWorldSpace);
        }

    }

    void In(TWEENFROM _tweenDir, bool _isWorldSpace, bool _useObjectTransform)
    {
        Vector3 newPos = Vector3.zero;
        string propPosString = (_isWorldSpace) ? "position" : "localPosition";

        if (_useObjectTransform)
        {
            // With _useObjectTransform the object jumps back to its recorded start position in the
            // chosen space and tweens from there.
            newPos = ((_isWorldSpace) ? startPos : localStartPos).Value;
        }
       else
        {
            // Otherwise the start is offset from the origin along one axis by the screen size in
            // pixels; on a 1920x1080 screen, LEFT starts at (-1920, 0, 0).
            newPos = Vector3.zero;
            switch (_tweenDir)
            {
                case TWEENFROM.BOTTOM:
                    newPos.y = -Screen.height;
                    break;

                case TWEENFROM.LEFT:
                    newPos.x = -Screen.width;
                    break;

                case TWEENFROM.RIGHT:
                    newPos.x = Screen.width;
                    break;

                case TWEENFROM.TOP:
                    newPos.y = Screen.height;
                    break;

                default:
                    break;
            }
        }


        if (_isWorldSpace)
        {
            transform.position = newPos;
        }
       else
        {
            transform.localPosition = newPos;
        }

        // The target is always the origin of the chosen space, not the recorded start position.
        HOTween.To (transform, tweenDuration, new TweenParms().Prop(propPosString, Vector3.zero).Ease(m_easyType));
    }

    void Out(TWEENFROM _tweenDir, bool _isWorldSpace)
    {
       
        string propPosString = (_isWorldSpace) ? "position" : "localPosition";
        // Out keeps the current position and overwrites a single axis; BOTTOM on a 1080-high
        // screen from (50, 20, 0) tweens to (50, -1080, 0).
        Vector3 newPos = ((_isWorldSpace) ? transform.position: transform.localPosition);
        switch (_tweenDir)
        {
            case TWEENFROM.BOTTOM:
                newPos.y = -Screen.height;
                break;

            case TWEENFROM.LEFT:
                newPos.x = -Screen.width;
                break;

            case TWEENFROM.RIGHT:
                newPos.x = Screen.width;
                break;

            case TWEENFROM.TOP:
                newPos.y = Screen.height;
                break;

            default:
                break;
        }

        HOTween.To (transform, tweenDuration, new TweenParms().Prop(propPosString, newPos).Ease(m_easyType));
    }

    void Start()
    {
        StartCoroutine(DoTween(tweenDir, tweenIn, isWorldSpace, useObjectTransform));
    }
}
