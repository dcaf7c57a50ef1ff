using UnityEngine;

/// <summary>
/// Holds a damage value set in the Inspector; it has no behaviour of its own.
/// </summary>
public class ButtonCommunicator : MonoBehaviour
{
    public float damage;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
