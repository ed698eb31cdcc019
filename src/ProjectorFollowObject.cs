/*
 * Keeps this object half a unit above its target each physics step. When a "LavaRockShadow" falls
 * below y = -60, it is returned to the lava rock shadow pool and deactivated.
 */
using UnityEngine;

public class ProjectorFollowObject : MonoBehaviour
{

    public GameObject objectToFollow;

    private Vector3 tempPos;
    void FixedUpdate()
    {
        if (objectToFollow != null)
        {
            tempPos = objectToFollow.transform.position;
            tempPos.y = objectToFollow.transform.position.y+.5f;
            transform.position = tempPos;
        }
        if(transform.position.y<-60f && transform.tag == "LavaRockShadow")
        {
            // Keeps duplicates out of the pool.
            if (!LavaRocksSpawner.rockShadowProjectorPool.Contains(gameObject))
            {
                LavaRocksSpawner.rockShadowProjectorPool.Add(gameObject);
            }
            gameObject.SetActive(false);
        }
    }
}
