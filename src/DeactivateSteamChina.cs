/*
 * Hides its object on the Steam China build. If Steam is initialized at Start, the object's active
 * state is set at once. Otherwise the object is hidden and registered until CheckObjects applies
 * the flag.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// for things (e.g. credit buttons) that we don't want visible on steamChina
/// </summary>
public class DeactivateSteamChina : MonoBehaviour
{
    static HashSet<GameObject> RegisteredObjects = new HashSet<GameObject>();
    void Start()
    {
        if (SteamManager.Initialized)
        {
            gameObject.SetActive(!GlobalVars.IsSteamChina);
        }
        else
        {
            gameObject.SetActive(false);
            RegisteredObjects.Add(gameObject);
        }
    }

    public static void CheckObjects()
    {
        // Iterates over a copy because destroyed entries are removed from the set during the loop.
        foreach(var obj in RegisteredObjects.ToList())
        {
            if(obj == null)
            {
                RegisteredObjects.Remove(obj);
            }
            else
            {
                obj.SetActive(!GlobalVars.IsSteamChina);
            }
        }
    }
}
