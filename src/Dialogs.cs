using CyroTix;
using UnityEngine;

/// <summary>
///     Game dialog instance.
/// </summary>
public class Dialogs : MonoBehaviour {
    /// <summary>
    ///     The ok cancel.
    /// </summary>
    public OKCancelDialog okCancel;
}
