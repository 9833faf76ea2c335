/*
 * Once setTarget supplies a target, keeps this object under it in x and z with y pinned to 0, and
 * AddIn reparents items beneath it so they move along.
 */
using UnityEngine;

public class SignPocket : MonoBehaviour {
    Transform myTransform;
    Transform targetTrans;

    void Awake()
    {
        myTransform = transform;
    }

    void Update()
    {
        if (myTransform != null && targetTrans != null)
        {
            myTransform.position = new Vector3(targetTrans.position.x, 0f, targetTrans.position.z);
        }
    }

    public void setTarget(Transform target)
    {
        targetTrans = target;
    }

    public void AddIn(GameObject item)
    {
        item.transform.parent = myTransform;
    }
}
