/*
 * Keeps a fixed set of inactive poles and, while the score screen is not shown, tries every
 * poleSpawmTimer seconds to reactivate one ahead of the player, but only when EnvironmentScanner
 * reports a wall. Awake creates the shared list, and Start then reads the spawn distance from the
 * scanner, picks a random starting side and fills the list. Each placed pole is removed from the
 * list and goes to the side opposite the previous one. This class never puts poles back into the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoleSpawner : MonoBehaviour
{
    /// <summary>
    /// Static, so every PoleSpawner shares one list, and each Awake replaces it with an empty one.
    /// </summary>
    public static List<GameObject> polePool;

    public GameObject poleObject;

    public GameObject player;

    public EnvironmentScanner  scanner;

    /// <summary>
    /// Seconds between spawn attempts. The timer restarts even when no wall is found, so the next
    /// try waits a full interval.
    /// </summary>
    public float poleSpawmTimer = 5.0f;

    public int polePoolMaxItems = 3;

    

    private float poleSpawnDistance;

    private float timerStart;
    
    private float currentTimer;

    private Vector3 tempPos;
    
    private bool placeRight;
    private void setPolePos(GameObject pole)
    {
        pole.transform.eulerAngles = new Vector3(245f, 0f, 0f); // since its the x axes we have to rotate, not the z  
        // placeRight flips on each call, so starting true gives x = 8.9, then -8.9, then 8.9.
        if (placeRight)
        {
            placeRight = false;
            tempPos = new Vector3(8.9f, 0.0f, player.transform.position.z + poleSpawnDistance);
        }
        else
        {
            placeRight = true;
            tempPos = new Vector3(-8.9f, 0.0f, player.transform.position.z + poleSpawnDistance);
        }
        pole.transform.position = tempPos;
    }
    private void getPole()
    { 
        // Once every pole is out, the call does nothing.
        if (polePool.Count != 0)
        {
            setPolePos(polePool[0]);
            polePool[0].SetActive(true);
            polePool.RemoveAt(0);
        }
    }

    void Awake()
    {
        polePool = new List<GameObject>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Poles appear at the player's z plus this distance.
        poleSpawnDistance = scanner.environmentScannerDistance;
        timerStart = Time.time;

        float randomValue = Random.Range(0.0f, 1.0f);
        if (randomValue <= .5f)
        {
            placeRight = true;
        }
        else
        {
            placeRight = false;
        }

        // init the pool spawner for poles
        for (int i = 0; i < polePoolMaxItems; i++)
        {
            GameObject pole = (GameObject)Instantiate(poleObject, Vector3.zero, Quaternion.identity);
            pole.SetActive(false);
            polePool.Add(pole);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameManager.showScore)
        {
            currentTimer = Time.time;
            if (currentTimer - timerStart >= poleSpawmTimer)
            {
                timerStart = Time.time;
                if (EnvironmentScanner.environmentWall)
                {
                    getPole();
                }
            }
        }
    }
}
