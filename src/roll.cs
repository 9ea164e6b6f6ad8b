using UnityEngine;

public class roll : MonoBehaviour 
{
 
    Vector3 lastpos;
    public float speed = 10f;
    // Use this for initialization
    void Start()
    {
        lastpos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Rotates by the distance moved, so the object appears to roll.
        Vector3 move = transform.position - lastpos;
        transform.RotateAround(Vector3.up,-move.x);
        transform.RotateAround(Vector3.right,move.y);
        lastpos = transform.position;
    }
}
