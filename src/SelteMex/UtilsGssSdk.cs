/*
 * Passes each message unchanged to Debug.Log, with no prefix or filter.
 */
using UnityEngine;

namespace SelteMex
{
    public class UtilsGssSdk
    {
        public static void Log(string message)
        {
            Debug.Log(message);
        }
    }
}
