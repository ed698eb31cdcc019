/*
 * Keeps a fixed pool of inactive house instances and, while the score screen is hidden,
 * reactivates one every houseSpawmTimer seconds beside the player, at the distance the environment
 * scanner looks ahead. Houses alternate between the right and left sides. HouseCheck puts a house
 * back into the shared static pool and deactivates it when its trigger meets an Area_5 object. The
 * pool list is created in Awake so that it exists before any Start fills or reads it.
 */
using UnityEngine;
using System.Collections.Generic; //List

public class HouseSpawner : MonoBehaviour
{
    public static List<GameObject> housePool; //Houses list
    public GameObject houseObject;
    public float houseSpawmTimer = 4f;
    public int housePoolMaxItems = 10;
    public GameObject player;
    public EnvironmentScanner scanner;

    private float houseSpawnDistance;
    private float timerStart;
    private float currentTimer;
    private Vector3 tempPos;
    private bool placeRight; //True to place on right, false to place on left

    void sethousePos(GameObject house)
    {
        //positions (Set left and right)
        house.transform.eulerAngles = new Vector3(257f, 0f, 0f);
        // Flips the side after each placement, so a start with placeRight true gives x 50.5, then
        // -50.5, then 50.5 again.
        if (placeRight == true)
        {
            placeRight = false;
            tempPos = new Vector3(50.5f, 6.7f, player.transform.position.z + houseSpawnDistance);
        }
        else
        {
            placeRight = true;
            tempPos = new Vector3(-50.5f, 6.7f, player.transform.position.z + houseSpawnDistance);
        }
        house.transform.position = tempPos;
    }

    void Gethouse()
    {
        // With an empty pool no house is placed on this tick, and the timer has already been
        // restarted.
        if (housePool.Count != 0)
        {
            //position
            sethousePos(housePool[0]);
            housePool[0].SetActive(true);
            housePool.RemoveAt(0);
        }
    }

    void Awake()
    {
        // Recreated on every scene load, because a static list would otherwise keep references to
        // houses from an earlier scene.
        housePool = new List<GameObject>();
    }

    void Start()
    {
        houseSpawnDistance = scanner.environmentScannerDistance;
        timerStart = Time.time;
        float rnd = Random.Range(0.0f, 1.0f);
        if (rnd <= 0.5f)
            placeRight = true;
        else
            placeRight = false;
        for (int i = 0; i < housePoolMaxItems; i++)
        {
            GameObject house = Instantiate(houseObject, Vector3.zero, Quaternion.identity) as GameObject;
            house.SetActive(false);
            housePool.Add(house);
        }
    }

    void Update()
    {
        if(GameManager.showScore == false)
        {
            currentTimer = Time.time;
            if (currentTimer - timerStart >= houseSpawmTimer)
            {
                // The timer restarts even when the player is not on the wall, so that interval
                // passes with no house.
                timerStart = Time.time;
            
                //if the user is running in the Wall and not through the floor
                if (EnvironmentScanner.environmentWall == true)
                {
                    Gethouse();
                }
            }
        }
    }
}
