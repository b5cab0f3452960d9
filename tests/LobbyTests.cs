/*
 * Drives a host with three simulated players (Bob, Carol and Dave below) through lobby scripts run
 * by Play and checks the printed output: the roster with its colours, avatars and name rows, the
 * ready countdown, the override keys for small games, chat, lock, kick and leave. Most tests run
 * one script and then search its output; some read a shown value, some the Steam lobby lines
 * printed by "lobbies".
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>The lobby with the host and simulated players: roster, colours, ready and countdown, chat, lock, kick, leave.</summary>
    public class LobbyTests
    {
        const string Bob = "76561198000000002", Carol = "76561198000000003", Dave = "76561198000000004";

        /// <summary>
        /// Matches whole lines of the form "spec: value", with spec escaped, and returns the last
        /// one, so a value shown more than once gives its latest state.
        /// </summary>
        static string Value(Play play, string spec) => Regex.Matches(play.Output, "^" + Regex.Escape(spec) + ": (.*)$", RegexOptions.Multiline).Last().Groups[1].Value;

        [Fact]
        public void JoinersGetOwnColourAvatarAndRowAndLeaversFreeThem()
        {
            Play play = new Play();
            // Eve's join makes five players; the colours, avatars and fallback id are shown before
            // and after Bob leaves.
            play.Run(Play.HostWithThree, "join 76561198000000005 EveWithAVeryLongName", "wait 0.5",
                "show LobbyPlayerInfo.1.Color", "show LobbyPlayerInfo.TakenColors", "show LobbyPlayerInfo.TakenAvatars", "show LobbyPlayerInfo.FallbackID", "texts",
                $"leave {Bob}", "wait 0.5", "show LobbyPlayerInfo.TakenColors", "show LobbyPlayerInfo.TakenAvatars", "show LobbyPlayerInfo.FallbackID", "texts");
            Assert.Empty(play.Errors);
            string bobs = Value(play, "LobbyPlayerInfo.1.Color");
            string[] colours = play.Output.Split('\n').Where(l => l.StartsWith("LobbyPlayerInfo.TakenColors: ")).ToArray();
            // Five players hold five different colours.
            Assert.Equal(5, colours[0].Split(", ").Distinct().Count());
            Assert.Contains(bobs, colours[0]);
            // Bob's colour is free again once he has left, leaving four taken.
            Assert.DoesNotContain(bobs, colours[1]);
            Assert.Equal(4, colours[1].Split(", ").Length);
            Assert.Equal(4, Value(play, "LobbyPlayerInfo.TakenAvatars").Split(", ").Distinct().Count());
            Assert.Contains($"LobbyPlayerInfo.FallbackID: {Bob}", play.Output);
            // With Bob gone the fallback id moves to Carol.
            Assert.Equal(Carol, Value(play, "LobbyPlayerInfo.FallbackID"));
            // Eve's name is cut to its first 12 characters, EveWithAVery, in the nine-panel layout
            // used with five players; after Bob leaves, the four-player quad layout is back.
            Assert.Contains("NinePanel/Nine/LobbyPlayer(Clone)/Nine/NameLabel: EveWithAVery\n", play.Output);
            Assert.Contains("EveWithAVery joined.", play.Output);
            Assert.Contains("Bob left.", play.After("TakenAvatars"));
            Assert.Contains("QuadPanel/Quad/LobbyPlayer(Clone)/Quad/NameLabel: Carol", play.After("TakenAvatars"));
        }

        [Fact]
        public void ColourButtonGivesTheNextFreeColour()
        {
            Play play = new Play();
            play.Run(Play.HostWithThree, "show LobbyPlayerInfo.0.Color", "show LobbyPlayerInfo.TakenColors",
                "click LobbyPlayerInfo.OnColorButtonClicked", "show LobbyPlayerInfo.0.Color");
            var all = GlobalVars.PlayerColors.Select(c => c.ToString()).ToList();
            string[] taken = Value(play, "LobbyPlayerInfo.TakenColors").Split(", ");
            // Index of the host's colour before the click, from the first line it was shown on.
            int own = all.IndexOf(play.Output.Split('\n').First(l => l.StartsWith("LobbyPlayerInfo.0.Color")).Split(": ")[1]);
            // Walks forward from that index and wraps round, taking the first colour no one holds;
            // with eight colours and the host at 6 it checks 7, then 0, 1 and so on.
            string next = Enumerable.Range(1, all.Count).Select(i => all[(own + i) % all.Count]).First(c => !taken.Contains(c));
            Assert.Equal(next, Value(play, "LobbyPlayerInfo.0.Color"));
        }

        [Fact]
        public void AllReadyCountsDownAndStartsAndAnUnreadyStopsIt()
        {
            Play play = new Play();
            // All four ready; partway through the countdown Carol unreadies and readies again, and
            // Dave is held so his game sends its start info last.
            play.Run(Play.HostWithThree, $"send {Bob} CmdReady true", $"send {Carol} CmdReady true", $"send {Dave} CmdReady true",
                "click LobbyPlayerInfo.OnReadyClicked", "wait 2.5", "lobbies", $"send {Carol} CmdReady false", "lobbies", "wait 4",
                "show LobbyChat.ChatText.text.text", $"send {Carol} CmdReady true", $"hold {Dave}", "wait 5.5", "lobbies", $"send {Dave} CmdSendStartInfo {Dave}");
            Assert.Empty(play.Errors);
            // The lobby is closed during the countdown and open again after Carol's unready; the
            // chat ends at "Game starting in 3..", where the countdown stopped.
            Assert.Matches("open=0(.|\n)*open=1(.|\n)*Game starting in 3..\n\n", play.Output);
            // Only the output before "Let's go." is searched, so the later countdown cannot hide a
            // missed stop.
            Assert.DoesNotContain("Game starting in 2..", play.Output.Substring(0, play.Output.IndexOf("Let's go.")));
            Assert.Contains($"joinable False owner {Dave} members 1:", play.After("lobbies")); // the others' games left it, the slow one's not yet
            // All four players register with the started game.
            Assert.Equal(4, Regex.Matches(play.After("Let's go."), "Attempting to register player").Count);
            Assert.Contains("Starting Chain Mode", play.Output);
        }

        [Fact]
        public void FewerThanFourStartOnlyWithTheOverrideKeysAlsoAfterALeftGame()
        {
            Play play = new Play();
            // A four-player game is started and left to the lobby; a new public lobby with three
            // players readied does not start in six seconds, but M, K and J held together while
            // the host readies again do.
            play.Run(Play.HostWithThree, $"send {Bob} CmdReady true", $"send {Carol} CmdReady true", $"send {Dave} CmdReady true",
                "click LobbyPlayerInfo.OnReadyClicked", "wait 7", "key Escape down", "key Escape up", "click QuitOrLobbyBox.OkClick", "wait 1",
                "click SteamLobbyHandler.RequestPublicMatch true English", "wait 1", $"join {Bob} Bob", $"join {Carol} Carol",
                $"send {Bob} CmdReady true", $"send {Carol} CmdReady true", "click LobbyPlayerInfo.OnReadyClicked", "wait 6",
                "click LobbyPlayerInfo.OnReadyClicked", "key M", "key K", "key J", "key M up", "click LobbyPlayerInfo.OnReadyClicked", "wait 6");
            Assert.Empty(play.Errors);
            // The output from "Starting as host" on, so the first, four-player game is left out.
            string again = play.After("Starting as host");
            Assert.DoesNotContain("Let's go.", again.Substring(0, again.IndexOf("Debug override")));
            Assert.Contains("Let's go.", play.After("Debug override"));
        }

        [Fact]
        public void ChatReachesEveryoneFoldedAndFiltered()
        {
            Play play = new Play();
            // The STEAM_CHINA variable is set for this run only.
            play.Environment["STEAM_CHINA"] = "1";
            play.Run(Play.HostWithThree, "type LobbyChat.ChatInput   hello  \t there   ", "click LobbyChat.Chat", $"send {Bob} CmdChat hi all",
                "show LobbyChat.ChatText.text.text");
            Assert.Empty(play.Errors);
            // Runs of spaces and the tab fold to one space and the ends are trimmed.
            Assert.Contains("<b>Player</b>: hello there\n<b>Bob</b>: hi all\n", play.Output);
        }

        [Fact]
        public void LockKeepsTheLobbyClosedThroughReadyingAndUnlockReopensIt()
        {
            Play play = new Play();
            // Lock, ready, then unlock, each followed by a Steam lobby listing; after Bob leaves,
            // a last listing shows the player count.
            play.Run(Play.HostWithThree, "click LockLobby.ClickLobby", "show LockLobby.ButtonImage.sprite", "lobbies",
                "click LobbyPlayerInfo.OnReadyClicked", "lobbies", "click LockLobby.ClickLobby", "show LockLobby.ButtonImage.sprite", "lobbies",
                $"leave {Bob}", "wait 5.5", "lobbies");
            // The lobby stays closed both after locking and after the host readies, and opens only
            // after unlocking.
            Assert.Matches("sprite: Locked\nSteam lobby \\d+ .* open=0,.*\nSteam lobby \\d+ .* open=0,(.|\n)*sprite: Unlocked\n(.|\n)*Steam lobby \\d+ .* open=1,", play.Output);
            Assert.Equal("3", Regex.Matches(play.Output, @"players=(\d+)").Last().Groups[1].Value); // the host's poll goes on after its ready
        }

        [Fact]
        public void KickDropsThePlayerAfterHalfASecond()
        {
            Play play = new Play();
            // Kick buttons show on Carol's row, the prompt opens, and the player list is counted
            // at 0.3 and 0.6 seconds after the kick.
            play.Run(Play.HostWithThree, "show LobbyPlayerInfo.2.KickButtons.0.activeSelf", "click LobbyPlayerInfo.2.Kick", "show Lobby.KickPrompt.activeSelf",
                "click Lobby.Kick", "wait 0.3", "show LobbyPlayerList.Players.Count", "wait 0.3", "show LobbyPlayerList.Players.Count", "show KickInfo.Kicked", "lobbies", "texts");
            Assert.Empty(play.Errors);
            // Carol is still listed at 0.3 seconds and gone by 0.6.
            Assert.Contains("KickButtons.0.activeSelf: True\nLobby.KickPrompt.activeSelf: True\nLobbyPlayerList.Players.Count: 4\nLobbyPlayerList.Players.Count: 3\nKickInfo.Kicked: False\n", play.Output);
            Assert.Contains("members 3:", play.Output); // the kicked player's game left the Steam lobby
            Assert.Contains("Carol left.", play.Output);
        }

        [Fact]
        public void LeaveAsksThenGoesToTheMenuWithoutError()
        {
            Play play = new Play();
            // Leave asks first; OK goes to the menu, and the Steam lobbies are listed afterward.
            play.Run(Play.HostWithThree, "click Lobby.ClickDisconnect", "texts", "click PromptBox.OkClick", "wait 1", "texts", "lobbies");
            Assert.Empty(play.Errors);
            Assert.Contains("Messagebox: Do you really want\nto leave the lobby?", play.Output);
            Assert.Contains("MenuClicks/Music: Music", play.After("Cleaning up"));
            // No info box opened, so leaving raised no error message.
            Assert.DoesNotContain("Boxes/InfoBox", play.Output);
            Assert.DoesNotContain("Fallback ID", play.Output);
            Assert.DoesNotContain("Steam lobby ", play.After("Cleaning up")); // the others' games left it with the host
        }
    }
}
