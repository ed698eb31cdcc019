/*
 * At start, moves both rocks to random x values between -6.25 and 6.25, keeping each rock's own y
 * and z.
 */
using UnityEngine;

public class RocksRandomPos : MonoBehaviour
{
    public GameObject rockOne;
    public GameObject rockTwo;

    private Vector3 randomPosition(GameObject rockObject)
    {
        return new Vector3(Random.Range(-6.25f, 6.25f), rockObject.transform.position.y, rockObject.transform.position.z);
    }

    void Start()
    {
        rockOne.transform.position = randomPosition(rockOne);
        rockTwo.transform.position = randomPosition(rockTwo);
    }
}
