/*
 * Keeps its game object alive across scene loads from the moment it wakes.
 */
using UnityEngine;

public class DDOL : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
