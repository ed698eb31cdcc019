using UnityEngine;
using System.Collections.Generic; //Lists

/// <summary>
/// Pools the coins and the item pickups and puts a random pooled one on the track ahead of the
/// player at every interval. PlayerControls and Items put collected ones back into coinPool; ones
/// the player ran past are put back here.
/// </summary>
public class CoinSpawner : MonoBehaviour
{
    public static List<GameObject> coinPool;

    public GameObject coinObject;
    public GameObject[] itemObjects;
    public GameObject player;
    public int coinPoolMaxItems = 20;
    public float coinSpawnTimer = 0.5f;
    public float coinSpawnDistance = 60f;

    private List<GameObject> spawnedObjects = new List<GameObject>();
    private float timerStart;

    void Awake()
    {
        coinPool = new List<GameObject>();
    }

    void Start()
    {
        timerStart = Time.time;
        for (int i = 0; i < coinPoolMaxItems; i++)
        {
            spawnedObjects.Add(Instantiate(coinObject, Vector3.zero, Quaternion.identity) as GameObject);
        }
        foreach (GameObject item in itemObjects)
        {
            spawnedObjects.Add(Instantiate(item, Vector3.zero, Quaternion.identity) as GameObject);
        }
        foreach (GameObject spawned in spawnedObjects)
        {
            spawned.SetActive(false);
            coinPool.Add(spawned);
        }
    }

    void Update()
    {
        if (GameManager.showScore == false)
        {
            // Ones left behind the player go back into the pool.
            foreach (GameObject spawned in spawnedObjects)
            {
                if (spawned.activeSelf && spawned.transform.position.z < player.transform.position.z - 10f)
                {
                    spawned.SetActive(false);
                    coinPool.Add(spawned);
                }
            }

            if (Time.time - timerStart >= coinSpawnTimer && coinPool.Count != 0)
            {
                timerStart = Time.time;
                GameObject coin = coinPool[Random.Range(0, coinPool.Count)];
                coinPool.Remove(coin);
                coin.transform.position = new Vector3(Random.Range(-6f, 6f), 1f, player.transform.position.z + coinSpawnDistance);
                coin.SetActive(true);
            }
        }
    }
}
