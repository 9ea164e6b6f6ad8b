using UnityEngine;

/// <summary>
/// Both messages are empty, so this component does nothing itself.
/// </summary>
public class MoveObstacles : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
