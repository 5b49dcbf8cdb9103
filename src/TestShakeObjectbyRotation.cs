/*
 * Every shakeRate seconds, sets the local rotation to random Euler angles in degrees drawn from
 * per-axis ranges. Update tries a fixed list of flag cases in order. The first case that matches
 * pushes nextShake forward, so the later cases fail their time test on that frame.
 */
using UnityEngine;

public class TestShakeObjectbyRotation : MonoBehaviour {

    public float shakeRate = 1;
    float nextShake;
    public bool mixed;

    public bool onlyX;
    public float minRotX;
    public float maxRotX = 1;
    public bool onlyY;
    public float minRotY;
    public float maxRotY = 1;

    public bool onlyZ;
    public float minRotZ;
    public float maxRotZ = 1;


    void Update()
    {
        // With no axis flag and mixed off, all three axes are randomised at once.
        if (Time.time > nextShake && !onlyX && !onlyY && !onlyZ && !mixed)
        {
            nextShake = Time.time + shakeRate;
            Quaternion rotXYZ = Quaternion.Euler(Random.Range(minRotX, maxRotX), Random.Range(minRotY, maxRotY), Random.Range(minRotZ, maxRotZ));
            transform.localRotation = rotXYZ;
        }
        // The mixed cases need both named flags plus mixed, and they keep the third axis from the
        // current rotation.
        if (Time.time > nextShake && onlyX && onlyY && mixed)
        {
            nextShake = Time.time + shakeRate;

            Quaternion rotXY = Quaternion.Euler(Random.Range(minRotX, maxRotX), Random.Range(minRotY, maxRotY), transform.localRotation.eulerAngles.z);
            transform.localRotation = rotXY;
        }
        if (Time.time > nextShake && onlyX && onlyZ && mixed)
        {
            nextShake = Time.time + shakeRate;

            Quaternion rotXZ = Quaternion.Euler(Random.Range(minRotX, maxRotX), transform.localRotation.eulerAngles.y, Random.Range(minRotZ, maxRotZ));
            transform.localRotation = rotXZ;
        }
        if (Time.time > nextShake && onlyY && onlyZ && mixed)
        {
            nextShake = Time.time + shakeRate;
            Quaternion rotYZ = Quaternion.Euler(transform.localRotation.eulerAngles.x, Random.Range(minRotY, maxRotY), Random.Range(minRotZ, maxRotZ));
            transform.localRotation = rotYZ; 
        }


        // This case is tested before the X and Z ones, so with onlyX and onlyY both set, mixed off
        // and a positive shakeRate, only y is ever shaken.
        if (Time.time > nextShake && onlyY && !mixed)
        {
            nextShake = Time.time + shakeRate;
            // Reading eulerAngles back keeps the other two axes at their current values,
            // normalised to 0–360.
            Quaternion rotY = Quaternion.Euler(transform.localRotation.eulerAngles.x, Random.Range(minRotY, maxRotY), transform.localRotation.eulerAngles.z);
            transform.localRotation = rotY;
        }


        if (Time.time > nextShake && onlyX && !mixed)
        {
            nextShake = Time.time + shakeRate;
            Quaternion rotX = Quaternion.Euler(Random.Range(minRotX, maxRotX), transform.localRotation.eulerAngles.y, transform.localRotation.eulerAngles.z);
            transform.localRotation = rotX;
        }

        if (Time.time > nextShake && onlyZ && !mixed)
        {
            nextShake = Time.time + shakeRate;
            Quaternion rotZ = Quaternion.Euler(transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, Random.Range(minRotZ, maxRotZ));
            transform.localRotation = rotZ;
        }
    }

}
