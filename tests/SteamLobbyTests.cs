/*
 * Each test feeds Steam events to the program as script lines. "lobby" lists a lobby with an ID, a
 * name and a language, plus an optional player count and word list. "invite" tries a friend's
 * lobby, and "lobbies" prints the Steam lobbies the program holds. Run sets the Steam name, so the
 * host's label carries it, and it fails the test on any printed error.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>Steam lobbies: counts, public lobbies, the lobby list, private host, joining, the host's lobby data.</summary>
    public class SteamLobbyTests
    {
        /// <summary>
        /// Anna's lobby carries three players and the Animals list. Ben's gives only an ID, a name
        /// and a language, and is shown as 1/16. Public asks for an English public match.
        /// </summary>
        const string Anna = "lobby 76561198000000050 Anna English 3 Animals", Ben = "lobby 76561198000000051 Ben English";
        const string Public = "click SteamLobbyHandler.RequestPublicMatch false English";

        static Play Run(params string[] lines)
        {
            Play play = new Play();
            play.Environment["STEAM_NAME"] = "Hanna";
            play.Run(lines);
            Assert.Empty(play.Errors);
            return play;
        }

        /// <summary>
        /// There are 31 English lobbies, with IDs ending 10 to 40, and one German lobby. The
        /// English counter shows 30+, and the counts appear together only after the progress line
        /// is gone.
        /// </summary>
        [Fact]
        public void LobbyCountsShowTogetherAfterTheProgress()
        {
            Play play = Run(Enumerable.Range(10, 31).Select(i => $"lobby 765611980000000{i} L English")
                .Concat(new[] { "lobby 76561198000000050 G German", "click LobbyCountDisplayManager.ReloadAll", "texts", "wait 1", "texts" }).ToArray());
            Assert.Contains("LobbyCounts/Progress: 9%", play.Output);
            string end = play.After("English/LobbyCount/Counter: 30+");
            Assert.Contains("German/LobbyCount/Counter: 1", end);
            Assert.DoesNotContain("Progress", end);
        }

        /// <summary>
        /// The German lobby never shows for an English search. The log must show a failed
        /// connection with one lobby left to try and the next attempt registering Ben's ID. A later
        /// search finds no open lobby, and confirming the prompt makes the player host under its
        /// Steam name.
        /// </summary>
        [Fact]
        public void PublicJoinMovesOnThenFailedLobbiesAreLeftOutAndThePlayerHosts()
        {
            Play play = Run(Anna, Ben, "lobby 76561198000000052 Gert German", Public, "texts",
                "click LobbyListEntry.Click", "click LobbyListEntry.Click", "wait 1", Public, "texts", "click PromptBox.OkClick", "wait 1", "texts");
            Assert.Contains("LobbyListEntry(Clone)/LobbyName: Ben", play.Output);
            Assert.DoesNotContain("Gert", play.Output);
            Assert.Contains("Public match join failed: Connection failed. Lobbies left to try: 1\nPreferring encrypted.\nRegistered reconnect id 76561198000000051", play.Output);
            Assert.Contains("No open lobby could be found!", play.Output);
            Assert.Contains("Starting as host.", play.Output);
            Assert.Contains("LobbyPlayer(Clone)/Quad/NameLabel: Hanna", play.Output);
        }

        /// <summary>
        /// Ben's lobby appears only after the 20-second wait refreshes the list. Even so, the first
        /// connection, made on OK after that refresh, goes to the clicked Anna entry.
        /// </summary>
        [Fact]
        public void LobbyListShowsRefreshesKeepsTheSelectionAndJoinsOnOk()
        {
            Play play = Run(Anna, Public, "texts", "click LobbyListEntry.Click", Ben, "wait 20", "texts", "click LobbyList.Ok", "texts");
            Assert.Contains("LobbyName: Anna\nLobbyList/Parent/LobbyListEntry(Clone)/PlayerCount: 3/16\nLobbyList/Parent/LobbyListEntry(Clone)/ChosenWordlist: Animals", play.Output);
            Assert.Contains("LobbyName: Ben\nLobbyList/Parent/LobbyListEntry(Clone)/PlayerCount: 1/16", play.Output);
            Assert.Equal(play.Output.IndexOf("Connecting to 76561198000000050"), play.Output.IndexOf("Connecting to"));
            Assert.True(play.Output.IndexOf("Connecting to") > play.Output.LastIndexOf("LobbyName: Ben"));
        }

        /// <summary>
        /// Requesting a private match hosts at once, and Invite opens the overlay for that lobby,
        /// which is listed as private, joinable and owned by the host.
        /// </summary>
        [Fact]
        public void PrivateLobbyIsHostedAndInvitesOpenTheOverlay()
        {
            Play play = Run("click SteamLobbyHandler.RequestPrivateMatch", "wait 1", "click Lobby.Invite", "lobbies");
            Assert.Contains("Starting as host.", play.Output);
            Assert.Contains("Steam overlay: invite 109775240917155841", play.Output);
            Assert.Contains("Steam lobby 109775240917155841 k_ELobbyTypePrivate joinable True owner 76561198000000001", play.Output);
        }

        /// <summary>
        /// Nobody serves a friend's lobby, so the connection fails with a message box. In both
        /// cases, the failed join and the cancelled one, the lobby is left with only its owner.
        /// </summary>
        [Fact]
        public void JoiningAFriendsLobbyFailsAsNobodyServesItAndLeavesTheLobbyAsACancelDoes()
        {
            Play play = Run("invite 76561198000000060", "wait 1", "texts", "invite 76561198000000061", "click WaitBox.CancelClick", "wait 1", "lobbies");
            Assert.Contains("Connecting to 76561198000000060", play.Output);
            Assert.Contains("Boxes/InfoBox(Clone)/Message: Could not connect to game server.", play.Output);
            Assert.Contains("owner 76561198000000060 members 1:", play.Output);
            Assert.Contains("owner 76561198000000061 members 1:", play.Output);
        }

        /// <summary>
        /// Writes an 80-word Animals list into the data folder, so the custom word selector can
        /// pick it.
        /// </summary>
        [Fact]
        public void HostLobbyDataFollowTheLobby()
        {
            Play play = new Play();
            Directory.CreateDirectory(Path.Combine(play.Folder, "Wordlists"));
            File.WriteAllLines(Path.Combine(play.Folder, "Wordlists", "Animals.txt"), Enumerable.Range(0, 80).Select(i => "word" + i));
            play.Environment["STEAM_NAME"] = "Hanna";
            play.Run(Play.HostWithThree, "wait 5", "press Lobby.CustomWordSelector", "click CustomWordEntry.Click", "click CustomWordLoader.Ok",
                "click LockLobby.ClickLobby", "lobbies", "click LockLobby.ClickLobby", "press Lobby.ReadyButton", "send 76561198000000002 CmdReady true",
                "send 76561198000000003 CmdReady true", "send 76561198000000004 CmdReady true", "hold 76561198000000002", "wait 7", "lobbies",
                "send 76561198000000002 CmdSendStartInfo 76561198000000002",
                "key Escape down", "key Escape up", "click QuitOrLobbyBox.ReturnLobbyClick", "wait 1", "lobbies");
            Assert.Empty(play.Errors);
            // After finds the last lobbyKey=. Skipping its 9 characters and taking 36 gives the
            // key, which both lobby listings must share.
            string key = play.After("lobbyKey=").Substring(9, 36);
            // While the lobby is locked its data show open=0 and four players. After the game
            // returns to the lobby, a new Steam lobby carries the same key with open=1.
            Assert.Contains($"155841 k_ELobbyTypePublic joinable True owner 76561198000000001 members 4: lobbyKey={key}, name=Hanna's game, language=English, open=0, wordlist=Animals, players=4", play.Output);
            Assert.Contains("155841 k_ELobbyTypePublic joinable False owner 76561198000000002 members 1:", play.Output); // the slow one's game has not left it yet
            Assert.Contains($"155842 k_ELobbyTypePublic joinable True owner 76561198000000001 members 4: lobbyKey={key}, name=Hanna's game, language=English, open=1, wordlist=Animals", play.Output);
        }
    }
}
