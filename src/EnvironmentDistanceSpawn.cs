using UnityEngine;

/// <summary>
/// Sits on every track tile. Once the player is a whole tile length past it, it asks the spawner
/// for the next tile and goes back to the pool; whatever lay on it falls.
/// </summary>
public class EnvironmentDistanceSpawn : MonoBehaviour
{
    public GameObject player;
    public GameObject environmentSpawner;
    public int environmentIndex; // Which of the spawner's environment prefabs this tile is

    private float environmentLength;

    void Start()
    {
        // Tiles are rotated 270 degrees about X, so the mesh's Y extent lies along world Z.
        environmentLength = GetComponent<MeshFilter>().sharedMesh.bounds.size.y * 2;
    }

    void Update()
    {
        if (player.transform.position.z - transform.position.z > environmentLength)
        {
            environmentSpawner.GetComponent<EnvironmentSpawner>().SpawnEnvironment();
            environmentSpawner.GetComponent<EnvironmentSpawner>().ReturnEnvironment(gameObject);
        }
    }
}
