/*
 * Scrolls pooled obstacle pairs of liquid physics bodies leftward, scores each pair the blob
 * passes, and recycles pairs that leave the screen. Start fills a pipe stack and a destroyer stack
 * with four parked instances each. A coroutine raises spawnPipe at random intervals, and Update
 * consumes it by popping a pair from a random stack and parenting it here. Being a child of this
 * object is what marks a pair as active for the scroll, scoring and recycling passes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ObstaclesController : MonoBehaviour
{

    private const float bottomY = -1.5f;
    private const float topY = 5.8f;
    private GameManager gm;
    public GameObject bonus;
    private bool spawnPipe;
    private Object pipePrefab;
    private Object destroyerPrefab;
    private Stack<GameObject> pipes;
    private Stack<GameObject> destroyers;
    private int numberOfInstances = 4;

    public float speed = 5f;
    public float MinSpawnTime = 1f;
    public float MaxSpawnTime = 3f;

    // Use this for initialization
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        // The coroutine runs to its first yield now and may already set spawnPipe, but only Update
        // acts on that flag, and the stacks below are filled before any Update runs.
        StartCoroutine(SpawnPipes());

        pipePrefab = Resources.Load(@"BlobEbird/PipePair", typeof(GameObject));
        destroyerPrefab = Resources.Load(@"BlobEbird/DestroyerPair", typeof(GameObject));
        pipes = new Stack<GameObject>(numberOfInstances);
        destroyers = new Stack<GameObject>(numberOfInstances);

        for (int i = 0; i < numberOfInstances; i++)
        {
            pipes.Push(Instantiate(pipePrefab) as GameObject);
            destroyers.Push(Instantiate(destroyerPrefab) as GameObject);
            // Parked spots grow with stack size in steps of 1000: the third pipe sits at (3000,
            // 1000) and the third destroyer at (1000, 3000).
            pipes.Peek().transform.position = new Vector3(1000 * pipes.Count, 1000, 5);
            destroyers.Peek().transform.position = new Vector3(1000, 1000 * destroyers.Count, 5);

            foreach (var item in pipes.Peek().GetComponentsInChildren<LPBody>())
            {
                item.Initialise(FindObjectOfType<LPManager>());
            }

            foreach (var item in destroyers.Peek().GetComponentsInChildren<LPBody>())
            {
                item.Initialise(FindObjectOfType<LPManager>());
            }
        }


      
        
    }

    private void SetToStartPosition(GameObject pipe)
    {
        pipe.transform.position = new Vector3(10, UnityEngine.Random.Range(bottomY, topY), 5);

    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.Paused) { return; }

        // Each body moves left by speed times ScrollSpeed times deltaTime; with speed 5,
        // ScrollSpeed 1 and a 0.02 s frame, that is 0.1 units.
        foreach (var item in GetComponentsInChildren<LPBody>())
        {
            LPAPIBody.SetBodyPosition(item.GetPtr(), item.transform.position.x - speed * gm.ScrollSpeed * Time.deltaTime, item.transform.position.y);
        }

        CheckPlayerPastPipes();
        RemovePipesIfOffscreen();

        if (spawnPipe)
        {
            DoSpawnPipe();
            spawnPipe = false;
        }
    }

    /// <summary>
    /// A pair counts as passed once its first body is left of the blob; the Bonus then parented to
    /// it marks it as scored, so each pass counts once until recycling removes that Bonus.
    /// </summary>
    void CheckPlayerPastPipes()
    {
        foreach (Transform pipe in this.transform)
        {
            LPBody[] lparr = pipe.GetComponentsInChildren<LPBody>();

            if (lparr.Length != 0)
            {
                Vector3 pos = lparr[0].transform.position;
                float x = pos.x;
                Vector3 blobpos = gm.Blob.transform.position;

                if (x < blobpos.x)
                {
                    if (pipe.GetComponentInChildren<Bonus>() == null)
                    {
                        GameObject bonusScore = Instantiate(bonus, this.transform.position-new Vector3(0,0,-2), Quaternion.identity) as GameObject;
                        bonusScore.GetComponent<Bonus>().Initialise(1);
                        bonusScore.transform.SetParent(pipe);
                        gm.AddToPipesPassed();
                    }


                }
            }
  

            
        }
    }

    /// <summary>
    /// Once past x -10, a pair returns to the stack named by its first body's tag, is parked, and
    /// is moved to this object's parent so the passes above skip it.
    /// </summary>
    void RemovePipesIfOffscreen()
    {
        foreach (Transform pipe in this.transform)
        {
            LPBody[] lparr = pipe.GetComponentsInChildren<LPBody>();

            if (lparr.Length != 0)
            {
                Vector3 pos = lparr[0].transform.position;

                if (pos.x < -10)
                {
                    GameObject go = pipe.gameObject;
                    if (lparr[0].tag == "destroyer")
                    {
                        destroyers.Push(go);
                        go.transform.position = new Vector3(1000, 1000*destroyers.Count, 1);
                    }
                    else
                    {
                        pipes.Push(go);
                        go.transform.position = new Vector3(1000 * pipes.Count, 1000, 1);
                    }
                    go.transform.SetParent(transform.parent);

                    if (go.GetComponentInChildren<Bonus>())
                    {
                        Destroy(go.GetComponentInChildren<Bonus>().gameObject);
                    }

                }
            }
            
           
        }
    }

    /// <summary>
    /// Waits a random time shifted by 3 minus ScrollSpeed, capped at 3: with the default 1 to 3
    /// range, ScrollSpeed 1 gives 3 to 5 s and ScrollSpeed 4 gives 0 to 2 s.
    /// </summary>
    IEnumerator SpawnPipes()
    {
        while (true)
        {
            if (!GameManager.Paused) { spawnPipe = true; }
            float rangeAddition = Mathf.Min(3f - gm.ScrollSpeed, 3f);
            yield return new WaitForSeconds(UnityEngine.Random.Range(MinSpawnTime + rangeAddition, MaxSpawnTime + rangeAddition));

        }
    }

    void DoSpawnPipe()
    {
		float bottomBound = -9.2f;
		float middleBound = -4f;
        float lpGap = 16f;

		GameObject currentPipe;

        // Stack.Pop throws on an empty stack, so at most four pairs of one kind can be active at
        // once.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            currentPipe = pipes.Pop();

        }
        else
        {
            currentPipe = destroyers.Pop();

        }
        currentPipe.transform.SetParent(transform);

        LPBody[] lp = currentPipe.GetComponentsInChildren<LPBody>();
        if (lp.Length == 2)
        {
            // The second body goes between y -9.2 and -4 and the first goes 16 above it, both at x
            // 10; a lower body at -6 puts the upper one at 10.
            float posY = UnityEngine.Random.RandomRange(bottomBound, middleBound);
            LPAPIBody.SetBodyPosition(lp[1].GetPtr(), 10, posY);
            LPAPIBody.SetBodyPosition(lp[0].GetPtr(), 10, posY + lpGap);
        }
        else
        {
            Debug.Log("There should always be two bodies on a pipepair.... ");
        }
    }
}
