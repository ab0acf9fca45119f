/*
 * A component holding two public Vector3 points, p0 and p1, with no logic of its own.
 */
using UnityEngine;

public class CardLayoutSpline : MonoBehaviour
{
    public Vector3 p0;
    public Vector3 p1;
}
