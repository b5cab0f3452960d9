/*
 * Shows a chain's first and last word with vote or accept buttons, and tallies incoming votes as
 * icons on WhiteStrip. Activate resets the tallies and starts a 15-second timer whose action is
 * VoteYes when a vote is required, otherwise Accept. Each choice calls timer.RemoveAction, reports
 * to PresentationModule and hides the buttons. Disabling the box deactivates the timer.
 */
using UnityEngine;
using TMPro;

public class VoteBox : MonoBehaviour
{
    public PresentationModule PresentationModule;
    public GameObject WhiteStrip, Fail, Success, VoteRequired, VoteNotRequired;
    public TextMeshProUGUI InitialWord, FinalWord;
    public GameObject[] Buttons;
    public Timer timer;

    /// <summary>
    /// Counts icons spawned since Activate; AddVote receives running totals and spawns only the
    /// difference.
    /// </summary>
    byte positiveSpawned;
    byte negativeSpawned;

    public void Activate(bool voteRequired, string initialWord, string lastWord)
    {
        SetButtons(true);
        gameObject.SetActive(true);
        InitialWord.text = initialWord;
        FinalWord.text = lastWord;

        positiveSpawned = 0;
        negativeSpawned = 0;

        // Destroy is deferred to the end of the frame, so old icons vanish after this call
        // returns.
        foreach (Transform t in WhiteStrip.transform)
        {
            Destroy(t.gameObject);
        }

        VoteRequired.SetActive(voteRequired);
        VoteNotRequired.SetActive(!voteRequired);
        if (voteRequired)
            timer.Activate(15, VoteYes);
        else
            timer.Activate(15, Accept);
    }

    public void AddVote(byte positive, byte negative)
    {
        // With positiveSpawned at 1 and positive at 3, two icons are added. A lower total destroys
        // nothing and only lowers the counter.
        for(; positiveSpawned < positive; positiveSpawned++)
        {
            var instance = Instantiate(Success, WhiteStrip.transform);
            if(instance.activeInHierarchy)
                instance.GetComponent<ScaleAppear>().Animate();
        }
        positiveSpawned = positive;

        for(; negativeSpawned < negative; negativeSpawned++)
        {
            var instance = Instantiate(Fail, WhiteStrip.transform);
            if (instance.activeInHierarchy)
                instance.GetComponent<ScaleAppear>().Animate();
        }
        negativeSpawned = negative;
    }

    public void VoteYes()
    {
        timer.RemoveAction();
        PresentationModule.SendVote(true);
        SetButtons(false);
    }

    public void VoteNo()
    {
        timer.RemoveAction();
        PresentationModule.SendVote(false);
        SetButtons(false);
    }

    public void Accept()
    {
        timer.RemoveAction();
        PresentationModule.Accept();
        SetButtons(false);
    }

    void OnDisable()
    {
        timer.Deactivate();
    }

    void SetButtons(bool value)
    {
        foreach(GameObject o in Buttons)
        {
            o.SetActive(value);
        }
    }
}
