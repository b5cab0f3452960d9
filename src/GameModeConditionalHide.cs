/*
 * Keeps a static registry of every instance, so Refresh can hide the flagged ones in sync mode and
 * show them otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameModeConditionalHide : MonoBehaviour {
    public bool HideForSyncMode;
    private static List<GameModeConditionalHide> Entries = new List<GameModeConditionalHide>();

    private void Awake() {
        Entries.Add(this);
        Refresh();
    }

    public static void Refresh() {
        // Destroyed objects compare equal to null in Unity, so they are dropped first.
        Entries.RemoveAll(x => x == null);
        var isSync = GameModeSwitcher.SyncMode;
        foreach (var x in Entries) {
            x.gameObject.SetActive(!x.HideForSyncMode || !isSync);
        }
    }
}
