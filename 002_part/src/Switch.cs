/*
 * While Jump is held, points the Follow component on this object at the transform of the object
 * named Cube1, looking it up every frame.
 */
using System;
[Serializable]
public class Switch : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform switchToTarget;
    public virtual void Update()
    {
        if (UnityEngine.Input.GetButton("Jump"))
        {
            UnityEngine.Transform foundTarget = UnityEngine.GameObject.Find("Cube1" ).transform;
            (GetComponent(typeof(Follow) ) as Follow).target = foundTarget;
        }
    }
}
