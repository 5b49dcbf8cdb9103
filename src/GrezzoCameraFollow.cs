/*
 * Each frame copies the target's world x and y onto this object and keeps its own z, so it tracks
 * the target without changing depth.
 */
using UnityEngine;

public class GrezzoCameraFollow : MonoBehaviour
{

    public GameObject target;

    private float fmc1;
    private float fmc2;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        fmc1 = target.transform.position.x;
        fmc2 = target.transform.position.y;

        transform.position = new Vector3(fmc1, fmc2, transform.position.z);
    }
}
