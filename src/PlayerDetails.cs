/*
 * Holds the player's coins and goo. Each RegenerateGoo call adds goo for the wall-clock time since
 * the previous call and caps the total at maxGoo.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PlayerDetails
{
    //Goo Per Turn
    public const float GooPerTurn = 1;
    public const float maxGoo = 10;
    public const float gooPerHour = 5;

    //Coins
    public float Coins = 0;

    //Goo
    public float GooLeft = 10;
    DateTime lastGooUpdate = DateTime.Now;

    public PlayerDetails()
    {

    }

    public void RegenerateGoo()
    {
        DateTime currentTime = DateTime.Now;

        TimeSpan timePassed = currentTime - lastGooUpdate;
        lastGooUpdate = currentTime;

        // For example, 30 minutes since the last update adds 0.5 × 5 = 2.5 goo, and the clamp then
        // keeps the total within 0 to 10.
        GooLeft += (float)timePassed.TotalHours * gooPerHour;
        GooLeft = Mathf.Clamp(GooLeft, 0, maxGoo);

    }
}
