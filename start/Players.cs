using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Mirror;
using Steamworks;
using UnityEngine.SceneManagement;

namespace Start
{
    /// <summary>
    /// The other players, simulated in this process: one joins the hosted game through the transport
    /// with its Steam ID as address, its machine sends its commands to its object on the server, its
    /// connection drops; another Steam user opens a lobby.
    /// </summary>
    public static class Players
    {
        public static void Run(string[] words)
        {
            switch (words[0])
            {
                case "join":
                    Join(ulong.Parse(words[1]), string.Join(' ', words.Skip(2)));
                    break;
                case "leave":
                    Connection(ulong.Parse(words[1])).Disconnect();
                    break;
                case "send":
                    if (!Send(Connection(ulong.Parse(words[1])), words[2], words.Skip(3).ToArray()))
                    {
                        Console.WriteLine($"Error: {words[2]} not delivered");
                    }
                    break;
                case "hold":
                    held.Add(words[1]);
                    break;
                case "lobby":
                    SteamStandIn.AddLobby(ulong.Parse(words[1]), true, "name=" + words[2], "language=" + words[3], "open=1", "lobbyKey=" + words[1],
                        "players=" + (words.Length > 4 ? words[4] : "1"), "wordlist=" + string.Join(' ', words.Skip(5)));
                    break;
                case "invite":
                    SteamStandIn.AcceptInvite(SteamStandIn.AddLobby(ulong.Parse(words[1]), false).m_SteamID, ulong.Parse(words[1]));
                    break;
                case "lobbies":
                    foreach (SteamStandIn.Lobby l in SteamStandIn.Lobbies)
                    {
                        Console.WriteLine($"Steam lobby {l.Id} {l.Type} joinable {l.Joinable} owner {l.Owner} members {l.Members.Count}: {string.Join(", ", l.Data.Select(d => d.Key + "=" + d.Value))}");
                    }
                    break;
                default:
                    throw new ArgumentException($"Unknown command {words[0]}; try help");
            }
        }

        static readonly Dictionary<string, string> nicks = new Dictionary<string, string>();
        static readonly HashSet<string> held = new HashSet<string>();

        /// <summary>
        /// What a simulated player's machine does by itself, from the next frame on: when its lobby
        /// scene starts, the requests of that scene's OnStartClient and its vote with a fresh
        /// machine's settings; when its object is spawned, its Steam ID and nick in the lobby (and,
        /// when it is in no Steam lobby, a request for the game's), its Steam ID in a game, where its
        /// game also leaves the Steam lobby, as it does when its connection ends. Told to join the
        /// game's Steam lobby (TargetJoinLobby), it joins it.
        /// </summary>
        public static void Listen()
        {
            NetworkServer.RemoteSceneSpawned += conn =>
            {
                if (nicks.ContainsKey(conn.address) && SceneManager.GetActiveScene().name == "Lobby")
                {
                    NextFrame(conn, () =>
                    {
                        Send(conn, "CmdRequestState");
                        Send(conn, "CmdRequestList");
                        Send(conn, "CmdVote", conn.address, "Normal", "Single", "false", "Normal");
                    });
                }
            };
            NetworkServer.RemotePlayerSpawned += (conn, identity) =>
            {
                if (nicks.TryGetValue(conn.address, out string nick) && !held.Remove(conn.address))
                {
                    bool inLobby = identity.GetComponent<LobbyPlayerInfo>() != null;
                    NextFrame(conn, () =>
                    {
                        Send(conn, inLobby ? "CmdJoined" : "CmdSendStartInfo", inLobby ? new[] { conn.address, nick } : new[] { conn.address });
                        if (!inLobby)
                        {
                            LeaveSteamLobby(conn);
                        }
                        else if (!SteamStandIn.Lobbies.Any(l => l.Members.Contains(User(conn))))
                        {
                            NetworkServer.DeliverCommand(conn, "CmdRequestLobby", _ => new object[] { identity });
                        }
                    });
                }
            };
            NetworkServer.RemoteTargetRpc += (conn, method, values) =>
            {
                if (method == "TargetJoinLobby")
                {
                    NextFrame(conn, () => JoinSteamLobby(conn, (ulong)values[1]));
                }
            };
            NetworkServer.RemoteDisconnected += LeaveSteamLobby;
        }

        /// <summary>Another machine's message reaches the server no sooner than the next frame, and not once its connection is gone.</summary>
        static void NextFrame(NetworkConnection conn, Action act) => NetworkManager.singleton.StartCoroutine(After(conn, act));

        static IEnumerator After(NetworkConnection conn, Action act)
        {
            yield return null;
            if (NetworkServer.connections.ContainsValue(conn))
            {
                act();
            }
        }

        static CSteamID User(NetworkConnection conn) => new CSteamID(ulong.Parse(conn.address));

        static void LeaveSteamLobby(NetworkConnection conn)
        {
            foreach (SteamStandIn.Lobby lobby in SteamStandIn.Lobbies.ToList())
            {
                SteamStandIn.RemoveMember(lobby.Id.m_SteamID, User(conn).m_SteamID);
            }
        }

        /// <summary>Its SteamLobbyHandler.SilentLobbyJoin: a lobby it is not in yet, leaving the one it is in.</summary>
        static void JoinSteamLobby(NetworkConnection conn, ulong lobby)
        {
            if (SteamStandIn.FindLobby(lobby)?.Members.Contains(User(conn)) == false)
            {
                LeaveSteamLobby(conn);
                SteamStandIn.AddMember(lobby, User(conn).m_SteamID);
            }
        }

        /// <summary>A command from that player's machine, its words turned into the command's parameters.</summary>
        static bool Send(NetworkConnection conn, string command, params string[] words) =>
            NetworkServer.DeliverCommand(conn, command, parameters => Commands.Arguments(parameters, words));

        static void Join(ulong steamId, string nick)
        {
            nicks[steamId.ToString()] = nick;
            if (SteamLobbyHandler.Instance.CurrentLobby != CSteamID.Nil)
            {
                SteamStandIn.AddMember(SteamLobbyHandler.Instance.CurrentLobby.m_SteamID, steamId);
            }
            _ = NetworkManager.singleton.transport.RemoteConnect(steamId.ToString()) ?? throw new InvalidOperationException("No game is hosted");
        }

        static NetworkConnection Connection(ulong steamId) =>
            NetworkServer.connections.Values.LastOrDefault(c => c.address == steamId.ToString())
            ?? throw new ArgumentException($"No connection from {steamId}");
    }
}
