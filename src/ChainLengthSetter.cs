/*
 * Lets the host choose a chain length in steps of two, keeps it in PlayerPrefs and syncs it to
 * clients through a SyncVar. The SyncVar's hook updates the label, the global chain length and the
 * time estimate. Only the server sees the add and remove buttons.
 */
using Mirror;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ChainLengthSetter : NetworkBehaviour
{
    public TextMeshProUGUI Counter;

    public GameObject AddButton;
    public GameObject RemoveButton;

    /// <summary>
    /// Clients get changes through the SetCounter hook. The server calls SetCounter by hand after
    /// each change.
    /// </summary>
    [SyncVar(hook=nameof(SetCounter))]
    byte Rounds = 16;

    private byte PersistentRounds
    {
        get
        {
            // Reading clamps the stored value to 6..16 and writes it into Rounds. With no stored
            // key, the current Rounds is returned unchanged.
            if (PlayerPrefs.HasKey("chainlength"))
            {
                Rounds = (byte)Mathf.Max(6, PlayerPrefs.GetInt("chainlength"));
                Rounds = (byte)Mathf.Min(16, Rounds);
            }
            return Rounds;
        }
        set
        {
            Rounds = value;
            PlayerPrefs.SetInt("chainlength", Rounds);
        }
    }

    public override void OnStartServer()
    {
        SetCounter(0, Rounds = PersistentRounds);
    }

    public override void OnStartClient()
    {
        Counter.text = Rounds.ToString();
        CheckButtons();
    }

    void SetCounter(byte oldVal, byte newVal)
    {
        Counter.text = newVal.ToString();
        GlobalVars.ChainLength = newVal;
        EstimatedTimeSync.Instance.Recalculate();
    }

    public void AddRound()
    {
        // Steps up by two, so 12 becomes 14. The add button is hidden once Rounds reaches 16.
        PersistentRounds=(byte)((Rounds + 2) % 18);
        SetCounter(0, Rounds);
        CheckButtons();
    }

    public void ReduceRound()
    {
        // Steps down by two and never goes below 6. For example, 8 gives 6, and 6 gives 4, which
        // is raised back to 6.
        byte temp = (byte)(Rounds - 2);
        temp %= 16;
        if (temp < 6) temp = 6;
        PersistentRounds = temp;
        SetCounter(0, temp);
        CheckButtons();
    }

    void CheckButtons()
    {
        AddButton.SetActive(Rounds < 16 && isServer);
        RemoveButton.SetActive(Rounds > 6 && isServer);
    }
}
