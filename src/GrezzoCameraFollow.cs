/*
 * Each frame copies the target's world x and y onto this object and keeps its own z, so it tracks
 * the target without changing depth.
 */
using UnityEngine;

public class GrezzoCameraFollow : MonoBehaviour
{

    public GameObject target;

    private float targetX;
    private float targetY;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        targetX = target.transform.position.x;
        targetY = target.transform.position.y;

        transform.position = new Vector3(targetX, targetY, transform.position.z);
    }
}
