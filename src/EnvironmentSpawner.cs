using UnityEngine;

/// <summary>
/// Keeps the track going: each call puts the next pooled tile at GameManager.newSpawnPos and moves
/// newSpawnPos on by that tile's length. environmentObjectsTotalAmount counts every tile laid this
/// round, GameManager's start tiles included, so environment[1] keeps coming on every third tile.
/// </summary>
public class EnvironmentSpawner : MonoBehaviour
{
    public static int environmentObjectsTotalAmount = 0;

    public GameObject[] environment;

    private PoolManager poolManager = new PoolManager();

    public void SpawnEnvironment()
    {
        int environmentIndex = 0;
        if (environmentObjectsTotalAmount % 3 == 0)
        {
            environmentIndex = 1;
        }

        GameObject environmentObject = poolManager.GetPoolItem(environment[environmentIndex]);
        environmentObject.GetComponent<EnvironmentDistanceSpawn>().environmentIndex = environmentIndex;
        environmentObject.transform.position = GameManager.newSpawnPos;
        environmentObject.transform.eulerAngles = new Vector3(270, 0, 0);
        GameManager.newSpawnPos.z += environment[environmentIndex].GetComponent<MeshFilter>().sharedMesh.bounds.size.y * 2;
        environmentObjectsTotalAmount++;
    }

    public void ReturnEnvironment(GameObject environmentObject)
    {
        poolManager.PlaceInPool(environment[environmentObject.GetComponent<EnvironmentDistanceSpawn>().environmentIndex], environmentObject);
    }
}
