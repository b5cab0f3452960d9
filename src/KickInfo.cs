/*
 * Holds a static Kicked flag that the Ok method clears.
 */
using UnityEngine;
using Steamworks;

public class KickInfo : MonoBehaviour
{
    public static bool Kicked;
    public void Ok()
    {
        Kicked = false;
    }
}
