using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Holds a public count that other scripts can read or set.
/// </summary>
public class Counter : MonoBehaviour
{
    public int count;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
