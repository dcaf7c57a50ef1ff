/*
 * Sends messages to the Unity console, EngiPrint as warnings and DevPrint as plain log entries.
 */
namespace CSharpBridge
{
    using UnityEngine;

    class debugMessages
    {
        public static void EngiPrint(string message)
        {
            Debug.LogWarning(message);
        }
        public static void DevPrint(string message)
        {
            Debug.Log(message);
        }
    }
}
