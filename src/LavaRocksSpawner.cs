/*
 * Drops lava rocks from above the track at random intervals of 2.25 to 4.25 seconds, while
 * movement is not stopped and the player is not warping. Start builds four rocks, each paired with
 * its own shadow projector, and keeps both in static pools. A spawn takes the first rock, gives it
 * a random size and a position ahead of the player, and attaches the first pooled projector to it.
 * LavaRockBehaviour returns a rock to its pool once it falls below -60.
 */
using UnityEngine;
using System.Collections.Generic; //Lists

public class LavaRocksSpawner : MonoBehaviour
{
    private const int maxAmountLavaRocks = 4; //Max amount of lavaRocks in at one time

    //references
    public GameObject lavaRock;
    public GameObject rockShadowProjector;

    public GameObject player;
    public static List<GameObject> lavaRockPool;
    public static List<GameObject> rockShadowProjectorPool;

    private float startTime;
    private float timePassed;
    private float startTimeReset;
    private bool timerMaxSet;

    void SpawnLavaRock()
    {
        //Lava Rock
        if (lavaRockPool.Count > 0)
        {
            GameObject goLavaRock = lavaRockPool[0];
            lavaRockPool.RemoveAt(0);

            RandomizeLavaRockProperties(goLavaRock);
            goLavaRock.SetActive(true);

            //Projector
            if (rockShadowProjectorPool.Count > 0)
            {
                // Projectors are taken out of the pool here and not put back by this class, so
                // after four spawns this branch is skipped and the rock keeps the projector it was
                // paired with in Start.
                GameObject goRockShadow = rockShadowProjectorPool[0];
                goRockShadow.SetActive(true);
                goRockShadow.GetComponent<ProjectorFollowObject>().objectToFollow = goLavaRock;
                rockShadowProjectorPool.RemoveAt(0);

                //Attach to lavaRock
                goLavaRock.GetComponent<LavaRockBehaviour>().lavaRockShadow = goRockShadow.GetComponent<Projector>();
            }
            // Shared by all rocks: for a player moveSpeed of 20, every rock is pushed with 7.6
            // along z.
            LavaRockBehaviour.moveSpeed = player.GetComponent<PlayerControls>().moveSpeed * 0.38f;
        }
    }

    //Randomize the size and position of the lavaRock
    void RandomizeLavaRockProperties(GameObject lavaRock)
    {
        float size = Random.Range(1.25f, 2.75f);
        lavaRock.transform.localScale = new Vector3(size, size, size);
        // Relies on the shadow reference set in Start; the shadow's orthographic size follows the
        // rock's scale, and the smoke particles are set to three times it, so a size of 2 gives
        // particles of 6.
        lavaRock.GetComponent<LavaRockBehaviour>().lavaRockShadow.orthographicSize = size;

        Vector3 pos = new Vector3();
        pos.x = Random.Range(-8.5f, 9.5f);
        pos.y = 75f;
        // Example: a player at z 100 gets a rock between z 173 and 182, 75 units up.
        pos.z = player.transform.position.z + Random.Range(73f, 82f);
        lavaRock.transform.position = pos;

        //Rescale Particles
        lavaRock.GetComponent<LavaRockBehaviour>().smokeParticles.startSize = size * 3;
    }

    // Use this for initialization
    void Start()
    {
        lavaRockPool = new List<GameObject>();
        rockShadowProjectorPool = new List<GameObject>();
        startTime = Time.time;

        for (int i = 0; i < maxAmountLavaRocks; i++)
        {
            GameObject go = Instantiate(lavaRock, Vector3.zero, Quaternion.identity) as GameObject;

            GameObject projector = Instantiate(rockShadowProjector, Vector3.zero, Quaternion.identity) as GameObject;
            projector.transform.eulerAngles = new Vector3(90f, 0f, 0f);
            projector.GetComponent<ProjectorFollowObject>().objectToFollow = go;
            go.GetComponent<LavaRockBehaviour>().lavaRockShadow = projector.GetComponent<Projector>();

            rockShadowProjectorPool.Add(projector);
            projector.SetActive(false);

            lavaRockPool.Add(go);
            go.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // While movement is stopped startTime is not moved, so time spent stopped counts toward
        // the next interval and a rock can drop as soon as movement resumes.
        if (GameManager.stopMovement == false)
        {
            //Timer
            timePassed = Time.time - startTime;

            //set the timer for the next LavaRock
            if (timerMaxSet == false)
            {
                // Drawn once per interval; timerMaxSet keeps it fixed until the next spawn.
                startTimeReset = Random.Range(2.25f, 4.25f);
                timerMaxSet = true;
            }

            // If the matches the current max time of the timer, execute code.
            if (timePassed > startTimeReset && PlayerControls.isWarping != true)
            {
                // During a warp the elapsed time keeps growing, so if the interval ran out during
                // the warp, a rock drops on the first frame after it ends.
                SpawnLavaRock();
                startTime = Time.time;
                timerMaxSet = false;
            }
        }
    }
}
