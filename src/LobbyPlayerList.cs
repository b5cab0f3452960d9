using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LobbyPlayerList : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened list is the one other code reaches.
    /// </summary>
    public static LobbyPlayerList Instance;

    [SerializeField] public GameObject LobbyPlayerSlot;
    /// <summary>
    /// Debug hook: when set, Update spawns one slot named "test" through AddPlayer and clears the
    /// flag, so it fires once per setting.
    /// </summary>
    public bool ForceAddPlayer;
    public bool Full => Players.Count == 16;

    private void Update()
    {
        if (ForceAddPlayer)
        {
            ForceAddPlayer = false;
            var obj = Instantiate(LobbyPlayerSlot);
            var info = obj.GetComponent<LobbyPlayerInfo>();
            info.Name = "test";
            AddPlayer(info);
        }
    }
    private void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Indexed by LobbyPlayerListSize cast to int (Quad 0, Nine 1, Sixteen 2), one container per
    /// layout size.
    /// </summary>
    public List<RectTransform> PlayerList = new List<RectTransform>();
    public List<LobbyPlayerInfo> Players = new List<LobbyPlayerInfo>();

    public enum LobbyPlayerListSize
    {
        Quad,
        Nine,
        Sixteen
    }
    public void AddPlayer(LobbyPlayerInfo player)
    {
        // Drops slots that Unity reports as destroyed before the duplicate and capacity checks.
        Players = Players.Where(x => x != null).ToList();
        if (Players.Contains(player) || Full) return;
        player.SetCrown(Players.Count == 0);
        Players.Add(player);
        // Runs after the Add so the layout reflects the new count, e.g. a fifth player selects
        // Nine and moves the existing four there.
        CheckShiftNecessary();
        player.transform.localPosition = new Vector3(0, 0, 0);
        player.transform.SetParent(PlayerList[(int)DetermineSize()], false);
        player.transform.SetSiblingIndex(Players.Count - 1);

        player.SetAppearance(DetermineSize());

        EstimatedTimeSync.Instance.Recalculate();
    }
    LobbyPlayerListSize DetermineSize()
    {
        // Counts 0–4 give Quad, 5–9 Nine, and 10–16 Sixteen.
        if (Players.Count > 9)
            return LobbyPlayerListSize.Sixteen;
        if (Players.Count > 4)
            return LobbyPlayerListSize.Nine;
        return LobbyPlayerListSize.Quad;
    }
    public void RemovePlayer(LobbyPlayerInfo player)
    {
        if (!LobbyPlayerInfo.IsLaunching)
        {

            Players.Remove(player);
            Destroy(player.gameObject);
            // Destroy is deferred, so the removed slot is still a child; passing it keeps it from
            // being moved.
            CheckShiftNecessary(player);
            EstimatedTimeSync.Instance.Recalculate();
        }
    }
    private void CheckShiftNecessary(LobbyPlayerInfo removedPlayer = null)
    {
        var index = (int)DetermineSize();
        // An empty target container means the size bucket just changed.
        if (PlayerList[index].childCount == 0)
        {
            // shift everyone to the new list
            foreach (var t in
                     PlayerList.Select(x => x.Cast<Transform>()).SelectMany(x => x).ToList())
            {
                var comp = t.GetComponent<LobbyPlayerInfo>();
                if (comp != removedPlayer)
                {
                    comp.SetAppearance(DetermineSize());
                    t.SetParent(PlayerList[index]);
                }
            }
            // Hide all other gameobjects
            for (int i = 0; i < PlayerList.Count; i++)
            {
                PlayerList[i].parent.gameObject.SetActive(i == index);
            }
        }
    }
}
