/*
 * Each frame shifts the object along its own x axis at speed units per second, and logs enemy
 * trigger entries and button clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CubeTest : MonoBehaviour
{
    public float speed = 1f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 direzione = new Vector3(0f, 0f, 0f);

        // Scaling by frame time makes the movement frame-rate independent: speed 2 at 50 fps moves
        // 0.04 per frame.
        direzione.x += speed * Time.deltaTime;

        transform.Translate(direzione);
    }

    private void OnTriggerEnter(Collider other) {
        if(other.gameObject.CompareTag("enemy")) {
            Debug.Log(other.gameObject.transform.position);
        }
    }

    public void ClickPulsante() {
        Debug.Log("On Button clicked");
    }
}
