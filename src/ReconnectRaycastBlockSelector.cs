/*
 * When enabled, shows the SyncMode object in the SyncMode scene and the Normal object in every
 * other scene, never both.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Mirror;

public class ReconnectRaycastBlockSelector : MonoBehaviour
{
    public GameObject Normal;
    public GameObject SyncMode;

    void OnEnable()
    {
        bool isSyncMode = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "SyncMode";
        Normal.SetActive(!isSyncMode);
        SyncMode.SetActive(isSyncMode);
    }
}
