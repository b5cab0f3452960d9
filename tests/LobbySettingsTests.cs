/*
 * Checks the host's lobby settings by running scripted sessions of a host and three simulated
 * players through Play, then reading the text dumps it prints. Each assertion looks for a UI label
 * and its value in Play.Output. Several tests host a second or third time inside the same Play to
 * check that a setting carries over to the next lobby or decides the next game.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The host's lobby settings: game mode, settings votes, chain length, estimated time, word lists.</summary>
    public class LobbySettingsTests
    {
        /// <summary>
        /// Host and the three others (ids ending 2 to 4) ready up, then the script waits 7.5
        /// seconds and dumps the texts; the Timer and ChooseWordModule checks later in this class
        /// show the game has started by that dump.
        /// </summary>
        const string Ready = "click LobbyPlayerInfo.OnReadyClicked\nsend 76561198000000002 CmdReady true\n" +
            "send 76561198000000003 CmdReady true\nsend 76561198000000004 CmdReady true\nwait 7.5\ntexts";
        /// <summary>
        /// Added to HostWithThree, these four joins make eight players in the lobby.
        /// </summary>
        const string FourMore = "join 76561198000000005 Eve\njoin 76561198000000006 Finn\njoin 76561198000000007 Gus\njoin 76561198000000008 Hal\nwait 0.5";

        /// <summary>
        /// Keeps every output line that starts with prefix, in order, with the prefix cut off and
        /// the rest trimmed, so each texts dump that shows the label adds one entry: three dumps of
        /// the chain counter give three values to compare.
        /// </summary>
        static string[] Values(Play play, string prefix) =>
            play.Output.Split('\n').Where(l => l.StartsWith(prefix)).Select(l => l.Substring(prefix.Length).Trim()).ToArray();

        /// <summary>
        /// Writes two lists into a Wordlists folder in the play's folder. Animals.txt has two lines
        /// starting with '#', two long words that match in their first 15 characters, and 85 animal
        /// words; the expected count of 86 and the word averyveryverylo show the header lines are
        /// not counted and the long words are cut to 15 and merged. Tiny.txt has ten words.
        /// </summary>
        static Play WithLists()
        {
            Play play = new Play();
            string folder = Directory.CreateDirectory(Path.Combine(play.Folder, "Wordlists")).FullName;
            File.WriteAllLines(Path.Combine(folder, "Animals.txt"), new[] { "#topic=Zoo", "#id=42", "averyveryverylong1", "averyveryverylong2" }
                .Concat(Enumerable.Range(1, 85).Select(i => $"animal{i}")));
            File.WriteAllLines(Path.Combine(folder, "Tiny.txt"), Enumerable.Range(1, 10).Select(i => $"tiny{i}"));
            return play;
        }

        [Fact]
        public void GameModeSetsTheGameAndTheOwnWordsHintAndIsKept()
        {
            Play play = new Play();
            // Host allows own words in sync mode and switches to sync mode, leaves through the
            // prompt, hosts again and starts a game with Ready.
            play.Run(Play.HostWithThree, "press GameModeSwitcher.AllowSyncPlayerWordsToggle", "click GameModeSwitcher.ToggleSyncOwnPlayerWords",
                "click GameModeSwitcher.Click", "click GameModeSwitcher.SetSyncMode true", "texts",
                "click Lobby.ClickDisconnect", "click PromptBox.OkClick", "wait 1", Play.HostWithThree, Ready);
            Assert.Empty(play.Errors);
            Assert.Contains("GameModeSwitcher/SyncCornerButton/PlayersCanChooseSync: (Players can choose their own words", play.Output);
            Assert.DoesNotContain("ChainLengthSetter", play.Output); // only chain mode has a chain length
            // The game started after rehosting is a sync game, so the mode outlived the first
            // lobby.
            Assert.Contains("SyncDGPlayer(Clone)/UI/Timer/text: 58", play.Output);
            // A third hosting in the same Play shows which own-words toggles were kept.
            play.Run(Play.HostWithThree, "texts");
            Assert.Contains("AllowSyncPlayerWordsToggle: on", play.Output);
            Assert.Contains("AllowChainPlayerWordsToggle: off", play.Output);
        }

        [Fact]
        public void VotesSettleTheSettingsTheGameUsesAndTheFaceFollows()
        {
            Play play = new Play();
            // Host allows voting, picks sync mode, presses one set of buttons and dumps the face,
            // then switches to Slow and Normal and casts its vote; Bob and Carol both vote Fast,
            // with different colour, brush and mode choices.
            play.Run(Play.HostWithThree, "press VoteGameModeBox.AllowVoteToggle", "click VoteGameModeBox.SetAllowVote", "click GameModeSwitcher.SetSyncMode true",
                "press VoteGameModeBox.FastTimeButton", "press VoteGameModeBox.MultiColorButton", "press VoteGameModeBox.TwoBrushButton", "press VoteGameModeBox.InvisModeButton", "texts",
                "press VoteGameModeBox.SlowTimeButton", "press VoteGameModeBox.NormalModeButton", "click VoteGameModeBox.CastVote",
                "send 76561198000000002 CmdVote 76561198000000002 Fast Single false Normal", "send 76561198000000003 CmdVote 76561198000000003 Fast RGB true Invisible", "texts", Ready);
            Assert.Empty(play.Errors);
            // Only the two lobby dumps show the face; the dump in Ready comes after the lobby has
            // closed.
            Assert.Equal(new[] { "Very difficult", "Easy" }, Values(play, "Lobby/BrushOptions/VoteGameModeBox/Face/Text:"));
            Assert.Contains("VoteGameModeBox/TimeText: You have 90 seconds", play.Output);
            Assert.Equal("~ 2 mins", Values(play, "EstimatedTimeSync/Text:").Last());
            // The sync timer starts at 28 here against 58 in the unvoted sync game above: two of
            // the three cast votes chose Fast over the host's last choice, Slow.
            Assert.Contains("SyncDGPlayer(Clone)/UI/Timer/text: 28", play.Output);
        }

        [Fact]
        public void VotingOffTakesTheHostsChoiceAndALeaversVoteIsDropped()
        {
            Play play = new Play();
            // Four texts dumps give the four estimates in order: after the host's Fast vote with
            // voting off (~2), after voting is turned on (~3), after Bob's Fast vote ties two to
            // two and the host's vote wins (~2), and after Bob leaves and his vote goes (~3).
            play.Run(Play.HostWithThree, "click GameModeSwitcher.SetSyncMode true", "press VoteGameModeBox.FastTimeButton", "click VoteGameModeBox.CastVote", "texts",
                "press VoteGameModeBox.AllowVoteToggle", "click VoteGameModeBox.SetAllowVote", "texts",
                "send 76561198000000002 CmdVote 76561198000000002 Fast Single false Normal", "texts", "leave 76561198000000002", "wait 1", "texts");
            Assert.Empty(play.Errors);
            // the others' machines vote a fresh machine's settings (Normal) by themselves; a tie goes to the first vote, the host's
            Assert.Equal(new[] { "~ 2 mins", "~ 3 mins", "~ 2 mins", "~ 3 mins" }, Values(play, "EstimatedTimeSync/Text:"));
        }

        [Fact]
        public void ChainLengthStepsWithinSixToSixteenAndHoldsAtTheNextStart()
        {
            Play play = new Play();
            string reduce = "click ChainLengthSetter.ReduceRound";
            // With eight players the counter starts at 16; six reductions show 6, so it steps by
            // two and stops at 6 (16, 14, 12, 10, 8, 6, 6). One add gives 8, and the last
            // reduction, not dumped, takes it back to 6.
            play.Run(Play.HostWithThree, FourMore, "texts", reduce, reduce, reduce, reduce, reduce, reduce, "texts", "click ChainLengthSetter.AddRound", "texts", reduce);
            Assert.Equal(new[] { "16", "6", "8" }, Values(play, "ChainLengthSetter/Counter:"));
            Assert.Equal(new[] { "~ 18 mins", "~ 14 mins", "~ 18 mins" }, Values(play, "EstimatedTimeSync/Text:"));
            // Hosting again in the same Play starts from that last value of 6 and its estimate.
            play.Run(Play.HostWithThree, FourMore, "texts");
            Assert.Empty(play.Errors);
            Assert.Contains("ChainLengthSetter/Counter: 6", play.Output);
            Assert.Contains("EstimatedTimeSync/Text: ~ 14 mins", play.Output);
        }

        [Fact]
        public void EstimatedTimeFollowsModePlayersAndChainLength()
        {
            Play play = new Play();
            string reduce = "click ChainLengthSetter.ReduceRound";
            // Five reductions leave the estimate for four players at ~6 mins, sync mode lowers it
            // to ~3, and a fifth player raises it to ~4.
            play.Run(Play.HostWithThree, "texts", reduce, reduce, reduce, reduce, reduce, "texts", "click GameModeSwitcher.SetSyncMode true", "texts",
                "join 76561198000000005 Eve", "wait 0.5", "texts");
            Assert.Empty(play.Errors);
            Assert.Equal(new[] { "~ 6 mins", "~ 6 mins", "~ 3 mins", "~ 4 mins" }, Values(play, "EstimatedTimeSync/Text:"));
        }

        [Fact]
        public void ChosenWordListGivesTheWordsAndIsNamedInTheLobbyAndOnSteam()
        {
            Play play = WithLists();
            // The first dump lists the entries, the second shows the chosen list, and Ready starts
            // a game whose word choices come from it.
            play.Run(Play.HostWithThree, "press Lobby.CustomWordSelector", "texts", "click CustomWordEntry.0.Click", "click CustomWordLoader.Ok", "texts", Ready);
            Assert.Empty(play.Errors);
            string entry = "DisplayWordlists/CustomWordLoader/List/CustomWordEntry(Clone)/Tmp";
            Assert.Equal(new[] { "Animals", "Tiny" }, Values(play, entry + "Name:"));
            Assert.Equal(new[] { "86", "10" }, Values(play, entry + "Count:"));
            Assert.Contains("Lobby/CustomWordList: Custom words: Animals", play.Output);
            Assert.Contains("Steam lobby data: wordlist=Animals", play.Output);
            // Each of the three offered words must come from the chosen list: an animal word or
            // the long word as cut.
            string[] words = Values(play, "ChainDGPlayer(Clone)/ChooseWordModule/Word");
            Assert.Equal(3, words.Length);
            Assert.All(words, w => Assert.Matches(@": (animal\d+|averyveryverylo)$", w));
        }

        [Fact]
        public void AShortListIsNeverChosenAndCancelGoesBackToTheDefaultWords()
        {
            Play play = WithLists();
            // Choosing Tiny (entry 1) and OK sets nothing; Animals is then set, and choosing Tiny
            // but pressing Cancel drops back to the default words, which the started game then
            // uses.
            play.Run(Play.HostWithThree, "press Lobby.CustomWordSelector", "click CustomWordEntry.1.Click", "click CustomWordLoader.Ok", "texts",
                "press Lobby.CustomWordSelector", "click CustomWordEntry.0.Click", "click CustomWordLoader.Ok",
                "press Lobby.CustomWordSelector", "click CustomWordEntry.1.Click", "click CustomWordLoader.Cancel", "texts", Ready);
            Assert.Empty(play.Errors);
            Assert.DoesNotContain("Custom words: Tiny", play.Output);
            // Only the part of the output after Animals was set is searched, so the cancel is what
            // brings back the default words.
            Assert.Contains("Steam lobby data: wordlist=Default words", play.After("wordlist=Animals"));
            Assert.DoesNotContain("Lobby/CustomWordList:", play.After("wordlist=Animals"));
            string[] words = Values(play, "ChainDGPlayer(Clone)/ChooseWordModule/Word");
            Assert.Equal(3, words.Length);
            Assert.DoesNotContain(words, w => w.Contains("animal") || w.Contains("tiny"));
        }

        [Fact]
        public void SharingListNamesIsKeptAndTurningItOffKeepsTheHostsButtonAndChoice()
        {
            Play play = WithLists();
            // Presses the sharing toggle and applies it; the script runs it three times, with a
            // dump after the second.
            string toggle = "press DisplayWordlists.PublicWordListToggle\nclick DisplayWordlists.SetShowLists";
            // After the third toggle Eve joins and the host opens the selector again and presses
            // OK without picking an entry.
            play.Run(Play.HostWithThree, "press Lobby.CustomWordSelector", "click CustomWordEntry.0.Click", "click CustomWordLoader.Ok", toggle, toggle, "texts", toggle,
                "join 76561198000000005 Eve", "wait 0.5", "press Lobby.CustomWordSelector", "click CustomWordLoader.Ok", "texts");
            Assert.Contains("Lobby/CustomWordSelector/Words: Words", play.Output);
            Assert.Contains("DisplayWordlists/PublicWordListToggle: off", play.Output);
            Assert.DoesNotContain("wordlist=Default words", play.After("wordlist=Animals")); // sharing and Eve's request kept the chosen list
            Assert.Contains("Lobby/CustomWordList: Custom words: Animals", play.After("CustomWordSelector/Words"));
            // Hosting again in the same Play shows the sharing toggle as saved.
            play.Run(Play.HostWithThree, "texts");
            Assert.Empty(play.Errors);
            Assert.Contains("DisplayWordlists/PublicWordListToggle: on", play.Output);
        }
    }
}
