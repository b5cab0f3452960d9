// Stand-in for Steamworks.NET's sample SteamManager (global namespace): the one object that starts
// Steam, lives across scenes and runs Steam's callbacks every frame. Asking Initialized makes it
// when no scene holds one.
using Steamworks;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    static SteamManager s_instance;
    bool m_bInitialized;

    static SteamManager Instance => s_instance != null ? s_instance : new GameObject("SteamManager").AddComponent<SteamManager>();

    public static bool Initialized => Instance.m_bInitialized;

    void Awake()
    {
        if (s_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        s_instance = this;
        DontDestroyOnLoad(gameObject);
        m_bInitialized = SteamAPI.Init();
    }

    void OnDestroy()
    {
        if (s_instance == this) s_instance = null;
    }

    void Update()
    {
        if (m_bInitialized) SteamAPI.RunCallbacks();
    }
}
