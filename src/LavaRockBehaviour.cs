using UnityEngine;

public class LavaRockBehaviour : MonoBehaviour
{
    public ParticleSystem smokeParticles;
    public Projector lavaRockShadow;

    /// <summary>
    /// This value is static and shared by every rock. A spawn sets it for all active rocks; a rock
    /// below -2.35 gets no push of its own.
    /// </summary>
    public static float moveSpeed;

    private Vector3 totalRigidbodyVelocity;

    /////////////////
    //Fixed Update//
    ///////////////
    void FixedUpdate()
    {
        totalRigidbodyVelocity = new Vector3(0, 0, transform.position.y < -2.35f ? 0f : moveSpeed); //stop the movement below -2.35
        if (GameManager.stopMovement == false)
        {

            // The push is applied every physics step along z. It stops adding once the rock is below -2.35.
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
        }
        else if (GameManager.stopMovement == true)
        {
            // The stop branch turns gravity off, and nothing shown here turns it back on.
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }
}
