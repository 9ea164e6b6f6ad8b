/*
 * Counts down from TotalTime in a coroutine and shows the time left with one decimal. It subtracts
 * frame time only while Paused is false and stops once the value drops below zero.
 */
using UnityEngine;
using System.Collections;

public class Timer : MonoBehaviour 
{

    public TextMesh tmesh;


    [HideInInspector]
    public float Timeleft = 20;
    public float TotalTime = 20;

    public bool Paused = false;
    // Use this for initialization
    void Start()
    {
        // Start overwrites Timeleft with TotalTime, so only TotalTime sets the starting value.
        Timeleft = TotalTime;
        tmesh.text = Timeleft.ToString("f1");
        StartCoroutine("Timedown");
    }

    private void StartTiming()
    {
        StartCoroutine("Timedown");
    }

    IEnumerator Timedown()
    {
        // The loop ends once Timeleft is negative, so the last value shown is slightly below zero.
        while (Timeleft >= 0)
        {
            if (!Paused)
            {
                Timeleft -= Time.deltaTime;
                tmesh.text = Timeleft.ToString("f1");
            }
            yield return null;
        }
    }

    void OnGUI()
    {
    }

    public float GetTimeTaken()
    {
        // Example: TotalTime 20 and Timeleft 7.5 give 12.5 seconds taken. Paused frames aren't
        // counted.
        return TotalTime - Timeleft;
    }
}
