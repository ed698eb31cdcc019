using UnityEngine;

public class LavaRockBehaviour : MonoBehaviour
{
    public ParticleSystem smokeParticles;
    public Projector lavaRockShadow;

    /// <summary>
    /// This value is static and shared by every rock. A spawn sets it for all active rocks, and any
    /// rock dropping below -2.35 zeroes it for all.
    /// </summary>
    public static float moveSpeed;

    private Vector3 totalRigidbodyVelocity;

    /////////////////
    //Fixed Update//
    ///////////////
    void FixedUpdate()
    {
        totalRigidbodyVelocity = new Vector3(0, 0, moveSpeed);
        if (GameManager.stopMovement == false)
        {

            // The push is applied every physics step along z. It stops adding once moveSpeed is 0.
            GetComponent<Rigidbody>().AddForce(totalRigidbodyVelocity);

            if (transform.position.y < -60f)
            {
                // The Contains check keeps a rock from entering the pool twice.
                if (LavaRocksSpawner.lavaRockPool.Contains(gameObject) == false)
                {
                    LavaRocksSpawner.lavaRockPool.Add(gameObject);
                }
                this.gameObject.SetActive(false);
            }

            //stop the movement
            if (transform.position.y < -2.35f)
            {
                moveSpeed = 0f;
            }
        }
        else if (GameManager.stopMovement == true)
        {
            // The stop branch turns gravity off, and nothing shown here turns it back on.
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }
}
