/*
 * Moves the object each frame by the Horizontal and Vertical input axes, scaled by speed and frame
 * time.
 */
using System;
[Serializable]
public class Move1 : UnityEngine.MonoBehaviour
{
    public float speed;
    public Move1() { speed = 5f; }
    public virtual void Update()
    {
        float distX = UnityEngine.Input.GetAxis("Horizontal") * UnityEngine.Time.deltaTime * speed;
        float distZ = UnityEngine.Input.GetAxis("Vertical") * UnityEngine.Time.deltaTime * speed;
        transform.Translate(distX, 0, distZ);
    }
}
