/*
 * Binds this object to a particle of the scene's LPParticleSystem and follows it each frame.
 * Attach tags a particle inside this object's fixture and another inside a child fixture named
 * "AngleControl". It records the starting angle between them and deletes both physics bodies while
 * keeping the GameObjects. UpdatePosition then moves and rotates the object from the tagged
 * particles, and hides it when the main one is gone.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class AttachToParticle : MonoBehaviour
{
    System.IntPtr shape;
    LPParticleSystem sys;
    float startZ;
    float spriteStartAngle;
    float angleAttachmentStartAngle;
    /// <summary>
    /// The main particle carries this value, and the angle particle carries its square.
    /// </summary>
    int thisUserData = -1;

    /// <summary>
    /// Shared by all instances and pre-incremented in Start, so the first object gets 201 (angle
    /// tag 40401) and the next 202 (angle tag 40804).
    /// </summary>
    static int currentIndex = 200;

    void Awake()
    {
        // Keeps the original depth, because UpdatePosition takes only x and y from the particle.
        startZ = transform.position.z;
    }

    // Use this for initialization
    void Start()
    {
        startZ = transform.position.z;
        Attach(++currentIndex);
    }

    public void Attach(int userDataNumber)
    {
        LPManager manager = FindObjectOfType<LPManager>();
        sys = FindObjectOfType<LPParticleSystem>();

        thisUserData = userDataNumber;
        shape = GetComponent<LPFixture>().GetShape();
        int[] indices = sys.GetParticlesInShape(shape, transform);
        // Element 1 is the one tagged, so fewer than two entries tags nothing, and UpdatePosition
        // will then hide the sprites unless another particle has this tag.
        if (indices.Length > 1)
        {
            LPAPIParticles.SetSelectedParticleUserData(sys.GetPtr(), new int[] { 1, indices[1] }, userDataNumber);
        }
        // Deleted only after its shape has been used to find the particle.
        GetComponent<LPBody>().DeleteWithoutRemovingGameObject();
        // Runs before the angle setup so the start angle below is measured from the particle's
        // position, not the original placement.
        UpdatePosition();
        AttachParticleForAngle(userDataNumber);
    }

    void AttachParticleForAngle(int userDataNumber)
    {
        foreach (LPFixture fix in GetComponentsInChildren<LPFixture>())
        {
            if (fix.gameObject.name == "AngleControl")
            {
                int[] index = sys.GetParticlesInShape(fix.GetShape(), fix.transform);
                if (index.Length > 1)
                {
                    LPAPIParticles.SetSelectedParticleUserData(sys.GetPtr(), new int[]{ 1, index[1]}, userDataNumber*userDataNumber);

                    System.IntPtr ptr = LPAPIParticles.GetSelectedParticlesDetails(sys.GetPtr(), new int[] { 1, index[1] }, true, false, false, false, false, false);
                    float[] array = new float[3];

                    // Only elements 1 and 2 are used, as the particle's x and y.
                    Marshal.Copy(ptr, array, 0, 3);

                    Vector2 angleParticlePosition = new Vector2(array[1], array[2]);

                    Vector2 dirToParticle = angleParticlePosition - new Vector2(transform.position.x, transform.position.y);
                    angleAttachmentStartAngle = Mathf.Atan2(dirToParticle.y, dirToParticle.x) * Mathf.Rad2Deg;
                }
                fix.gameObject.GetComponent<LPBody>().DeleteWithoutRemovingGameObject();
            }
        }

        // Recorded even when no angle particle was found, in which case rotation is never changed
        // later.
        spriteStartAngle = transform.rotation.eulerAngles.z;
    }

    public void UpdatePosition()
    {
        Vector2 angleParticlePosition = new Vector2(0,0);
        bool foundAngleParticle = false;
        bool foundParticle = false;
        if (sys.Particles != null)
        {
            foreach (LPParticle p in sys.Particles)
            {
                // If several particles share the tag, the last one in the list sets the position.
                if (p.UserData == thisUserData)
                {
                    transform.position = new Vector3(p.Position.x, p.Position.y, startZ);
                    foundParticle = true;
                }
                if (p.UserData == thisUserData*thisUserData)
                {
                    angleParticlePosition = new Vector3(p.Position.x, p.Position.y);
                    foundAngleParticle = true;
                }
            }

            if (foundAngleParticle)
            {
                FindAngleByParticlePositions(angleParticlePosition);
            }
        }
        // Runs every frame, so sprites reappear and effects play again whenever the tagged
        // particle is found.
        if (foundParticle) EnableSprites(); else DisableSprites();
    }

    void FindAngleByParticlePositions(Vector2 angleParticlePosition)
    {
        Vector2 dirToParticle = angleParticlePosition - new Vector2(transform.position.x, transform.position.y);
        float angle = Mathf.Atan2(dirToParticle.y, dirToParticle.x) * Mathf.Rad2Deg;

        // Adds the turn since attaching to the sprite's start rotation. For example, a start angle
        // of 30°, a current angle of 75° and a sprite start of 10° give a rotation of 55°.
        transform.rotation = Quaternion.AngleAxis(spriteStartAngle + (angle - angleAttachmentStartAngle), new Vector3(0,0,1));
    }

	public void Update ()
    {
        UpdatePosition();
	}

    void DisableSprites()
    {
        SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer renderer in renderers)
            renderer.enabled = false;

        ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem p in particles)
            p.Stop();
    }

    void EnableSprites()
    {
        SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer renderer in renderers)
            renderer.enabled = true;

        ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem p in particles)
            p.Play();
    }
}
