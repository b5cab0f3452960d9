/*
 * Each test builds its script from Game and Turns. Game opens the lobby with three remote players,
 * switches to sync mode, readies everyone and waits 5.1 s for the game to begin. Turns repeats one
 * turn's script four times, once per player. Remotes sends a command from each of the three
 * players, while Guess, OwnWord and Stroke are the host's own typing, keys and mouse. OwnWords
 * writes syncplayerwords=1 into the settings file before the run, so each turn asks its drawer to
 * type a word.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Sync mode from the lobby: host and three players, sync mode chosen, everyone ready. The
    /// drawing order is random, so a turn's lines are the same whoever draws and are sent for all
    /// four turns; the host (localhost) only draws, chooses or types in its own turn, and of the
    /// others' lines only the drawer's are taken.
    /// </summary>
    public class SyncModeTests
    {
        const string Bob = "76561198000000002", Carol = "76561198000000003", Dave = "76561198000000004";
        static readonly string[] Remote = { Bob, Carol, Dave };

        /// <summary>
        /// Sends one line per remote player, in Bob, Carol, Dave order.
        /// </summary>
        static string Remotes(string command) => string.Concat(Remote.Select(id => $"send {id} {command}\n"));

        static string Game(string lobby = "") => Play.HostWithThree + lobby + "click GameModeSwitcher.SetSyncMode true\n" +
            "click LobbyPlayerInfo.OnReadyClicked\n" + Remotes("CmdReady true") + "wait 5.1\n";

        static string Turns(string turn) => string.Concat(Enumerable.Repeat(turn, 4));

        const string OwnWord = "type TypeWordPrompt.InputField Apple\nclick TypeWordPrompt.Ok\n";
        static string Guess(string word) => $"type SyncGuessModule.InputFieldTMP {word}\nkey Return down\nkey Return up\n";
        /// <summary>
        /// Presses at (1,1), drags through three points to (4,2) and releases; the tests expect it
        /// to arrive as a 3-point line, like the remote CmdDrawAddLine 1,1 2,1 4,2.
        /// </summary>
        const string Stroke = "mouse 1 1\nkey Mouse0 down\nmouse 2 1\nmouse 3 1\nmouse 4 1\nmouse 4 2\nkey Mouse0 up\n";

        static Play OwnWords()
        {
            Play play = new Play();
            File.WriteAllText(play.Prefs, "syncplayerwords=1\n");
            return play;
        }

        /// <summary>
        /// Escaping makes brackets such as Line(Clone) literal.
        /// </summary>
        static int Count(string output, string text) => Regex.Matches(output, Regex.Escape(text)).Count;

        /// <summary>
        /// There are four list entries, four players remaining and a first turn timer of 60.
        /// </summary>
        [Fact]
        public void PlayersWhoArriveAreRegisteredAndTheGameStartsAtOnce()
        {
            Play play = new Play();
            play.Run("click MenuGameSettings.SetMusicVolume 0.5\n" + Game() + "texts\nshow SyncDGPlayer.SyncLocalPlayer.BGMSource.volume");
            Assert.Empty(play.Errors);
            Assert.Contains("BGMSource.volume: 0.1\n", play.Output); // the round's music at 0.2, scaled once by the music volume
            Assert.Contains("UI/InfoSection/RemainingPlayers: 4 players remaining", play.Output);
            Assert.Contains("UI/Timer/text: 60", play.Output);
            Assert.Equal(4, Count(play.Output, "IngamePlayerListEntry(Clone)/Nick: "));
        }

        /// <summary>
        /// The fast-time vote makes the draw time 30. Each turn waits 15.5 s, so the 15-second
        /// choice runs out and a word is picked. The hint's underscore count must equal the length
        /// of the revealed word.
        /// </summary>
        [Fact]
        public void ATurnOffersThreeWordsPicksOneAfterFifteenSecondsAndEndsAtTheDrawTime()
        {
            Play play = new Play();
            play.Run(Game("press VoteGameModeBox.FastTimeButton\nclick VoteGameModeBox.CastVote\n") +
                Turns(Remotes("CmdSendWordChoice 1") + "texts\nwait 15.5\ntexts\n" + Stroke + Remotes("CmdDrawAddLine 1,1 2,1 4,2") + "shapes\nwait 14.2\ntexts\nwait 5\n")); // 35 s a turn with its 20 commands, a frame each
            Assert.Empty(play.Errors);
            string[] offered = Regex.Matches(play.Output, @"ChooseWordModule/Word\d/Word: (.+)").Select(m => m.Groups[1].Value).Distinct().ToArray();
            Assert.Equal(3, offered.Length);
            Assert.Contains("ChooseWordModule/Timer/text: 15", play.Output);
            Assert.Contains(Regex.Match(play.Output, "WordToDraw: (.+)").Groups[1].Value, offered);
            Match hint = Regex.Match(play.Output, @"CharInfoText: ([_ ]+)\n(?:.*\n)*?.*RevealWordText: (.+)");
            Assert.Equal(hint.Groups[1].Value.Count(c => c == '_'), hint.Groups[2].Value.Trim().Length);
            Assert.Contains("UI/Timer/text: 30", play.Output);
            // one line a turn, the host's or the drawer's, on the one board here: the host's
            Assert.Equal(4, Regex.Matches(play.Output, @"^\S+ Line\(Clone\): ", RegexOptions.Multiline).Count);
            // All four lines are the host's 3-point lines: its own stroke in its turn, and the
            // drawer's remote line in the other three.
            Assert.Equal(4, Count(play.Output, "localhost Line(Clone): 3 points"));
        }

        /// <summary>
        /// The host guesses pear, which is shown as chat, and then aPPle, which is matched without
        /// regard to case, before the remotes send APPLE. That makes the host the first to guess
        /// every turn, and Bob's later hi is only chat.
        /// </summary>
        [Fact]
        public void RightGuessesScoreByOrderAndTimeAndTheEndingRanksEveryone()
        {
            Play play = OwnWords();
            play.Run(Game() + Turns("show SyncDGPlayer.SyncLocalPlayer.InfoSection.PointsText.text\n" + Remotes("CmdSendOwnWord Apple") + OwnWord + "wait 10\ntexts\n" + Guess("pear") + Guess("aPPle") +
                Remotes("CmdSendGuess APPLE") + $"send {Bob} CmdSendGuess hi\ntexts\nwait 5.5\n") + "wait 15\ntexts\n" + string.Concat(Enumerable.Range(0, 4).Select(i => $"show EndingPlayer.{i}.Nick.color\n")));
            Assert.Empty(play.Errors);
            Assert.Equal(3, Count(play.Output, "PointsText.text: Guess for 11 points!")); // each turn starts at the full time bonus
            Assert.Contains("PointsText: Guess for 10 points!", play.Output);
            Assert.Matches(@"[ \n]Player: pear\n", play.Output);
            string entries = Regex.Matches(play.Output, @"Entries: (?s)(.*?)\n\n").Select(m => m.Groups[1].Value).First(e => e.Contains("Bob: hi"));
            Assert.Single(Regex.Matches(entries, "Bob: hi")); // once, in the host's chat
            Assert.Single(Regex.Matches(entries, "Bob guessed it!"));
            Assert.Matches(@"Rankings: .*1\. Player", play.Output);
            Assert.Contains("PointsText: You will get 6 points!", play.Output);
            Assert.Contains("RevealWordText: Apple", play.Output);
            // The final scores fall by 2 per place, in the order the script has the players guess.
            foreach ((string nick, int score, int rank) in new[] { ("Player", 36, 1), ("Bob", 34, 2), ("Carol", 32, 3), ("Dave", 30, 4) })
            {
                Assert.Matches($@"Rank: {rank}\.\n.*Nick: {nick}\n.*Counter: {score}\n", play.Output);
            }
            Assert.Equal(4, Regex.Matches(play.Output, "Nick.color: (.+)").Select(m => m.Groups[1].Value).Distinct().Count()); // each in its own colour

            // after the time ran out the word is shown: a right guess then is only chat
            play = OwnWords();
            // Waiting 61 s passes the 60-second draw time, so these guesses arrive after the
            // reveal.
            play.Run(Game() + Remotes("CmdSendOwnWord Apple") + OwnWord + "wait 61\n" + Guess("apple") + Remotes("CmdSendGuess apple") + "texts");
            Assert.Empty(play.Errors);
            Assert.DoesNotContain("guessed it!", play.Output);
        }

        [Fact]
        public void WithSixteenPlayersScoresPassTwoHundredFiftyFiveAndTheEndingRanksThem()
        {
            // Fifteen remote IDs end in 02 to 16 and are named P02 to P16 after their last two
            // digits.
            string[] ids = Enumerable.Range(2, 15).Select(i => $"765611980000000{i:00}").ToArray();
            // Each(command, 1) skips P02, which sends its guess alone before the host in every one
            // of the 16 turns.
            string Each(string command, int skip = 0) => string.Concat(ids.Skip(skip).Select(id => $"send {id} {command}\n"));
            Play play = OwnWords();
            play.Run("click SteamLobbyHandler.RequestPublicMatch true English\nwait 1\n" + string.Concat(ids.Select(id => $"join {id} P{id.Substring(15)}\n")) +
                "wait 0.5\nclick GameModeSwitcher.SetSyncMode true\nclick LobbyPlayerInfo.OnReadyClicked\n" + Each("CmdReady true") + "wait 5.1\n" +
                string.Concat(Enumerable.Repeat(Each("CmdSendOwnWord Apple") + OwnWord + $"send {ids[0]} CmdSendGuess apple\n" + Guess("apple") + Each("CmdSendGuess apple", 1) + "wait 5.5\n", 16)) +
                "wait 15\ntexts");
            // The total of 345 + 18 = 363 is above 255, the largest value a byte holds, and the
            // ending must show it in full.
            Assert.Empty(play.Errors);
            // P02 guesses first each turn: 15 × (16 + 1 + 6), and 3 + 15 for its drawing
            Assert.Matches(@"Rank: 1\.\n.*Nick: P02\n.*Counter: 363\n", play.Output);
        }

        /// <summary>
        /// Each turn has the host's red thick stroke and click disc, the remotes' line and disc, a
        /// shapes dump, an undo, a second dump, a clear and a last dump after 1.1 s. The host's
        /// turn gives the line in two dumps and the disc in one. The three other turns give the
        /// black line twice and the disc once each, 6 and 3. That makes 2 + 1 + 6 + 3 = 12 shapes,
        /// and the dumps after the clear add none.
        /// </summary>
        [Fact]
        public void StrokesUndoAndClearReachTheBoardInTheSettledModes()
        {
            Play play = OwnWords();
            play.Run(Game("press VoteGameModeBox.MultiColorButton\npress VoteGameModeBox.TwoBrushButton\npress VoteGameModeBox.InvisModeButton\nclick VoteGameModeBox.CastVote\n") +
                Turns(Remotes("CmdSendOwnWord Apple") + OwnWord + "click SyncDrawModule.ChangeColor Red\nclick SyncDrawModule.EnableThickBrush 1\n" + Stroke +
                    "mouse 6 6\nkey Mouse0 down\nkey Mouse0 up\n" + Remotes("CmdDrawAddLine 1,1 2,1 4,2") + Remotes("CmdDrawAddLine 6,6") + "shapes\n" +
                    "key LeftControl down\nkey Z down\nkey Z up\nkey LeftControl up\n" + Remotes("CmdDrawCallUndo") + "shapes\nclick SyncDrawModule.Clear\n" +
                    Remotes("CmdDrawCallClear") + "wait 1.1\nshapes\n" + Guess("apple") + Remotes("CmdSendGuess apple") + "wait 5.5\n"));
            Assert.Empty(play.Errors);
            // the host's own turn: its red thick line and disc, the disc undone, then cleared
            Assert.Equal(2, Count(play.Output, "localhost ThickLine(Clone): 3 points #E53935"));
            Assert.Equal(1, Count(play.Output, "localhost ThickDisc(Clone): at (6.00, 6.00, 0.00) #E53935"));
            // the three others' turns: the drawer's line and disc reach the host's board, the same
            Assert.Equal(6, Count(play.Output, "localhost Line(Clone): 3 points #000000"));
            Assert.Equal(3, Count(play.Output, "localhost Disc(Clone): at (6.00, 6.00, 0.00) #000000"));
            Assert.Equal(12, Regex.Matches(play.Output, @"^\S+ \w+\(Clone\): ", RegexOptions.Multiline).Count);
        }

        /// <summary>
        /// Dave's start info is held past 11 s, so the game starts with three, and afterwards
        /// Dave's commands have no connection; this run therefore expects that one error. In the
        /// second run Eve, whom the game does not know, sends start info carrying 9. She is
        /// disconnected and four players remain.
        /// </summary>
        [Fact]
        public void ASlowPlayerIsWaitedForSevenSecondsAndAnUnknownOneIsDisconnected()
        {
            Play play = new Play();
            play.Run(Game().Replace("wait 5.1", $"hold {Dave}\nwait 11\ntexts\nwait 1.5\ntexts\nsend {Dave} CmdSendStartInfo {Dave}\nsend {Dave} CmdSendGuess hi"));
            Assert.Equal(3, Count(play.After("Starting Sync Mode"), "IngamePlayerListEntry(Clone)/Nick: "));
            Assert.Equal(1, Count(play.Output, "TurnText: "));
            Assert.Contains($"Error: send {Dave} CmdSendGuess hi: No connection from {Dave}", play.Output);

            play = new Play();
            const string Eve = "76561198000000005";
            play.Run(Game().Replace("wait 5.1", $"send {Eve} CmdReady true\nhold {Eve}\nwait 5.1\nsend {Eve} CmdSendStartInfo 9\ntexts").Replace("wait 0.5", $"join {Eve} Eve\nwait 0.5"));
            Assert.Empty(play.Errors);
            Assert.Contains("Disconnecting unknown player.\nGame has not started yet, this can not be reconciled.\nStarting Sync Mode", play.Output);
            Assert.Contains("RemainingPlayers: 4 players remaining", play.Output);
        }

        /// <summary>
        /// Cancelling the word prompt leaves the drawer with an offered word, never Apple. Each
        /// IsDrawing probe is paired with the visibility probe printed after it.
        /// </summary>
        [Fact]
        public void AnEmptyOwnWordFallsBackToAnOfferedWord()
        {
            Play play = OwnWords();
            play.Run(Game() + Turns(Remotes("CmdSendOwnWord Apple") + "click TypeWordPrompt.Cancel\ntexts\n" + "show SyncDGPlayer.SyncLocalPlayer.DrawModule.IsDrawing\n" +
                "show SyncDGPlayer.SyncLocalPlayer.DrawModule.WordToDraw.gameObject.activeInHierarchy\n" + Guess("apple") + Remotes("CmdSendGuess apple") + "wait 5.5\n"));
            Assert.Empty(play.Errors);
            Assert.Matches(@"WordToDraw: (?!Apple\n)\S", play.Output);
            Assert.Equal(Regex.Matches(play.Output, "DrawModule.IsDrawing: (.+)").Select(m => m.Groups[1].Value), // the word is shown to its drawer only
                Regex.Matches(play.Output, "WordToDraw.gameObject.activeInHierarchy: (.+)").Select(m => m.Groups[1].Value));
        }

        /// <summary>
        /// The timer is read at the pause, again after 5 s paused (the same value), and 2 s after
        /// Play (2 less).
        /// </summary>
        [Fact]
        public void PauseStopsTheTimersUntilPlay()
        {
            Play play = new Play();
            play.Run(Game() + "wait 2\nclick GamePause.Pause\ntexts\nwait 5\ntexts\nclick GamePause.Play\nwait 2\ntexts");
            Assert.Empty(play.Errors);
            int[] timer = Regex.Matches(play.Output, @"UI/Timer/text: (\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
            Assert.Equal(timer[0], timer[1]);
            Assert.Equal(timer[1] - 2, timer[2]);
        }
    }
}
