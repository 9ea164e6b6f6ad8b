/*
 * Each frame, reads the blob's velocity and zooms the main camera out in proportion to the squared
 * speed.
 */
using UnityEngine;

public class ZoomCam : MonoBehaviour 
{
    public Vector2 BlobVel;
    public LPParticleGroup Blob;
    public float ZoomConstant = 0.003f;
    float origcamsize;
    
    public void SetZoomConstant(float con)
    {
        ZoomConstant = con;
    }
    
    void Start()
    {
        origcamsize = Camera.main.orthographicSize;
    }
    
    void Update()
    {
        BlobVel = Blob.GetVelocity();
        Zoom();
    }
    
    void Zoom()
    {
        // Example: starting size 5 and velocity (3,4) give 5 + 25 × 0.003 = 5.075. The base is the
        // size at Start, so the zoom doesn't build up frame to frame.
        Camera.main.orthographicSize = origcamsize + BlobVel.sqrMagnitude * ZoomConstant;
    }
}
