using UnityEngine;

/// <summary>
/// Sits on the friend score marker and holds the object that shows the friend's avatar.
/// </summary>
public class FriendMarkerHeight : MonoBehaviour
{
    public GameObject markerImageObject;
}
