/*
 * Each test builds a whole game as one script for Play. Start supplies the part from lobby to
 * game, with every player ready, and All sends each remote player's commands. The test then adds
 * drops (leave), rejoins (join with the same ID) and probes (show, texts, shapes). After the run,
 * Values collects every printed value of one probe in print order, so the assertions compare the
 * state before and after a drop. Adding the Sync click to the lobby part gives sync mode; without
 * it the tests probe ChainDGPlayer and EndingManager instead.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drops (leave) and rejoins (join, same Steam ID) in a game, as the host sees them; what is sent
    /// to a rejoiner's machine is not shown here, so its place shows in what it can still do.
    /// </summary>
    public class ReconnectTests
    {
        /// <summary>
        /// Bob, Carol and Dave are the three players HostWithThree joins; Eve is a fifth one that
        /// Start adds only when asked.
        /// </summary>
        const string Bob = "76561198000000002", Carol = "76561198000000003", Dave = "76561198000000004", Eve = "76561198000000005";
        /// <summary>
        /// Override is a key sequence added to the lobby part of two tests; Sync switches the lobby
        /// to sync mode before the ready clicks.
        /// </summary>
        const string Override = "key M\nkey K\nkey J\nkey M up\n", Sync = "click GameModeSwitcher.SetSyncMode true\n";

        /// <summary>
        /// An empty ids array falls back to the three default players, which lets Start pass new
        /// string[0] when Eve is absent; for example All("CmdReady true") yields three send lines,
        /// each ending in a newline.
        /// </summary>
        static string All(string command, params string[] ids) => string.Concat((ids.Length > 0 ? ids : new[] { Bob, Carol, Dave }).Select(id => $"send {id} {command}\n"));

        /// <summary>Host, Bob, Carol, Dave (and Eve), all ready; the game has begun.</summary>
        static string Start(string lobby = "", bool eve = false) => Play.HostWithThree.Replace("wait 0.5", eve ? $"join {Eve} Eve\nwait 0.5" : "wait 0.5") +
            lobby + "click LobbyPlayerInfo.OnReadyClicked\n" + All("CmdReady true", eve ? new[] { Bob, Carol, Dave, Eve } : new string[0]) + "wait 8\n";

        /// <summary>
        /// Escaping the spec keeps its dots literal, and ^ and $ in multiline mode match only whole
        /// probe lines, so "GamePause.Paused: True" yields "True"; the array has one entry per
        /// printed line, in print order.
        /// </summary>
        static string[] Values(Play play, string spec) => Regex.Matches(play.Output, "^" + Regex.Escape(spec) + ": (.*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();

        /// <summary>
        /// Bob drops two seconds into the game. The prompt and the pause appear, the block screen
        /// stays off, and the 45-second reconnect timer reads 42 three seconds later. Both texts
        /// dumps before Cancel show the turn timer, so one distinct value among the first two means
        /// it did not run while paused.
        /// </summary>
        [Fact]
        public void ADropPausesWithThePromptAndTheHostCancelsTheWait()
        {
            Play play = new Play();
            play.Run(Start(Sync + Override), "wait 2", $"leave {Bob}", "texts", "show GamePause.Paused", "show GamePause.0.BlockScreen.activeSelf",
                "wait 3", "texts", "click ReconnectManager.Cancel", "wait 2", "show GamePause.Paused", "texts");
            Assert.Empty(play.Errors);
            Assert.Contains("PlayerDisconnected/DisconnectText: Players have disconnected:\nBob\nWaiting for reconnect..", play.Output);
            Assert.Equal(new[] { "True", "False" }, Values(play, "GamePause.Paused"));
            Assert.Equal("False", Values(play, "GamePause.0.BlockScreen.activeSelf")[0]);
            Assert.Equal(new[] { "45", "42" }, Values(play, "ReconnectManager/PlayerDisconnected/WaitReconnectTimer/text"));
            Assert.Single(Values(play, "SyncDGPlayer(Clone)/UI/Timer/text").Take(2).Distinct()); // the turn's timer stood still
            // After returns the text from the last Cancel Server line on, so the prompt must be
            // gone from every dump that follows it.
            Assert.DoesNotContain("PlayerDisconnected", play.After("Cancel Server"));
        }

        /// <summary>
        /// There are four sync turns with typed words. In each, Bob and Carol guess, then Bob drops
        /// and rejoins before the show, so the pause probe never sees True and Bob keeps its
        /// standing.
        /// </summary>
        [Fact]
        public void ARejoinerGetsItsPlaceBackInBothModes()
        {
            Play sync = new Play();
            File.WriteAllText(sync.Prefs, "syncplayerwords=1\n");
            string turn = All("CmdSendOwnWord Apple") + "type TypeWordPrompt.InputField Apple\nclick TypeWordPrompt.Ok\nwait 2\n" + All("CmdSendGuess apple", Bob, Carol) +
                $"leave {Bob}\njoin {Bob} Bob\nshow GamePause.Paused\nshow SyncDGPlayer.0.InfoSection.Rankings.text\n" + All("CmdDrawAddLine 1,1 2,2 3,3", Bob) + "shapes\n" +
                "type SyncGuessModule.InputFieldTMP apple\nkey Return down\nkey Return up\n" + All("CmdSendGuess apple", Dave) + "wait 5.5\n";
            sync.Run(Start(Sync), string.Concat(Enumerable.Repeat(turn, 4)), "show SyncDGPlayer.0.GuessModule.Entries.text", "wait 15", "texts");
            Assert.Empty(sync.Errors);
            Assert.Equal(new[] { "False" }, Values(sync, "GamePause.Paused").Distinct());
            // Bob's guess is sent before Carol's in every turn, so Bob heading three rankings and
            // Carol one shows the rejoin neither reset nor dropped Bob's entry.
            string[] ranks = Values(sync, "SyncDGPlayer.0.InfoSection.Rankings.text");
            Assert.Equal(3, ranks.Count(r => r.Contains("1. Bob ")));
            Assert.Single(ranks, r => r.Contains("1. Carol "));
            // Bob's line is sent every turn, but only the drawer's lines are taken, so just one
            // turn's line reaches the host's board.
            Assert.Single(Regex.Matches(sync.Output, "localhost Line")); // its turn: it still draws
            // There is one welcome per rejoin, four turns in all.
            Assert.Equal(4, Regex.Matches(sync.Output, "Welcome back, Bob!</color>").Count);
            Assert.Matches(@"Nick: Bob\n.*Counter: 39\n", sync.Output);

            // The chain half drops Bob and Carol twice, once in the first turn and once in the
            // last, and rejoins them one after the other.
            Play chain = new Play();
            // Shows(n) probes the nick at index n and the host's two neighbours; it is called with
            // 1 before the first rejoin and with 2 after it.
            string Shows(int n) => $"show ChainDGPlayer.{n}.Nick\nshow ChainDGPlayer.0.LeftNeighbour.Text.text\nshow ChainDGPlayer.0.RightNeighbour.Text.text\n";
            string[] chains = { "Current", "GameResults.0", "GameResults.1", "GameResults.2" }; // presented, and the next three
            string Drawer(string c, int turn) => $"EndingManager.Instance.{c}.Item3.{turn}.DrawNick";
            const string Turns = "show ChainDGPlayer.0.TurnsRemaining.text\n";
            // The turns remaining are printed before and after. The pause is probed after each
            // join, so the first probe still sees Carol missing.
            string rejoin = $"{Turns}leave {Bob}\nleave {Carol}\njoin {Bob} Bob\nshow GamePause.Paused\njoin {Carol} Carol\nshow GamePause.Paused\nwait 0.5\n{Turns}";
            chain.Run(Start(), "click ChooseWordModule.SendButton 0", All("CmdSendWordChoice 1"), "wait 10", Shows(1), rejoin, Shows(2), All("CmdSendDrawing 1,1 2,2"),
                "wait 64", All("CmdSendGuess blob"), "wait 37", All("CmdSendDrawing 1,1 2,2"), "wait 64", rejoin, All("CmdSendGuess blob"), "wait 37",
                string.Concat(chains.SelectMany(c => new[] { 0, 1 }.Select(turn => $"show {Drawer(c, turn)}\n"))));
            Assert.Empty(chain.Errors);
            Assert.Equal(new[] { "True", "False", "True", "False" }, Values(chain, "GamePause.Paused")); // until both are back
            // The nick at index 1 before the rejoin is the one at index 2 after it. The neighbour
            // texts have one distinct value each, so the order around the host is unchanged.
            Assert.Equal(Values(chain, "ChainDGPlayer.1.Nick"), Values(chain, "ChainDGPlayer.2.Nick"));
            Assert.Single(Values(chain, "ChainDGPlayer.0.LeftNeighbour.Text.text").Distinct());
            Assert.Single(Values(chain, "ChainDGPlayer.0.RightNeighbour.Text.text").Distinct());
            // Substring(5) drops "show " and Trim drops the newline, which leaves the spec as it
            // is printed.
            Assert.Equal(new[] { "4", "4", "1", "1" }, Values(chain, Turns.Substring(5).Trim())); // the turns remaining, at turns 1 and 4 of 4
            Assert.Contains("Received drawing from player Bob", chain.Output);
            // dropped with drawings made, each rejoiner takes back its own: a turn's drawings in the four chains are by four players
            Assert.All(new[] { 0, 1 }, turn => Assert.Equal(4, chains.SelectMany(c => Values(chain, Drawer(c, turn))).Distinct().Count()));
        }

        /// <summary>
        /// Waiting 45.5 s passes the 45-second reconnect window, so the missing player times out;
        /// After("Timed out: Bob") limits the checks to what followed.
        /// </summary>
        [Fact]
        public void PlayersStillMissingAreRemovedAndTheGameGoesOn()
        {
            Play sync = new Play();
            sync.Run(Start(Sync + Override), "texts", $"leave {Bob}", "wait 45.5", "show IngamePlayerListEntry.1.Nick.color", "show SyncDGPlayer.0.WordReveal.activeSelf",
                "show GamePause.Paused", "texts", "wait 5.5", "texts");
            Assert.Empty(sync.Errors);
            string after = sync.After("Timed out: Bob");
            Assert.Contains("GuessModule/Entries: <b><color=#000000>Bob left.</color></b>", after);
            // The removed player's list entry stays, with its nick colour at an alpha of 0.200.
            Assert.Matches(@"Nick.color: RGBA\(.*, 0\.200\)", after);
            Assert.DoesNotContain(">Bob <", after);
            // the turn ends at once when the drawer was the one who left
            Assert.Equal(sync.Output.Contains("TurnText: Bob's turn"), after.Contains("WordReveal.activeSelf: True"));
            // the game goes on with the three left
            Assert.Contains("GamePause.Paused: False", after);
            string[] timers = Values(sync, "SyncDGPlayer(Clone)/UI/Timer/text");
            // The last two texts dumps are 5.5 s apart, so different timer values show the turn
            // clock runs again.
            Assert.NotEqual(timers[timers.Length - 2], timers[timers.Length - 1]);

            // With five players, the host's draw module is probed before and after Bob leaves and
            // Cancel ends the wait at once: blockTimer goes from inactive to active. Substring(5)
            // again strips "show ".
            Play chain = new Play();
            const string Redealt = "show ChainDGPlayer.0.DrawModule.blockTimer.Active";
            chain.Run(Start(eve: true), "click ChooseWordModule.SendButton 0", All("CmdSendWordChoice 1", Bob, Carol, Dave, Eve), "wait 10", Redealt,
                $"leave {Bob}", "click ReconnectManager.Cancel", "wait 1", Redealt, "texts");
            Assert.Empty(chain.Errors);
            Assert.Equal(new[] { "False", "True" }, Values(chain, Redealt.Substring(5)));
            Assert.Contains("ChatLine(Clone)/text: Bob left.", chain.Output);
            // No handover to or from Bob is logged once it is removed.
            Assert.DoesNotMatch("(Receiving from|Giving to) Bob", chain.After("Timed out: Bob"));
        }

        /// <summary>
        /// On the host, Escape asks first, and returning to the lobby keeps all four players. In
        /// the second run Bob announces the disconnect before leaving, so no reconnect wait starts
        /// and the lobby drops to three, too few to play.
        /// </summary>
        [Fact]
        public void EscapeAsksAndALeaverIsRemovedAtOnce()
        {
            Play host = new Play();
            host.Run(Start(Sync), "key Escape down", "key Escape up", "texts", "click QuitOrLobbyBox.ReturnLobbyClick", "wait 1", "show LobbyPlayerList.Players.Count",
                "show GameModeSwitcher.SyncCornerButton.activeSelf");
            Assert.Empty(host.Errors);
            Assert.Contains("LeaveReturnLobbyBox(Clone)/Messagebox: Do you really want to quit?", host.Output);
            Assert.Contains("LobbyPlayerList.Players.Count: 4", host.Output);
            Assert.Contains("SyncCornerButton.activeSelf: True", host.Output); // redrawn at the others' lobby scene's request

            Play bob = new Play();
            bob.Run(Start(Sync), All($"CmdAnnounceDisconnect {Bob} true", Bob) + $"leave {Bob}", "wait 1", "show Lobby.NotEnoughPlayersPrompt.activeSelf", "show LobbyPlayerList.Players.Count");
            Assert.Empty(bob.Errors);
            Assert.DoesNotContain("Waiting for", bob.Output);
            Assert.Contains("NotEnoughPlayersPrompt.activeSelf: True\nLobbyPlayerList.Players.Count: 3", bob.Output);
        }

        /// <summary>
        /// Both runs hold Eve's start info past 5.1 s and drop Bob before she registers. A drop
        /// before the start is not reconciled: the player is removed.
        /// </summary>
        [Fact]
        public void ADropBeforeTheStartLeavesTheLobbyListOrReturnsToTheLobby()
        {
            // Eve still loads when Bob drops: the game waits for her, without him
            Play sync = new Play();
            // Replacing "wait 8" cuts Start's last wait, so the drop happens while Eve is still
            // held.
            sync.Run(Start(Sync, true).Replace("wait 8", $"hold {Eve}\nwait 5.1\nleave {Bob}\nwait 1\nsend {Eve} CmdSendStartInfo {Eve}\ntexts"));
            Assert.Empty(sync.Errors);
            Assert.Contains("Game has not started yet, this can not be reconciled.\nStarting Sync Mode", sync.Output);
            Assert.Equal(new[] { "Player", "Carol", "Dave", "Eve" }, Values(sync, "IngamePlayerList/Parent/IngamePlayerListEntry(Clone)/Nick"));

            // then Eve drops too, before she registered: three are too few
            Play chain = new Play();
            chain.Run(Start(eve: true).Replace("wait 8", $"hold {Eve}\nwait 5.1\nleave {Bob}\nleave {Eve}\nwait 1\nshow Lobby.NotEnoughPlayersPrompt.activeSelf"));
            Assert.Empty(chain.Errors);
            // There is one such message per dropped player; after that the three left are too few
            // and the game shuts down.
            Assert.Equal(2, Regex.Matches(chain.Output, "Game has not started yet").Count);
            Assert.Contains("Not enough players. Shutting down.", chain.Output);
            Assert.Contains("NotEnoughPlayersPrompt.activeSelf: True", chain.Output);
        }
    }
}
