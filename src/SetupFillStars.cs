/*
 * Shows a star rating in GetComponentsInChildren order, so fullCount 2 over three images gives
 * full, full, empty; a count of 0 empties every star.
 */
using UnityEngine;
using UnityEngine.UI;


public class SetupFillStars : MonoBehaviour {

    public Sprite FullStar, EmptyStar;

   public void Setup(int fullCount)
    {
        int i = -1;

        foreach (Image image in GetComponentsInChildren<Image>())
        {
            i++;
            if (i < fullCount)
            {
                image.sprite = FullStar;

            }
            else
            {

                image.sprite = EmptyStar;
            }
        }
    }

}
