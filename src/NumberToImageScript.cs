using UnityEngine;
using UnityEngine.UI;

public class NumberToImageScript : MonoBehaviour
{

    /// <summary>
    /// images[0] holds the tens digit and images[1] holds the units digit.
    /// </summary>
    private Image[] images;
    private GameManager gm;
    public bool IsBestScore = false;

    // Use this for initialization
    void Start()
    {
        images = base.GetComponentsInChildren<Image>();
        images[0].enabled = false;
        gm = FindObjectOfType<GameManager>();

    }

    // Update is called once per frame
    void Update()
    {
        if (IsBestScore) { SetNumber(SaveLoad.SaveFile.HighScore); } else { SetNumber(gm.GetNumberOfPipesPassed()); }

        
    }

    /// <summary>
    /// Two-digit display. For 47, images[0] gets array[4] and images[1] gets array[7]; from 100 on
    /// only the last two digits show. Below 10, the tens image is hidden.
    /// </summary>
    public void SetNumber(int number)
    {
        if (number >= 10)
        {
            images[0].enabled = true;
            images[0].sprite = array[number / 10 % 10];
            images[1].sprite = array[number % 10];
        }
        else
        {
            images[0].enabled = false;
            images[1].sprite = array[number];
        }
    }

    public Sprite[] array; 
}
