/*
 * Each frame places this object at the target's world position plus the fixed offset varX, varY,
 * varZ; the target's rotation and scale are not followed.
 */
using UnityEngine;

public class ObjFollowObj : MonoBehaviour
{

    public GameObject target;
    public float varX;
    public float varY;
    public float varZ;

    // Update is called once per frame
    void Update()
    {
        float x, y, z;

        x = target.transform.position.x + varX;
        y = target.transform.position.y + varY;
        z = target.transform.position.z + varZ;

        transform.position = new Vector3(x, y, z);
    }
}
