/*
 * Each frame faces target and copies its position into the public exposed field.
 */
using UnityEngine;

[System.Serializable]
public class Follow : MonoBehaviour {

	public Transform target;
	public Vector3 exposed;
	
    public virtual void  Update (){
		transform.LookAt(target);
		exposed = target.position;
    }
}
