using UnityEngine;

public class HouseCheck : MonoBehaviour
{
    //Collision detection for the area that is often a little ahead of the environment.
    //If you hit it, the environment that is behind the player is disabled as it is meant to not be visible.

    void OnTriggerEnter(Collider col)
    {
        // The match is by name, so both a scene instance and an instantiated "(Clone)" of either
        // Area_5 model trigger the recycle.
        if (col.transform.name == "Area_5" || col.transform.name == "Area_5(Clone)" ||
            col.transform.name == "Area_5FBX" || col.transform.name == "Area_5FBX(Clone)")
        {
            // The house goes back into the shared pool before it is deactivated, so HouseSpawner
            // can reuse it on a later tick.
            HouseSpawner.housePool.Add(transform.parent.gameObject);
            transform.parent.gameObject.SetActive(false);
        }
    }
}
