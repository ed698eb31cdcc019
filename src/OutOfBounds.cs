using UnityEngine;

public class OutOfBounds : MonoBehaviour 
{
	public GameObject player;
	public static bool firstEnvironmentDestroyed = false;

	Vector3 playerPos;

	void Start () 
	{

	}
	
	void Update () 
	{
		playerPos.x = player.transform.position.x;
		// The trigger follows the player along x and z at a fixed 40 units below the track, so
		// anything that falls is caught under the player.
		playerPos.y = -40.0f; //40 units below environment
		playerPos.z = player.transform.position.z;
		transform.position = playerPos;
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.transform.tag == "Enemy") 
		{
			col.gameObject.SetActive(false); //for lava rocks and lava fountain eruption

			// Rocks are parked back into the spawner pool; the check stops the same object being
			// added twice if it enters the trigger again.
			if (!LavaRocksSpawner.lavaRockPool.Contains(col.gameObject))
			{
				LavaRocksSpawner.lavaRockPool.Add(col.gameObject);
			}
		}
		else if (col.transform.tag == "Player") //this is just for safety if the player fell below the environment
		{
			// Same end-of-run steps as an enemy hit in PlayerControls.
			EnvironmentSpawner.environmentObjectsTotalAmount = 0;
			
			GameManager.stopMovement = true;

			GameManager.showScore = true;
		}
		else
		{
			// Any other fallen object is destroyed, not pooled.
			Destroy(col.gameObject);
		}
	}
}
