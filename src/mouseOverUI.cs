using UnityEngine;

/// <summary>
/// Keeps this UI element at the mouse pointer, shifted by offset2 every frame.
/// </summary>
public class mouseOverUI : MonoBehaviour
{
    public Vector3 offset2;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       transform.position = Input.mousePosition + offset2;
    }
}
