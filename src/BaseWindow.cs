/*
 * Deactivates the GameObject this component is attached to whenever CloseWindow is called.
 */
using UnityEngine;

public class BaseWindow : MonoBehaviour
{
  public void CloseWindow() => this.gameObject.SetActive(false);
}
