/*
 * Serializable record of one level's result: completion, goo survived, stars and name, with stars
 * derived from time and coin ratios.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelInfo {

    private bool isComplete = false;
    private float gooSurvived = 0;
    private int stars = 0;
    private string name= "No Name";
    private float timeInMilliseconds = float.MaxValue;

    public const int MaxStars = 4;
    public float GooSurvived { get { return gooSurvived; } set { gooSurvived = value; } }
    

    
    public bool IsComplete { get { return isComplete; } set { isComplete = value; } }


    public int Stars { get { return stars; } set { stars = value; } }
    
    
    public string Name { get { return name; } set { name = value; } }
    

    public void CalculateStars(float timeRatio, float coinsRatio)
    {
        // Maths used to calculate stars

        float temp = (timeRatio * 2 + coinsRatio * 1) / 3;
        // Time counts twice as much as coins, and the cast truncates: timeRatio 1 with coinsRatio
        // 0.5 gives 0.833, times 4 is 3.33, so 3 stars; both ratios at 1 give MaxStars.
        Stars = (int)(MaxStars * temp);
    }
}
