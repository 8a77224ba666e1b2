/*
 * Update is empty, so this component has no effect.
 */
using UnityEngine;

[System.Serializable]
public class CameraFollow : MonoBehaviour {


    public virtual void  Update (){

    }

}
