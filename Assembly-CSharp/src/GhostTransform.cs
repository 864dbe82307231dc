/*
 * Holds one sampled state: position, scale, Euler rotation and visibility.
 */
using System;
using UnityEngine;

[Serializable]
public struct GhostTransform
{
    public Vector3 position;
    public Vector3 scale;
    public Vector3 rotation;
    public bool isEnabled;

    public GhostTransform(Vector3 _pos, Vector3 _scale, Vector3 _rot, bool _isEnabled)
    {
        isEnabled = _isEnabled;
        position = _pos;
        scale = _scale;
        rotation = _rot;
    }

    /// <summary>
    /// Blends two samples component-wise, taking visibility from b. Rotation is lerped as raw Euler
    /// values, so 350 to 10 at t 0.5 gives 180 with no wrap.
    /// </summary>
    public GhostTransform(GhostTransform a, GhostTransform b, float t)
    {
        isEnabled = b.isEnabled;
        position = Vector3.Lerp(a.position, b.position, t);
        scale = Vector3.Lerp(a.scale, b.scale, t);
        rotation = Vector3.Lerp(a.rotation, b.rotation, t);
    }
}
