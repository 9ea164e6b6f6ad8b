/*
 * Sizes a level in multiples of the screen span from TL to BR. It keeps LvlSize and the LvlBR
 * marker in sync in both directions: whichever one changed drives the other. Setup then stretches
 * the background quad over the area and places four one-unit-thick boundary boxes around it. Setup
 * uses the actualSize and screenSize left by the last CheckChange that reported a change.
 */
using UnityEngine;

public class ResizeLvl : ParamaterisedObject 
{
    public GameObject game;

    public LPFixtureBox Ptop;
    public LPFixtureBox Pbot;
    public LPFixtureBox Pleft;
    public LPFixtureBox Pright;
    public Vector2 LvlSize = new Vector2(1f, 1f);
    
    public GameObject TL;
    public GameObject BR;
    public GameObject LvlBR;
    public GameObject BGQuad;
    public Vector2 OriginalTextureScale;
    
    
    Vector2 screenSize;
    Vector2 lastLvlSize;
    Vector3 lastLvlBR;
    Vector3 actualSize;
    

    protected void Awake()
    {
        // Stores the starting tiling so it can be multiplied by LvlSize once. Abs keeps the y
        // tiling non-negative when the product is negative.
        OriginalTextureScale = BGQuad.GetComponent<Renderer>().material.mainTextureScale;

        BGQuad.GetComponent<Renderer>().material.mainTextureScale = new Vector2(LvlSize.x * OriginalTextureScale.x,Mathf.Abs(LvlSize.y * OriginalTextureScale.y));
     }

    protected override bool CheckChange()
    {
        // The first call records LvlSize and the marker position without reporting a change.
        if (!Checked)
        {
            lastLvlSize = LvlSize;
            OldScale =  LvlBR.transform.position;
            Checked = true;
        }
        // LvlSize was edited, so the marker moves. Example: LvlSize (2,1) with a screen span of
        // (10,-6) gives actualSize (20,-6), and LvlBR is placed at TL plus that.
        if (LvlSize != lastLvlSize)
        {
            screenSize = BR.transform.position - TL.transform.position;
            lastLvlSize = LvlSize;

            actualSize = new Vector3(LvlSize.x * screenSize.x, LvlSize.y * screenSize.y, 1);
           
            LvlBR.transform.position = (lastLvlBR =TL.transform.position + actualSize);
            OldScale = LvlBR.transform.position;
            return true;
        }

        // The marker was moved, so LvlSize is derived from it. Example: the marker at TL +
        // (15,-12) with a span of (10,-6) gives LvlSize (1.5, 2).
        if (LvlBR.transform.position != OldScale)
        {
            OldScale = LvlBR.transform.position;
            screenSize = BR.transform.position - TL.transform.position;
            lastLvlBR = LvlBR.transform.position;

            actualSize = LvlBR.transform.position - TL.transform.position;
            
            LvlSize = new Vector3(actualSize.x / screenSize.x, actualSize.y / screenSize.y, 1);
            lastLvlSize = LvlSize;
            
            return true;
        }
        return false;
    }

    protected override void Setup()
    {
        // The quad is centred halfway between TL and the level's bottom-right, and 5 units further
        // along z.
        BGQuad.transform.localScale = new Vector3(actualSize.x, Mathf.Abs(actualSize.y), 1);
        BGQuad.transform.position = TL.transform.position + new Vector3(0, 0, 5) + actualSize / 2f;


        Ptop.Size = Pbot.Size = new Vector2(actualSize.x + 2, 1);
        Pleft.Size = Pright.Size = new Vector2(1, actualSize.y - 2);
        
        // With actualSize (20,-6), ydif is -3.5 and xdif is 10.5. The top box then sits at +3.5,
        // and the sides at ±10.5. Each box lies half a unit beyond the area's edge, with its
        // thickness entirely outside.
        float ydif = actualSize.y / 2f - 0.5f;
        float xdif = actualSize.x / 2f + 0.5f;
        
        Ptop.Offset = new Vector2(0, -ydif);
        Pbot.Offset = new Vector2(0, ydif);
        Pright.Offset = new Vector2(xdif, 0);
        Pleft.Offset = new Vector2(-xdif, 0);
        
        // Example: actualSize (20,-6) with a span of (10,-6) puts this object at (5, 0) in x and
        // y.
        transform.position = actualSize /2f - new Vector3(screenSize.x /2f,  screenSize.y/2f);
    }
}
