using UnityEngine;

/// <summary>
/// Looks down on the track environmentScannerDistance ahead of the player and tells the house and
/// pole spawners whether that stretch is walled. The open Area_5 tiles are the only ones without
/// walls.
/// </summary>
public class EnvironmentScanner : MonoBehaviour
{
    public static bool environmentWall;

    public GameObject player;
    public float environmentScannerDistance = 60f;

    void Update()
    {
        Vector3 scanPos = new Vector3(0f, 1f, player.transform.position.z + environmentScannerDistance);
        RaycastHit scanHit;

        if (Physics.Raycast(scanPos, Vector3.down, out scanHit, 2f) && scanHit.transform.tag == "Environment")
        {
            environmentWall = !scanHit.transform.name.StartsWith("Area_5");
        }
        else
        {
            environmentWall = false;
        }
    }
}
