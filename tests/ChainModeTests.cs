using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Chain mode (the default), host and five others, who do only what the script sends for them.
    /// One long game, shared: the host picks word 0, draws, sends an empty guess, lets its next
    /// drawing time run out; the others draw two lines and guess "blob". The host's chain gets 3 of
    /// 6 yes votes and the host picks the second drawing; Bob's gets 4 yes, the rest all yes but the
    /// host's timed-out vote; those owners pick their own first drawing. Then the lobby, a second
    /// game where the host leaves all to its timers, Leave.
    /// </summary>
    public class ChainModeTests
    {
        static readonly string[] Ids = Enumerable.Range(2, 5).Select(i => $"7656119800000000{i}").ToArray();

        static string Each(string command, params object[] values) =>
            string.Join("\n", Ids.Select((id, i) => $"send {id} " + string.Format(command, values.Length > i ? values[i] : null)));

        static readonly string Start = Play.HostWithThree + $"join {Ids[3]} Eve\njoin {Ids[4]} Frank\nwait 0.5\n" +
            Each("CmdReady true") + "\nclick LobbyPlayerInfo.OnReadyClicked\nwait 8";
        static readonly string Chosen = "click ChooseWordModule.SendButton 0\n" + Each("CmdSendWordChoice 1");
        static readonly string Drawings = Each("CmdSendDrawing 1,1 2,2 3,3 | 5,5"), Guesses = Each("CmdSendGuess blob");
        static string Guess(int wait) => $"wait {wait}\ntype ChainGuessModule.InputField blob\nclick ChainGuessModule.Submit\n" + Guesses;
        /// <summary>Three turns of drawing and guessing where the host lets its time run out; the others answer after it.</summary>
        static readonly string TimedOut = string.Concat(Enumerable.Repeat($"wait 64\n{Drawings}\nwait 37\n{Guesses}\n", 3));
        static string Picks(int i) => $"send {Ids[i]} CmdSendDrawingChoice {Ids[i]} 0";
        const string Pick = "click CuratePicture.Trophyfy", Enter = "key Return down\nkey Return up";

        static readonly Lazy<string> Game = new Lazy<string>(() =>
        {
            Play play = new Play();
            play.Run("click MenuGameSettings.SetMusicVolume 0.5", Start, "show ChooseWordModule.bgmSource.volume", "texts", Chosen, "texts", "wait 3.5", "mouse 100 100", "key Mouse0 down", "mouse 300 250", "key Mouse0 up", "shapes",
                "click ChainDrawModule.SubmitDrawing", "texts", Drawings, "wait 1", "texts", "wait 2.5", "click ChainGuessModule.Submit", "click PromptBox.OkClick", Each("CmdSendGuess"),
                "wait 64", "texts", Drawings, Guess(4), "wait 64", Drawings, Guess(4), "wait 4", "texts", "wait 4.5", "texts", "wait 6", "texts", "wait 12.5", "texts",
                "click VoteBox.VoteNo", Each("CmdSendVote {0}", false, false, true, true, true), "texts", "click CuratePicture.Right", Pick, "texts",
                "wait 38", "texts", "click VoteBox.VoteYes", Each("CmdSendVote {0}", true, true, true, false, false), "wait 3", Picks(0),
                string.Concat(Enumerable.Range(1, 4).Select(i => $"wait 32\ntexts\n{Each("CmdSendVote true")}\nwait 25\n{Picks(i)}\n")), "wait 20", "texts", "wait 10",
                Each("CmdReady true"), "click LobbyPlayerInfo.OnReadyClicked", "wait 24", Each("CmdSendWordChoice 2"),
                TimedOut, Each("CmdSendVote true"), "wait 59.5", "texts", "wait 4",
                string.Concat(Enumerable.Range(0, 5).Select(i => $"{Each("CmdSendVote true")}\nwait 52\n{Picks(i)}\nwait 5.5\n")),
                "wait 12", "click EndingScreen.Leave", "wait 1", "texts");
            Assert.Empty(play.Errors);
            return play.Output;
        });

        static string FirstGame => Game.Value.Substring(0, Game.Value.IndexOf("Round Ended"));
        static string Last(string s, string marker) => s.Substring(s.LastIndexOf(marker, StringComparison.Ordinal));
        static string Find(string text, string pattern) => Regex.Match(text, pattern).Groups[1].Value;
        static string Word0 => Find(Game.Value, @"ChooseWordModule/Word0/Word: (.+)");

        [Fact]
        public void EachChainStartsFromAChosenOrProposedWord()
        {
            Assert.Contains("ChooseWordModule/RoundText: Final Round!", FirstGame);
            Assert.Contains($"Set word {Word0} for player Player", FirstGame);
            Assert.Contains("ChooseWordModule.bgmSource.volume: 0.1\n", FirstGame); // its music at 0.2, scaled once by the music volume

            Play own = new Play();
            File.WriteAllText(own.Prefs, "chainplayerwords=1\n");
            string Closed(string prompt) => $"show ChainDGPlayer.ChainLocalPlayer.{prompt}.PromptText.gameObject.activeInHierarchy";
            own.Run(Start, "texts", "type TypeWordPrompt.InputField rocket", "click TypeWordPrompt.Ok", Closed("TypeWordPrompt"), Each("CmdSendOwnWord {0}", "banana", "", "kiwi", "lemon", "mango"),
                "wait 1", string.Concat(Ids.Take(4).Select((id, i) => $"send {id} CmdSendWordAccept {i != 1}\n")), "wait 34", Closed("AcceptWordPrompt"),
                $"send {Ids[4]} CmdAnnounceDisconnect {Ids[4]} true", $"leave {Ids[4]}", "wait 1");
            string o = own.Output;
            Assert.Equal(2, Regex.Matches(o, @"Prompt\.PromptText\.gameObject\.activeInHierarchy: False").Count); // the prompts' texts close with them, by OK or by the timer
            string Proposed(string nick) => Find(o, $"Propose word (\\S+) for player {nick}\n");
            Assert.Equal("rocket", Proposed(Find(o, @"Type a good word for (\w+)")));
            Assert.Equal(6, Regex.Matches(o, @"Propose word \S+ for player").Count); // the empty one too
            Assert.Contains($"Set word {Proposed("Bob")} for player Bob", o);
            // rejected: by Carol's machine, and by the host's timer
            Assert.All(new[] { "Carol", "Player" }, nick => Assert.NotEqual(Proposed(nick), Find(o, $"Set word (\\S+) for player {nick}\n")));
            Assert.Contains("Everyone has chosen words, starting round", o); // Frank, the last to answer, left
        }

        [Fact]
        public void DrawingAndGuessingAlternateRoundTheRing()
        {
            string o = FirstGame;
            Assert.Contains("DrawModule/blockTimer/text: Get ready to draw!", o);
            Assert.Contains($"DrawModule/WordToDraw: {Word0}", o);
            Assert.Contains("PleaseWait/PleaseWaitText: 1 / 6", o);
            Assert.Single(Regex.Matches(o, @"^\S+ \w+\(Clone\): ", RegexOptions.Multiline)); // the host's stroke, on its own board alone
            Assert.Contains("localhost Line(Clone): ", o);
            Assert.Matches(@"Receiving from \w+\n.*Giving to \w+\n.*TurnsRemaining: 6", o);
            Assert.Contains("Prepare Drawing phase\nReceived drawing from player Player\n", o); // sent when the time ran out
            Assert.Matches(@"(?s)TurnsRemaining: 5\n.*Get ready to guess!", o);
            Assert.Equal(3, Regex.Matches(o, "Prepare Guessing phase").Count);
            Assert.Equal(2, Regex.Matches(o, "Prepare Drawing phase").Count);
        }

        [Fact]
        public void ChainsAreReplayedVotedAndTheirFavouriteDrawingShown()
        {
            string o = Game.Value;
            Assert.Contains($"EndingAvatar/Nick: Player\nChainDGPlayer(Clone)/PresentationModule/EndingAvatar/Word: {Word0}", o);
            Assert.Matches(@"(?s)didn't guess anything! New word:\n[^\n]*NextPlayerGuess: ([^\n]+)\n.*?Title: \w+ drew: \1\n", o);
            Assert.Contains($"VoteBox/InitialWord: {Word0}\nChainDGPlayer(Clone)/PresentationModule/VoteBox/FinalWord: blob", o);
            Assert.Contains("CuratePicture/TitleText: Choose your favourite drawing!", o);
            Assert.Matches(@"Avatar/Nick: \w+\n(.*\n)?ChainDGPlayer\(Clone\)/CuratePicture/TitleText: Player's favourite drawing:", o);
            Assert.Contains("EndingAvatar/Nick: Bob", o);
            // second game: nobody picks, after 15 seconds a random drawing is the favourite
            Assert.Contains("TitleText: Player's favourite drawing:", Last(o, "Starting Chain Mode"));
        }

        [Fact]
        public void EndingRanksByTrophiesReturnsToTheLobbyAndLeaveGoesToTheMenu()
        {
            string o = Game.Value;
            string ending = o.Substring(o.IndexOf("Game is ending now"));
            ending = ending.Substring(0, ending.IndexOf("ReconnectManager reset"));
            // Player: vote failed, its pick went to another; the others: a passed vote and their own pick
            Assert.Equal("3 2 2 2 2 0", string.Join(" ", Regex.Matches(ending, @"Counter: (\d)").Select(m => m.Groups[1].Value).OrderByDescending(c => c)));
            Assert.Matches(@"Rank: 3\.\n.*Nick: Player\n.*Counter: 0\n", ending);
            Assert.Matches("Honorable Mentions(?s).*Runner Up.*The Winner!", ending);
            Assert.Equal(2, Regex.Matches(o, "Starting Chain Mode").Count);
            Assert.Contains("MenuClicks/Music: Music", Last(o, "Game is ending now"));
        }

        [Fact]
        public void ChatReachesEveryoneKeepsHundredLinesAndTellsOfLeaversAndReturns()
        {
            Play play = new Play();
            play.Run(Start, Chosen, Drawings, "wait 67", Enter, "type IngameChat.ChatInput early", Enter,
                "type ChainGuessModule.InputField cat", "click ChainGuessModule.Submit", Enter,
                "type IngameChat.ChatInput hello there", Enter, $"send {Ids[1]} CmdChat hi", "texts",
                string.Join("\n", Enumerable.Range(0, 101).Select(i => $"send {Ids[0]} CmdChat m{i}")),
                $"send {Ids[2]} CmdAnnounceDisconnect {Ids[2]} true", $"leave {Ids[2]}", $"leave {Ids[3]}", $"join {Ids[3]} Eve", "wait 1", "texts");
            Assert.Empty(play.Errors);
            Assert.Contains("text: <b>Player</b>: hello there\n", play.Output);
            Assert.Contains("text: <b>Carol</b>: hi\n", play.Output);
            Assert.DoesNotContain("</b>: early", play.Output); // Enter did not open the chat before the guess was sent
            string last = play.After("Welcome back, Eve! Trying");
            Assert.Equal(100, Regex.Matches(last, @"ChatLine\(Clone\)/text:").Count);
            Assert.DoesNotContain("</b>: m2\n", last);
            Assert.Contains("</b>: m3\n", last);
            Assert.Single(Regex.Matches(last, "text: Dave left."));
            Assert.Contains("text: Welcome back, Eve!", last);
        }

        [Fact]
        public void ScreenshotsGoIntoTheUsersPictures()
        {
            (string, int) Run(params string[] lines)
            {
                Play play = new Play();
                string pictures = Directory.CreateDirectory(Path.Combine(play.Folder, "Pictures")).FullName;
                play.Environment["HOME"] = play.Folder;
                play.Environment["XDG_PICTURES_DIR"] = pictures;
                play.Run(lines.Append("wait 320").ToArray());
                Assert.Empty(play.Errors);
                return (play.Output, Directory.GetFiles(pictures, "*.png", SearchOption.AllDirectories).Length);
            }
            // by hand, auto-save off (the default): one file and the notice
            (string output, int files) = Run(Start, Chosen, "wait 1", "click ChainDGPlayer.SaveScreenshot", "wait 0.5", "texts");
            Assert.Equal(1, files);
            Assert.Contains("ScreenShotText/SaveScreenshot: Screenshot saved!", output);
            // auto-save All (dropdown index 1): the presented entries are saved
            Assert.NotEqual(0, Run("click MenuGameSettings.SetAutoScreenshot 1", Start, Chosen, TimedOut).Item2);
        }
    }
}
