/*
 * Destroys the assigned kid object whenever KillKid runs.
 */
using UnityEngine;

public class ChildMurderer : MonoBehaviour
{
    public GameObject kid;
    private void KillKid()
    {
        Object.Destroy(kid); 
    }
}
