/*
 * Runs in one of two modes, set by doRenderSceneColliders. In render mode, it points the first
 * child camera at the square area from the "Perimiter" object toward "LevelBottomRight". It gives
 * each static LP fixture renderable shapes on layer 8. On the third Update it writes the camera's
 * render texture to a PNG named after the level in persistentDataPath. In the other mode, it loads
 * a Resources texture with the level's name and stretches the first child quad over the same
 * square. Both scene objects must exist in either mode.
 */
using UnityEngine;
using System.IO;

public class RenderCollidersToTexture : MonoBehaviour 
{
    public RenderTexture renderedImage;
    public bool doRenderSceneColliders = true;

    Camera collidersCamera;
    GameObject perimiter;
    GameObject bottomRight;
    
    int frameCount;

	void Start () 
    {
        perimiter = GameObject.Find("Perimiter");

        bottomRight = GameObject.Find("LevelBottomRight");

        if (doRenderSceneColliders)
        {
            // Takes the first Camera among the children, inactive ones included; indexing throws
            // if there is none.
            collidersCamera = (Camera)gameObject.GetComponentsInChildren(typeof(Camera), true)[0];
            collidersCamera.gameObject.SetActive(true);
            collidersCamera.targetTexture = renderedImage;

            collidersCamera.transform.position = new Vector3(perimiter.transform.position.x, perimiter.transform.position.y, -10f);

            // Orthographic size is half the view height, so the larger of the level's height and
            // width, each plus one unit, keeps the far corner in view from a camera centred on the
            // top-left marker. Example: Perimiter at (0,0) and LevelBottomRight at (20,-10) give
            // max(11, 21) = 21.
            float size = Mathf.Max(perimiter.transform.position.y - bottomRight.transform.position.y +1f, bottomRight.transform.position.x - perimiter.transform.position.x + 1f);

            collidersCamera.orthographicSize = size;
            
            // A viewport width of height/width makes the rendered area square in pixels. On a
            // 1920×1080 screen it is 0.5625 of the width, or 1080×1080 pixels.
            collidersCamera.rect = new Rect(0,0,(float)Screen.height/(float)Screen.width,1);

            LPFixture[] fixtures = (LPFixture[])FindObjectsOfType(typeof(LPFixture));
            foreach (LPFixture fix in fixtures)
            {
                // Only static fixtures that don't already have the component are changed, so
                // running this twice adds no duplicates.
                if (fix.gameObject.GetComponent<AttachRenderableShapes>() == null && fix.isFixtureStatic())
                {
                    fix.gameObject.AddComponent<AttachRenderableShapes>();
                    fix.gameObject.layer = 8;
                }
            }
        }
        else
        {
            string lvlname = Application.loadedLevelName;
            Texture lvltex = Resources.Load<Texture>(lvlname);
            if (lvltex != null)
            {
                MeshRenderer quad = (MeshRenderer)gameObject.GetComponentsInChildren(typeof(MeshRenderer), true)[0];
                quad.gameObject.SetActive(true);
                quad.material.mainTexture = lvltex;

                float size = Mathf.Max(perimiter.transform.position.y - bottomRight.transform.position.y + 1f, bottomRight.transform.position.x - perimiter.transform.position.x + 1f);

                // Doubled because the quad's scale is its full width while the camera size above
                // is a half extent, so the quad covers the same square the colliders camera
                // captured.
                size = size * 2f;


                quad.transform.position =  perimiter.transform.position ;
                quad.transform.localScale = new Vector3(size, size, 1f);
            }
            else
            {
                Debug.Log("Failed to load a background texture \"" +lvlname+ "\" for this level. Edit the collider output image and place it in Graphics/Resources/");
            }
        }
	}
	
	void Update () 
    {
        // Waits until frameCount is 2, the third Update, so the camera has drawn into the texture
        // first. frameCount keeps rising, so the image is saved once.
        if (doRenderSceneColliders && frameCount == 2 )
        {
            SavetextureToImage();
        }
	    frameCount ++;
	}

    void SavetextureToImage()
    {
        // ReadPixels copies from whichever render texture is active, so it is set before the read
        // and cleared afterward.
        RenderTexture.active = renderedImage;

        Texture2D tex = new Texture2D(renderedImage.width, renderedImage.height, TextureFormat.RGB24, false);
        
        tex.ReadPixels(new Rect(0, 0, renderedImage.width, renderedImage.height), 0, 0);
        
        RenderTexture.active = null;

        byte[] pngbytes = tex.EncodeToPNG();

        string outputpath = Application.persistentDataPath + "/" + Application.loadedLevelName + ".png";
        Debug.Log("Level Image output to : " + outputpath);
        File.WriteAllBytes(outputpath, pngbytes);
    }
}
