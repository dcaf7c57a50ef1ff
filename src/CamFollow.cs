/*
 * Each late frame, puts the camera at the player's clamped x and z, at fixed height offset.
 */
using UnityEngine;

public class CamFollow: MonoBehaviour 

{
    public GameObject player;
    public float offset;
    public float minX, maxX;
    public float minY, maxY;
    
    void LateUpdate()
    {
        transform.position = new Vector3(Mathf.Clamp(player.transform.position.x, minX, maxX), offset, Mathf.Clamp(player.transform.position.z, minY, maxY));
    }

}
