/*
 * Runs the end-of-round review: each player's chain is shown in turn, the other players vote, and
 * points are awarded before RoundManager.NextMajorRound is called. Activate builds a queue of
 * chain summaries and StartNextPlayer takes them one at a time. SendVote or SendAccept record one
 * entry per player, and when all are in, ShowDrawingChoice may ask the chain owner to pick a
 * favourite drawing; ReceiveDrawingChoice then moves on after a delay. Reconnects and disconnects
 * rewrite the shared Players, Votes, GameResults and Current in place.
 */
using Mirror;
using Steamworks;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EndingManager : NetworkBehaviour {
    /// <summary>
    /// 64% of players, rounded up: 5 players give 3.2, so 4 yes votes are needed; 3 players give
    /// 1.92, so 2.
    /// </summary>
    private int RequiredVotes => Mathf.CeilToInt(Players.Count * 0.64f);

    public ChainRoundManager RoundManager;

    private bool Active = false;
    private List<(ChainDGPlayer player, string word, List<GameWord.GameChainPart> parts, bool mustGuess)> GameResults;
    private List<ChainDGPlayer> Players;

    public static EndingManager Instance;

    private void Awake() {
        Instance = this;
    }

    public void Activate(IEnumerable<GameWord> chains) {
        Active = true;
        Votes = new Dictionary<ChainDGPlayer, bool>();
        GameResults = new List<(ChainDGPlayer, string, List<GameWord.GameChainPart>, bool)>();
        Players = chains.Select(x => x.By).ToList();
        foreach (var x in chains) {
            // A chain needs a vote only when its last guess differs from the start word, ignoring
            // case and surrounding spaces. A chain that matches scores its owner a point
            // immediately.
            var mustGuess = x.Word.ToLower().Trim() != x.GetLastWord(false).ToLower().Trim();
            GameResults.Add(x.CreateSummary(mustGuess, x.By));
            //increment scores of players who drew accurately
            if (!mustGuess)
                x.By.Score += 1;
        }
        StartNextPlayer();
    }

    private Dictionary<ChainDGPlayer, bool> Votes;
    /// <summary>
    /// Counts only while a chain that needs guessing is on show, and only each voter's first vote;
    /// the running tallies are sent to every client.
    /// </summary>
    public void SendVote(ChainDGPlayer voter, bool match) {
        if (Active && Current.HasValue && !Votes.Keys.Contains(voter) && Current.Value.mustGuess) {
            Votes[voter] = match;
            RpcAddVote((byte)Votes.Where(x => x.Value).Count(), (byte)Votes.Where(x => !x.Value).Count());
            if (Votes.Count == Players.Count) {
                ShowDrawingChoice();
            }
        }
    }

    public void HandlePlayerReconnect(ChainDGPlayer old, ChainDGPlayer newP) {
        Players.Replace(old, newP);
        // Casting to object forces a reference comparison, so no overloaded == on the player type
        // affects the match.
        if (Current.HasValue && (object)Current.Value.player == old) {
            Current = (newP, Current.Value.word, Current.Value.parts, Current.Value.mustGuess);
        }
        if (Votes.ContainsKey(old)) {
            Votes[newP] = Votes[old];
            Votes.Remove(old);
        }
        foreach (var x in GameResults.ToList()) {
            if ((object)x.player == old) {
                GameResults.Remove(x);
                // The entry is re-added at the end, so the reconnected player's pending chain
                // moves to the back of the queue.
                GameResults.Add((newP, x.word, x.parts, x.mustGuess));
            }
        }
        // No votes yet, and no drawing choice open, means the summary is still being shown, so the
        // returning player just gets it without a vote box.
        if (Votes.Count == 0 && !waitingForDrawingChoice) {
            newP.TargetSendPlayerSummary(
                newP.connectionToClient,
                Current.Value.word,
                Current.Value.parts,
                Current.Value.mustGuess,
                true,
                false);
        }
        else if (waitingForDrawingChoice || Votes.Count == Players.Count) {
            // All votes are in (ShowDrawingChoice has cleared them): only the chain owner, if still
            // choosing, gets the drawing picker again.
            if (Current.Value.player == newP && waitingForDrawingChoice) {
                newP.TargetSendPlayerSummary(
                    newP.connectionToClient,
                    Current.Value.word,
                    Current.Value.parts,
                    Current.Value.mustGuess,
                    true,
                    true);
                newP.TargetOpenChooseDrawing(newP.connectionToClient);
            }
            else {
                newP.TargetOpenPleaseWait(newP.connectionToClient);
            }
        }
        else {
            // While voting is under way, a player who has already voted just waits. Anyone else
            // gets the summary and a vote box showing the start word and the last guess.
            if (Votes.ContainsKey(newP)) {
                newP.TargetOpenPleaseWait(newP.connectionToClient);
            }
            else {
                newP.TargetSendPlayerSummary(
                    newP.connectionToClient,
                    Current.Value.word,
                    Current.Value.parts,
                    Current.Value.mustGuess,
                    true,
                    true);
                newP.TargetOpenVoteBox(
                    newP.connectionToClient,
                    Current.Value.word,
                    Current.Value.parts[Current.Value.parts.Count - 1].Word,
                    Current.Value.mustGuess);
            }
        }
    }

    public void SendAccept(ChainDGPlayer voter) {
        // Chains that matched take accepts instead of votes. Each accept counts as a yes, and the
        // tally sent is the number of accepts so far with zero against.
        if (Active && Current.HasValue && !Votes.Keys.Contains(voter) && !Current.Value.mustGuess) {
            Votes[voter] = true;
            RpcAddVote((byte)Votes.Count, 0);
            if (Votes.Count == Players.Count) {
                ShowDrawingChoice();
            }
        }
    }

    public void InformPlayerDisconnect(ChainDGPlayer p) {
        // Removes the leaver from every list. If the leaver owned the chain and was choosing a
        // drawing, the next chain starts; otherwise the removal may mean everyone still present
        // has voted.
        if (Current.HasValue && p is not null) {
            var isChainOwner = p == Current.Value.player;
            GameResults.RemoveAll(x => x.player == p);
            Players.Remove(p);
            Votes.Remove(p);
            if (isChainOwner && waitingForDrawingChoice) {
                StartNextPlayer();
            }
            else if (Votes.Count >= Players.Count) {
                ShowDrawingChoice();
            }
        }
    }

    [ClientRpc]
    void RpcAddVote(byte positive, byte negative) {
        ChainDGPlayer.ChainLocalPlayer.PresentationModule.VoteBox.AddVote(positive, negative);
    }

    bool waitingForDrawingChoice;

    void ShowDrawingChoice() {
        // Votes are cleared before scoring, so the rerun two seconds after the trophy finds no
        // votes and, with any players left, takes the else branch.
        var yesVotes = Votes.Values.Where(x => x).Count();
        Votes.Clear();
        if (Current.Value.mustGuess && yesVotes >= RequiredVotes) { //increment chain owner's score, display won't be reset yet
            Current.Value.player.Score += 1;
            RpcSetVictoryTrophy();
            Invoke("ShowDrawingChoice", 2.0f);
        }
        else {
            // Only games with more than five players, where the owner is still present, get the
            // drawing choice; otherwise the next chain starts at once.
            if (Players.Count > 5 && Current.Value.player != null && Players.Contains(Current.Value.player)) {
                waitingForDrawingChoice = true;
                foreach (var x in Players) {
                    if (x == Current.Value.player) {
                        x.TargetOpenChooseDrawing(x.connectionToClient);
                    }
                    else {
                        x.TargetOpenPleaseWait(x.connectionToClient);
                    }
                }
            }
            else {
                Debug.Log("Not enough players, skipping picture choice");
                StartNextPlayer();
            }
        }
    }

    bool hasRewarded;

    /// <summary>
    /// hasRewarded lets only the first choice per chain count. The player picked by Steam id gets a
    /// point and every player sees the choice, and the next chain starts five seconds later even if
    /// no player matched.
    /// </summary>
    public void ReceiveDrawingChoice(ulong id, byte pidx) {
        if (!hasRewarded) {
            hasRewarded = true;
            waitingForDrawingChoice = false;
            var player = Players.Where(x => x.SteamID.m_SteamID == id).SingleOrDefault();
            if (player != null && Current.HasValue) {
                player.Score += 1;
                foreach (var x in Players) {
                    x.TargetSendChosenDrawing(x.connectionToClient, pidx, player.Avatar, player.Color, player.Nick, Current.Value.player.Nick);
                }
            }
            Invoke("StartNextPlayer", 5.0f);
        }
    }

    (ChainDGPlayer player, string word, List<GameWord.GameChainPart> parts, bool mustGuess)? Current;

    /// <summary>
    /// Resets the per-chain flags, shows the next queued chain to every player and removes it from
    /// the queue. An empty queue ends the review and hands control to RoundManager.
    /// </summary>
    void StartNextPlayer() {
        waitingForDrawingChoice = false;
        hasRewarded = false;
        Current = null;
        if (GameResults.Count > 0) {
            Current = GameResults[0];
            foreach (var x in Players) {
                x.TargetSendPlayerSummary(x.connectionToClient, Current.Value.word, Current.Value.parts, Current.Value.mustGuess, BrushOptions.FastModeEnabled, false);
            }
            GameResults.RemoveAt(0);
        }
        else {
            Active = false;
            RoundManager.NextMajorRound();
        }
    }

    [ClientRpc]
    void RpcSetVictoryTrophy() {
        PresentationModule.Instance.SetVictoryTrophy();
    }
}
