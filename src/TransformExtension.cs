/*
 * Destroys each child GameObject under a transform and returns the same transform, so calls can
 * chain.
 */
using UnityEngine;

public static class TransformExtension
{
    public static Transform Clear(this Transform transform)
    {
        foreach (Transform child in transform)
        {
            GameObject.Destroy(child.gameObject);
        }
        return transform;
    }
}
