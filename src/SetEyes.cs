/*
 * On Start, calls the particle API three times on this system. Each call passes an int array of 1
 * and one of the eye2, eye3 and heart fields, with user-data values 2, 3 and 4.
 */
using UnityEngine;

public class SetEyes : MonoBehaviour
{
    public LPParticleSystem sys;
    public int eye2 = 236;
    public int eye3 = 182;
    public int heart = 260;

    // Use this for initialization
    void Start()
    {
        LPAPIParticles.SetSelectedParticleUserData(sys.GetPtr(), new int[] { 1, eye2 }, 2);
        LPAPIParticles.SetSelectedParticleUserData(sys.GetPtr(), new int[] { 1, eye3 }, 3);
        LPAPIParticles.SetSelectedParticleUserData(sys.GetPtr(), new int[] { 1, heart }, 4);
    }

}
