/*
 * Sets a 60 frames-per-second target once at start; Update does nothing.
 */
using UnityEngine;

public class SetFrameRate : MonoBehaviour
{
    void Start()
    {
        Application.targetFrameRate = 60;
    }

    void Update()
    {
    }
}
