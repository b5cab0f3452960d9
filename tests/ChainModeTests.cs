using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Chain mode (the default), host and five others. One long game, shared: the host picks word 0,
    /// draws, sends an empty guess; the others guess "blob". The host's chain gets 3 of 6 yes votes
    /// and the host picks the second drawing; Bob's gets 4 yes, the rest the timed-out yes votes;
    /// those owners pick the first drawing. Then the lobby, a second game left to the timers, Leave.
    /// </summary>
    public class ChainModeTests
    {
        static readonly string[] Ids = Enumerable.Range(2, 5).Select(i => $"7656119800000000{i}").ToArray();

        static string Each(string command, params object[] values) =>
            string.Join("\n", Ids.Select((id, i) => $"send {id} " + string.Format(command, values.Length > i ? values[i] : null)));

        static readonly string Start = Play.HostWithThree + $"join {Ids[3]} Eve\njoin {Ids[4]} Frank\nwait 0.5\n" +
            Each("CmdReady true") + "\nclick LobbyPlayerInfo.OnReadyClicked\nwait 8";
        static readonly string Chosen = "click ChooseWordModule.SendButton 0\n" + Each("CmdSendWordChoice 1");
        static string Guess(int wait) => $"wait {wait}\ntype ChainGuessModule.InputField blob\nclick ChainGuessModule.Submit\n" + Each("CmdSendGuess blob");
        const string Pick = "click CuratePicture.Trophyfy", Enter = "key Return down\nkey Return up";

        static readonly Lazy<string> Game = new Lazy<string>(() =>
        {
            Play play = new Play();
            play.Run(Start, "texts", Chosen, "texts", "wait 3.5", "mouse 100 100", "key Mouse0 down", "mouse 300 250", "key Mouse0 up",
                "click ChainDrawModule.SubmitDrawing", "texts", "wait 61", "texts", "wait 2.5", "click ChainGuessModule.Submit", "click PromptBox.OkClick",
                Guess(99), Guess(67), "wait 8.5", "texts", "wait 6", "texts", "wait 12.5", "texts",
                "click VoteBox.VoteNo", Each("CmdSendVote {0}", false, false, true, true, true), "texts", "click CuratePicture.Right", Pick, "texts",
                "wait 32", "texts", "click VoteBox.VoteYes", Each("CmdSendVote {0}", true, true, true, false, false), "wait 3", Pick,
                $"wait 49\n{Pick}\nwait 49\n{Pick}\nwait 49\n{Pick}\nwait 49\n{Pick}", "wait 20", "texts", "wait 10",
                Each("CmdReady true"), "click LobbyPlayerInfo.OnReadyClicked", "wait 8", Each("CmdSendWordChoice 2"),
                "wait 369.5", "texts", "wait 330.5", "click EndingScreen.Leave", "wait 1", "texts");
            Assert.Empty(play.Errors);
            return play.Output;
        });

        static string FirstGame => Game.Value.Substring(0, Game.Value.IndexOf("Round Ended"));
        static string Last(string s, string marker) => s.Substring(s.LastIndexOf(marker, StringComparison.Ordinal));
        static string Find(string text, string pattern) => Regex.Match(text, pattern).Groups[1].Value;
        static string Word0 => Find(Game.Value, @"ChooseWordModule/Word0/Word: (\S+)");

        [Fact]
        public void EachChainStartsFromAChosenOrProposedWord()
        {
            Assert.Contains("ChooseWordModule/RoundText: Final Round!", FirstGame);
            Assert.Contains($"Set word {Word0} for player Player", FirstGame);

            Play own = new Play();
            File.WriteAllText(own.Prefs, "chainplayerwords=1\n");
            string Closed(string prompt) => $"show ChainDGPlayer.ChainLocalPlayer.{prompt}.PromptText.gameObject.activeInHierarchy";
            own.Run(Start, "texts", "type TypeWordPrompt.InputField rocket", "click TypeWordPrompt.Ok", Closed("TypeWordPrompt"), $"send {Ids[0]} CmdSendOwnWord banana", "wait 34",
                "click AcceptCustomWordPrompt.Ok", Closed("AcceptWordPrompt"), $"send {Ids[0]} CmdSendWordAccept true", $"send {Ids[1]} CmdSendWordAccept false", "wait 34");
            string o = own.Output;
            Assert.Equal(2, Regex.Matches(o, @"Prompt\.PromptText\.gameObject\.activeInHierarchy: False").Count); // the prompts' texts close with them
            string Proposed(string nick) => Find(o, $"Propose word (\\S+) for player {nick}\n");
            Assert.Equal("rocket", Proposed(Find(o, @"Type a good word for (\w+)")));
            Assert.Equal(6, Regex.Matches(o, @"Propose word \S+ for player").Count); // empty and timed-out ones too
            Assert.Contains($"Set word {Proposed("Player")} for player Player", o);
            Assert.Contains($"Set word {Proposed("Bob")} for player Bob", o);
            Assert.NotEqual(Proposed("Carol"), Find(o, "Set word (\\S+) for player Carol\n")); // rejected
            Assert.NotEqual(Proposed("Dave"), Find(o, "Set word (\\S+) for player Dave\n")); // timed out
        }

        [Fact]
        public void DrawingAndGuessingAlternateRoundTheRing()
        {
            string o = FirstGame;
            Assert.Contains("DrawModule/blockTimer/text: Get ready to draw!", o);
            Assert.Contains($"DrawModule/WordToDraw: {Word0}", o);
            Assert.Contains("PleaseWait/PleaseWaitText: 1 / 6", o);
            Assert.Matches(@"Receiving from \w+\n.*Giving to \w+\n.*TurnsRemaining: 6", o);
            Assert.Contains("Received drawing from player Frank", o); // sent when the time ran out
            Assert.Matches(@"(?s)TurnsRemaining: 5\n.*Get ready to guess!", o);
            Assert.Equal(3, Regex.Matches(o, "Prepare Guessing phase").Count);
            Assert.Equal(2, Regex.Matches(o, "Prepare Drawing phase").Count);
        }

        [Fact]
        public void ChainsAreReplayedVotedAndTheirFavouriteDrawingShown()
        {
            string o = Game.Value;
            Assert.Contains($"EndingAvatar/Nick: Player\nChainDGPlayer(Clone)/PresentationModule/EndingAvatar/Word: {Word0}", o);
            Assert.Matches(@"(?s)didn't guess anything! New word:\n[^\n]*NextPlayerGuess: (\w+)\n.*?Title: \w+ drew: \1\n", o);
            Assert.Contains($"VoteBox/InitialWord: {Word0}\nChainDGPlayer(Clone)/PresentationModule/VoteBox/FinalWord: blob", o);
            Assert.Contains("CuratePicture/TitleText: Choose your favourite drawing!", o);
            Assert.Matches(@"Avatar/Nick: \w+\nChainDGPlayer\(Clone\)/CuratePicture/TitleText: Player's favourite drawing:", o);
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
            // Player: vote failed, its pick went to one also picked by another, who has 3
            Assert.Equal("3 2 2 2 1 1", string.Join(" ", Regex.Matches(ending, @"Counter: (\d)").Select(m => m.Groups[1].Value).OrderByDescending(c => c)));
            Assert.Matches(@"Rank: 3\.\n.*Nick: Player\n.*Counter: 1\n", ending);
            Assert.Matches("Honorable Mentions(?s).*Runner Up.*The Winner!", ending);
            Assert.Equal(2, Regex.Matches(o, "Starting Chain Mode").Count);
            Assert.Contains("MenuClicks/Music: Music", Last(o, "Game is ending now"));
        }

        [Fact]
        public void ChatReachesEveryoneKeepsHundredLinesAndTellsOfLeaversAndReturns()
        {
            Play play = new Play();
            play.Run(Start, Chosen, "wait 67", Enter, "type IngameChat.ChatInput early", Enter,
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
            Assert.NotEqual(0, Run("click MenuGameSettings.SetAutoScreenshot 1", Start, Chosen).Item2);
        }
    }
}
