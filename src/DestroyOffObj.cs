/*
 * Destroys its object once the camera tagged MainCamera is more than 26 units to its right on x.
 * The camera is looked up once at start.
 */
using System;

[Serializable]
public class DestroyOffObj : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject cam_;

    public virtual void Start()
    {
        this.cam_ = UnityEngine.GameObject.FindGameObjectWithTag("MainCamera");
    }

    public virtual void LateUpdate()
    {
        if(this.cam_.transform.position.x > this.transform.position.x + 26)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

}
