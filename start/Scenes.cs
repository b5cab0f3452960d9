/*
 * Builds the game's prefabs and the contents of its four scenes in code, then hands each finished
 * tree to Fill. Register first passes BuildPrefabs to EngineLoop.BuildAssets, then registers one
 * builder per scene name. Each builder puts root objects into the active scene, wires the
 * references between them and the prefabs, and then fills every root through FillScene. The prefab
 * roots live in static fields that BuildPrefabs sets and the scene builders only read, so scene
 * building depends on those prefabs already being built. Put creates the objects, and Set writes
 * fields that are not reachable directly, using reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mirror;
using Mirror.FizzySteam;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Start
{
    /// <summary>
    /// The four scenes and the prefabs, as the saved scenes would hold them. Each states only what
    /// the fill (Fill) cannot guess: which components sit together on one object, the length of an
    /// array that a job indexes, a reference to a prefab or between two scene objects, a value or an
    /// active state the scene would set. Build order is wake order.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Prefab roots, each written once by BuildPrefabs and read by the scene builders. They
        /// stay null until EngineLoop runs BuildPrefabs, so a scene built before then would wire
        /// null prefabs.
        /// </summary>
        static GameObject roomPlayer, syncPlayer, chainPlayer, lobbyListEntry, ingameListEntry, chatLine, wordListEntry, endingPlayer, divider;
        static GameObject line, disc, thickLine, thickDisc, thinLine, thinDisc;
        static GameObject infoBox, promptBox, leaveBox, waitBox;

        /// <summary>
        /// Scene builders are registered as delegates and only run when their scene loads. Menu is
        /// registered first. The two game scenes share Game&lt;T&gt; and differ only in the
        /// RoundManager type they put.
        /// </summary>
        public static void Register()
        {
            EngineLoop.BuildAssets(BuildPrefabs);
            SceneManager.RegisterScene("Menu", Menu);
            SceneManager.RegisterScene("Lobby", Lobby);
            SceneManager.RegisterScene("SyncMode", () => Game<SyncRoundManager>());
            SceneManager.RegisterScene("ChainMode", () => Game<ChainRoundManager>());
        }

        #region Building blocks

        /// <summary>An object carrying T (and the other components, added first), under parent.</summary>
        static T Put<T>(Component parent, string name, bool active = true, params Type[] with) where T : Component
        {
            // Passing false as SetParent's second argument keeps the new object's local transform
            // values as they are, instead of preserving a world position.
            GameObject g = new GameObject(name);
            g.transform.SetParent(parent == null ? null : parent.transform, false);
            // The extra components go on before T, so a T that sits on another component finds it
            // already there (for example, TranslateText on its TextMeshProUGUI in Label).
            foreach (Type t in with)
            {
                g.AddComponent(t);
            }
            // For Transform or RectTransform, nothing is added: the object's own transform is
            // returned. This is how plain container objects are made.
            T c = typeof(T) == typeof(RectTransform) || typeof(T) == typeof(Transform) ? (T)(Component)g.transform : g.AddComponent<T>();
            // The active state is applied last, so an object built with active false is switched
            // off with all its components already in place.
            g.SetActive(active);
            return c;
        }

        /// <summary>Sets a serialized field (or a [field: SerializeField] property) by name.</summary>
        static void Set(object target, string field, object value)
        {
            // Both public and non-public instance fields are searched, because the targets are
            // mostly private serialized fields.
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // The search climbs from the runtime type through every base type. It uses
            // DeclaredOnly at each level, because a private field declared in a base class is not
            // returned by GetField on the derived type.
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                // If no plain field has the name, it tries the backing field that a [field:
                // SerializeField] auto-property keeps under that name.
                FieldInfo f = t.GetField(field, all | BindingFlags.DeclaredOnly) ?? t.GetField($"<{field}>k__BackingField", all | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    f.SetValue(target, value);
                    return;
                }
            }
            // If no level of the hierarchy has either field, it throws, naming the runtime type. A
            // misspelt field name therefore stops the build instead of being silently skipped.
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>
        /// Makes count new assets named after name plus their index: Assets&lt;Sprite&gt;("Face",
        /// 4) gives Face0, Face1, Face2 and Face3. A count of 0 gives an empty array.
        /// </summary>
        static T[] Assets<T>(string name, int count) where T : UnityEngine.Object, new() =>
            Enumerable.Range(0, count).Select(i => new T { name = $"{name}{i}" }).ToArray();

        /// <summary>
        /// Fills the whole tree under root and returns its GameObject, so a prefab can be wired,
        /// filled and stored in a single expression.
        /// </summary>
        static GameObject Filled(Component root)
        {
            Fill.Tree(root.gameObject);
            return root.gameObject;
        }

        /// <summary>Texts whose words come from the active language (TranslateText).</summary>
        static GameObject Label(Component parent, TranslateText.TranslateKey key)
        {
            // The object is named after the key, and the TextMeshProUGUI is added before the
            // TranslateText.
            TranslateText text = Put<TranslateText>(parent, key.ToString(), true, typeof(TextMeshProUGUI));
            text.TranslationKey = key;
            return text.gameObject;
        }

        /// <summary>A prompt (TypeWordPrompt, AcceptCustomWordPrompt) with its text inside its Prompt, which closes it.</summary>
        static T Prompt<T>(Component parent, string name) where T : Component
        {
            // The inner object named Prompt is a child of the prompt component. Callers switch it
            // off only after the fill.
            T prompt = Put<T>(parent, name);
            RectTransform inner = Put<RectTransform>(prompt, "Prompt");
            // Both fields are written through Set, by name, instead of being assigned directly.
            Set(prompt, "Prompt", inner.gameObject);
            Set(prompt, "PromptText", Put<TextMeshProUGUI>(inner, "PromptText"));
            return prompt;
        }

        #endregion

        #region Prefabs

        /// <summary>
        /// Boxes and list entries are built first and the draw shapes next. The three players come
        /// last, each built by its own helper.
        /// </summary>
        static void BuildPrefabs()
        {
            infoBox = Filled(Put<InfoBox>(null, "InfoBox"));
            promptBox = Filled(Put<PromptBox>(null, "PromptBox"));
            leaveBox = Filled(Put<QuitOrLobbyBox>(null, "LeaveReturnLobbyBox"));
            waitBox = Filled(Put<WaitBox>(null, "WaitBox"));

            lobbyListEntry = Filled(Put<LobbyListEntry>(null, "LobbyListEntry"));
            // The entry's BG is switched off after the fill, which has given it an object to
            // switch off.
            lobbyListEntry.GetComponent<LobbyListEntry>().BG.enabled = false;
            ingameListEntry = Filled(Put<IngamePlayerListEntry>(null, "IngamePlayerListEntry"));
            chatLine = Filled(Put<ChatLine>(null, "ChatLine"));
            // The Image is added before CustomWordEntry, and the Trigger child is put in before
            // the fill runs over the entry.
            CustomWordEntry entry = Put<CustomWordEntry>(null, "CustomWordEntry", true, typeof(Image));
            Put<EventTrigger>(entry, "Trigger");
            wordListEntry = Filled(entry);
            // The divider is used as it is put: it is never passed through Fill.
            divider = Put<TextMeshProUGUI>(null, "Divider").gameObject;
            EndingPlayer ending = Put<EndingPlayer>(null, "EndingPlayer");
            // Ten trophies at most, one applause clip, and a bare Trophy object with no components
            // of its own.
            ending.MaxTrophys = 10;
            ending.clips = Assets<AudioClip>("Applause", 1);
            ending.Trophy = new GameObject("Trophy");
            endingPlayer = Filled(ending);

            (line, disc) = DrawElements("Line", "Disc");
            (thickLine, thickDisc) = DrawElements("ThickLine", "ThickDisc");
            (thinLine, thinDisc) = DrawElements("ThinLine", "ThinDisc");

            roomPlayer = RoomPlayer();
            syncPlayer = SyncPlayer();
            chainPlayer = ChainPlayer();
        }

        /// <summary>
        /// Builds one line prefab and one disc prefab with identical setup. BuildPrefabs calls it
        /// three times to get the normal, thick and thin pairs.
        /// </summary>
        static (GameObject, GameObject) DrawElements(string lineName, string discName)
        {
            GameObject Element<T>(string name) where T : Component
            {
                // DrawElementProps is added before the shape component.
                T shape = Put<T>(null, name, true, typeof(DrawElementProps));
                // The fade component is present but disabled, so it does nothing until something
                // enables it.
                shape.gameObject.AddComponent<FadeOutDrawElement>().enabled = false;
                return Filled(shape);
            }
            return (Element<Shapes.Polyline>(lineName), Element<Shapes.Disc>(discName));
        }

        /// <summary>The room player: one representation per grid size, each with its own labels and buttons.</summary>
        static GameObject RoomPlayer()
        {
            // Each representation is built in the loop, and its parts are appended to the lists in
            // the same pass. Index i of every array therefore belongs to representation i: 0 is
            // Quad, 1 is Nine and 2 is Sixteen.
            LobbyPlayerInfo info = Put<LobbyPlayerInfo>(null, "LobbyPlayer", true, typeof(NetworkIdentity));
            List<GameObject> representations = new List<GameObject>(), colorButtons = new List<GameObject>(), crowns = new List<GameObject>(),
                kicks = new List<GameObject>(), ready = new List<GameObject>();
            List<TextMeshProUGUI> names = new List<TextMeshProUGUI>();
            List<Image> avatars = new List<Image>();
            foreach (string size in new[] { "Quad", "Nine", "Sixteen" })
            {
                RectTransform rep = Put<RectTransform>(info, size);
                representations.Add(rep.gameObject);
                names.Add(Put<TextMeshProUGUI>(rep, "NameLabel"));
                avatars.Add(Put<Image>(rep, "PlayerAvatar"));
                colorButtons.Add(Put<Image>(rep, "ColorButton", true, typeof(Button)).gameObject);
                // The crown, the kick button and the ready image are created inactive in every
                // representation.
                crowns.Add(Put<RectTransform>(rep, "Crown", false).gameObject);
                kicks.Add(Put<Button>(rep, "KickButton", false).gameObject);
                ready.Add(Put<ScaleAppear>(rep, "ReadyImage", false, typeof(Image)).gameObject);
            }
            info.Representations = representations.ToArray();
            info.NameLabels = names.ToArray();
            info.PlayerAvatars = avatars.ToArray();
            info.ColorButton = colorButtons.ToArray();
            info.Crowns = crowns.ToArray();
            info.KickButtons = kicks.ToArray();
            info.PlayerReadyImages = ready.ToArray();
            return Filled(info);
        }

        static ChooseWordModule ChooseWords(Component parent)
        {
            // The module starts inactive, and its buttons are put under it.
            ChooseWordModule module = Put<ChooseWordModule>(parent, "ChooseWordModule", false);
            module.Buttons = Enumerable.Range(0, 3).Select(i => Put<ChooseWordButton>(module, $"Word{i}")).ToArray();
            // Each button's Index equals its position in Buttons, so Word0 is 0 and Word2 is 2.
            for (int i = 0; i < 3; i++)
            {
                module.Buttons[i].Index = (byte)i;
            }
            Set(module, "bgmSource", Put<DGAudioSource>(parent, "ChooseWordBGM")); // beside the module, which is off until a choice
            // The source is marked as BGM, the same setting given to the players' own BGM sources.
            module.bgmSource.AudioSourceType = AudioType.BGM;
            return module;
        }

        /// <summary>The drawing board's colour tools: a selector per tone and a button per palette colour.</summary>
        static void DrawTools(DrawModule module)
        {
            // Three tone selectors. The cast gives selector i the ColorTone whose value is i, for
            // i from 0 to 2.
            module.ToColorSelectors = Enumerable.Range(0, 3).Select(i => Put<ColorImageWithTone>(module, $"ToneSelector{i}", true, typeof(Image))).ToArray();
            for (int i = 0; i < 3; i++)
            {
                module.ToColorSelectors[i].Tone = (GlobalVars.ColorTone)i;
            }
            RectTransform palette = Put<RectTransform>(module, "ColorSelector");
            module.ColorSelector = palette.gameObject;
            // One button per DrawColor value, each named with the value's ToString and placed
            // under the ColorSelector palette object.
            module.ColorSelectButtons = Enum.GetValues(typeof(GlobalVars.DrawColor)).Cast<GlobalVars.DrawColor>()
                .Select(c => Put<ColorSelectButton>(palette, c.ToString(), true, typeof(Image), typeof(Button))).ToArray();
            foreach (ColorSelectButton button in module.ColorSelectButtons)
            {
                // Each button's Color is read back by parsing its own object name, which relies on
                // the button having been named from that same enum value.
                button.Color = Enum.Parse<GlobalVars.DrawColor>(button.gameObject.name);
            }
        }

        static void Player(DGPlayer player)
        {
            // Canvas and GamePause go directly on the player's root object.
            player.gameObject.AddComponent<Canvas>();
            GamePause pause = player.gameObject.AddComponent<GamePause>();
            // pause sits on the player's object, so this fills the player's whole tree. After the
            // fill BlockScreen has an object, and it is switched off.
            Filled(pause).GetComponent<GamePause>().BlockScreen.SetActive(false);
        }

        static GameObject SyncPlayer()
        {
            SyncDGPlayer player = Put<SyncDGPlayer>(null, "SyncDGPlayer", true, typeof(NetworkIdentity));
            RectTransform ui = Put<RectTransform>(player, "UI");
            // Everything the sync player shows is built under this UI child.
            player.UI = ui.gameObject;
            player.DrawModule = Put<SyncDrawModule>(ui, "DrawModule");
            player.DrawModule.PenStrokes = Assets<AudioClip>("PenStroke", 1);
            player.DrawModule.DrawUI = Put<RectTransform>(player.DrawModule, "DrawUI").gameObject;
            // WordToDraw is placed under DrawUI, not directly under the module.
            player.DrawModule.WordToDraw = Put<TextMeshProUGUI>(player.DrawModule.DrawUI.transform, "WordToDraw");
            DrawTools(player.DrawModule);
            player.ChooseWordModule = ChooseWords(ui);
            player.GuessModule = Put<SyncGuessModule>(ui, "GuessModule");
            player.GuessModule.InputField = Put<TMP_InputField>(player.GuessModule, "InputField").gameObject;
            player.TypeWordPrompt = Prompt<TypeWordPrompt>(ui, "TypeWordPrompt");
            player.InfoSection = Put<InfoSection>(ui, "InfoSection");
            (player.InfoSection.BasePlayerColor, player.InfoSection.CorrectPlayerColor) = (Color.white, new Color(0, 0.6f, 0));
            player.Timer = Put<Timer>(ui, "Timer");
            player.BG = Put<Image>(ui, "BG");
            player.RevealWordText = Put<TextMeshProUGUI>(Put<RectTransform>(ui, "WordReveal"), "RevealWordText");
            // WordReveal is not built on its own: it is the parent that was created to hold
            // RevealWordText.
            player.WordReveal = player.RevealWordText.transform.parent.gameObject;
            player.BGMSource = Put<DGAudioSource>(player, "BGMSource");
            player.BGMSource.AudioSourceType = AudioType.BGM;
            Player(player);
            Filled(player);
            // The prompt's inner object and the word reveal are switched off only after the player
            // has been filled.
            player.TypeWordPrompt.Prompt.SetActive(false);
            player.WordReveal.SetActive(false);
            return player.gameObject;
        }

        static GameObject ChainPlayer()
        {
            // The chain player builds its modules under the root, most of them inactive: Chat,
            // DrawModule, GuessModule, PresentationModule and CuratePicture.
            ChainDGPlayer player = Put<ChainDGPlayer>(null, "ChainDGPlayer", true, typeof(NetworkIdentity));
            RectTransform general = Put<RectTransform>(player, "General");
            player.General = general.gameObject;
            player.LeftNeighbour = Put<NeighbourTextRemoveAnimation>(general, "LeftNeighbour");
            player.RightNeighbour = Put<NeighbourTextRemoveAnimation>(general, "RightNeighbour");
            player.TurnsRemaining = Put<TextMeshProUGUI>(general, "TurnsRemaining");
            player.Chat = Put<Canvas>(player, "Chat", false);
            player.IngameChat = Put<IngameChat>(player.Chat, "IngameChat");
            // The chat's line template is the ChatLine prefab built earlier in BuildPrefabs.
            player.IngameChat.ChatText = chatLine;
            player.DrawModule = Put<ChainDrawModule>(player, "DrawModule", false);
            DrawTools(player.DrawModule);
            player.GuessModule = Put<ChainGuessModule>(player, "GuessModule", false);
            player.PresentationModule = Put<PresentationModule>(player, "PresentationModule", false, typeof(DGAudioSource));
            player.PresentationModule.PenStrokes = Assets<AudioClip>("PenStroke", 1);
            player.PresentationModule.EndingAvatar = Put<SummaryAvatar>(player.PresentationModule, "EndingAvatar", true, typeof(DGAudioSource));
            VoteBox vote = Put<VoteBox>(player.PresentationModule, "VoteBox", false);
            player.PresentationModule.VoteBox = vote;
            // The Success and Fail marks are each filled on their own as soon as they are put.
            vote.Success = Filled(Put<ScaleAppear>(vote, "Success", false));
            vote.Fail = Filled(Put<ScaleAppear>(vote, "Fail", false));
            // The order of names is the order of the array: Yes, No, Accept.
            vote.Buttons = new[] { "Yes", "No", "Accept" }.Select(n => Put<Button>(vote, n).gameObject).ToArray();
            player.CuratePicture = Put<CuratePicture>(player, "CuratePicture", false);
            player.CuratePicture.Avatar = Put<SummaryAvatar>(player.CuratePicture, "Avatar", true, typeof(DGAudioSource));
            // The order of names is the order of the array: Left, Right, Choose.
            player.CuratePicture.Buttons = new[] { "Left", "Right", "Choose" }.Select(n => Put<Button>(player.CuratePicture, n).gameObject).ToArray();
            // The player and the presentation module both refer to the same CuratePicture object.
            player.PresentationModule.CuratePicture = player.CuratePicture;
            player.ChooseWordModule = ChooseWords(player);
            RectTransform wait = Put<RectTransform>(player, "PleaseWait", false);
            (player.PleaseWait, player.PleaseWaitText) = (wait.gameObject, Put<TextMeshProUGUI>(wait, "PleaseWaitText"));
            player.ScreenShotText = Put<TextFade>(player, "ScreenShotText");
            // The screenshot text is the TextMeshProUGUI that Label put, with its words taken from
            // the SaveScreenshot key.
            player.ScreenShotText.Text = Label(player.ScreenShotText, TranslateText.TranslateKey.SaveScreenshot).GetComponent<TextMeshProUGUI>();
            player.TypeWordPrompt = Prompt<TypeWordPrompt>(player, "TypeWordPrompt");
            player.AcceptWordPrompt = Prompt<AcceptCustomWordPrompt>(player, "AcceptWordPrompt");
            player.bgmSource = Put<DGAudioSource>(player, "bgmSource");
            player.bgmSource.AudioSourceType = AudioType.BGM;
            Player(player);
            Filled(player);
            // Both prompts' inner objects and the wait notice start switched off, set only after
            // the fill.
            player.TypeWordPrompt.Prompt.SetActive(false);
            player.AcceptWordPrompt.Prompt.SetActive(false);
            player.PleaseWait.SetActive(false);
            return player.gameObject;
        }

        #endregion

        #region Scenes

        /// <summary>
        /// Every scene builder calls this, so each scene has its own BoxManager root pointing at
        /// the same four box prefabs.
        /// </summary>
        static void Boxes()
        {
            BoxManager boxes = Put<BoxManager>(null, "Boxes");
            boxes.InfoBoxFab = infoBox;
            boxes.PromptBox = promptBox;
            boxes.LeaveReturnLobbyBox = leaveBox;
            boxes.WaitBox = waitBox;
        }

        static void Menu()
        {
            // One avatar sprite per PlayerType value, named Avatar0 upwards.
            Put<Bootstrap>(null, "Bootstrap").AvatarSprites = Assets<Sprite>("Avatar", Enum.GetValues(typeof(GlobalVars.PlayerType)).Length);
            // FizzySteamworks is added before the manager, and the manager's transport is then
            // pointed at it.
            LobbyManager manager = Put<LobbyManager>(null, "NetworkManager", true, typeof(FizzySteamworks));
            manager.transport = manager.GetComponent<FizzySteamworks>();
            manager.roomPlayerPrefab = roomPlayer.GetComponent<LobbyPlayerInfo>();
            // The manager starts out with the chain player and the ChainMode scene. The lobby's
            // GameModeSwitcher holds both players and both scene names.
            manager.playerPrefab = chainPlayer;
            manager.GameplayScene = "ChainMode";
            // At most 16 connections.
            manager.maxConnections = 16;
            Put<SteamManager>(null, "SteamManager");
            Put<SteamLobbyHandler>(null, "SteamLobbyHandler");
            ReconnectManager reconnect = Put<ReconnectManager>(null, "ReconnectManager");
            RectTransform prompt = Put<RectTransform>(reconnect, "PlayerDisconnected");
            (reconnect.PlayerDisconnected, reconnect.DisconnectText) = (prompt.gameObject, Put<TextMeshProUGUI>(prompt, "DisconnectText"));
            (reconnect.WaitReconnectTimer, reconnect.CancelButton) = (Put<Timer>(prompt, "WaitReconnectTimer"), Put<Button>(prompt, "CancelButton").gameObject);
            Filled(reconnect);
            // The disconnect prompt is wired and filled first, then switched off.
            prompt.gameObject.SetActive(false);
            // The audio loader sits on an object that also carries a DGAudioSource and a DDOL.
            Put<AudioLoader>(null, "MenuAudio", true, typeof(DGAudioSource), typeof(DDOL));
            Boxes();

            MenuClicks clicks = Put<MenuClicks>(null, "MenuClicks");
            clicks.JoinButtons = new[] { "PublicMatch", "PrivateMatch", "FindLobby" }.Select(n => Put<Button>(clicks, n)).ToArray();
            foreach (TranslateText.TranslateKey key in new[] { TranslateText.TranslateKey.Sound, TranslateText.TranslateKey.Music, TranslateText.TranslateKey.Settings })
            {
                Label(clicks, key);
            }
            // Only the SteamInfo label gets a DeactivateSteamChina component.
            Label(clicks, TranslateText.TranslateKey.SteamInfo).AddComponent<DeactivateSteamChina>();
            Put<KickInfo>(null, "KickInfo");
            Put<MenuGameSettings>(null, "MenuGameSettings");

            RectTransform languages = Put<RectTransform>(null, "Languages");
            List<LobbyCountDisplayer> displayers = new List<LobbyCountDisplayer>();
            // One language button per Language value, each with a LobbyCountDisplayer child. The
            // displayers array follows the enum's order.
            foreach (Localisation.Language language in Enum.GetValues(typeof(Localisation.Language)))
            {
                LanguageButton button = Put<LanguageButton>(languages, language.ToString());
                button.Language = language;
                displayers.Add(Put<LobbyCountDisplayer>(button, "LobbyCount"));
            }
            Put<LobbyCountDisplayManager>(null, "LobbyCounts").LobbyCountDisplayers = displayers.ToArray();
            LobbyList list = Put<LobbyList>(null, "LobbyList");
            list.Entry = lobbyListEntry;
            Put<Camera>(null, "Camera");
            FillScene();
            // After FillScene, the list has a Current entry, which is destroyed here.
            UnityEngine.Object.Destroy(list.Current.gameObject); // no entry is chosen in a saved scene
        }

        static void Lobby()
        {
            Boxes();
            Lobby lobby = Put<Lobby>(null, "Lobby");
            lobby.VoteGameModeButton = Put<TextMeshProUGUI>(lobby, "VoteGameModeButton").gameObject;
            lobby.BrushOptions = Put<BrushOptions>(lobby, "BrushOptions");
            lobby.BrushOptions.VoteBox = Put<VoteGameModeBox>(lobby.BrushOptions, "VoteGameModeBox");
            lobby.BrushOptions.VoteBox.Face = Put<DifficultyFace>(lobby.BrushOptions.VoteBox, "Face");
            lobby.BrushOptions.VoteBox.Face.Faces = Assets<Sprite>("Face", 4);

            LobbyPlayerList list = Put<LobbyPlayerList>(null, "LobbyPlayerList");
            list.LobbyPlayerSlot = roomPlayer;
            // One panel per grid size, each holding a slot container of the same name. The list
            // order is Quad, Nine, Sixteen, the same order as the room player's representations.
            list.PlayerList = new[] { "Quad", "Nine", "Sixteen" }.Select(n => Put<RectTransform>(Put<RectTransform>(list, n + "Panel"), n)).ToList();
            Put<LobbyChat>(null, "LobbyChat");
            Put<EstimatedTimeSync>(null, "EstimatedTimeSync");
            // The chain length setter hides itself in sync mode.
            Put<ChainLengthSetter>(null, "ChainLengthSetter", true, typeof(GameModeConditionalHide)).GetComponent<GameModeConditionalHide>().HideForSyncMode = true;
            GameModeSwitcher modes = Put<GameModeSwitcher>(null, "GameModeSwitcher", true, typeof(ClickSoundMenu));
            modes.ChainScene = "ChainMode";
            modes.SyncScene = "SyncMode";
            modes.ChainDGPlayer = chainPlayer;
            modes.SyncDGPlayer = syncPlayer;
            modes.ChainCornerButton = Put<RectTransform>(modes, "ChainCornerButton").gameObject;
            // The chain corner button starts active and the sync corner button starts inactive.
            // Both own-words hints start inactive.
            modes.SyncCornerButton = Put<RectTransform>(modes, "SyncCornerButton", false).gameObject;
            (modes.OwnWordsHintChain = Label(modes.ChainCornerButton.transform, TranslateText.TranslateKey.PlayersCanChooseChain)).SetActive(false);
            (modes.OwnWordsHintSync = Label(modes.SyncCornerButton.transform, TranslateText.TranslateKey.PlayersCanChooseSync)).SetActive(false);
            DisplayWordlists wordlists = Put<DisplayWordlists>(null, "DisplayWordlists");
            // The word loader starts inactive. Only the CustomWordSelector's click handler below
            // turns it on.
            wordlists.WordLoader = Put<CustomWordLoader>(wordlists, "CustomWordLoader", false);
            wordlists.WordLoader.Entry = wordListEntry;
            wordlists.WordLoader.Parent = Put<RectTransform>(wordlists.WordLoader, "List");
            Label(lobby.CustomWordSelector = Put<Button>(lobby, "CustomWordSelector"), TranslateText.TranslateKey.Words);
            LanguageImage flag = Put<LanguageImage>(null, "LanguageImage", true, typeof(Image));
            // The dictionary is created by reflection, and its keys and values are written as two
            // parallel lists. Key i maps to sprite Flag i, so the first Language value maps to
            // Flag0.
            object images = Activator.CreateInstance(typeof(UDictionary<Localisation.Language, Sprite>));
            Set(images, "keys", Enum.GetValues(typeof(Localisation.Language)).Cast<Localisation.Language>().ToList());
            Set(images, "values", Assets<Sprite>("Flag", Enum.GetValues(typeof(Localisation.Language)).Length).ToList());
            flag.LanguageImages = (UDictionary<Localisation.Language, Sprite>)images;
            Put<Camera>(null, "Camera");
            FillScene();

            // These objects are switched off after FillScene, because several of them only exist
            // once the fill has run.
            lobby.UnreadyButton.gameObject.SetActive(false);
            lobby.KickPrompt.SetActive(false);
            lobby.NotEnoughPlayersPrompt.SetActive(false);
            modes.Prompt.SetActive(false);
            modes.Hint.SetActive(false);
            // A click on the custom word selector activates the word loader that was created
            // inactive above.
            lobby.CustomWordSelector.onClick.AddListener(() => wordlists.WordLoader.gameObject.SetActive(true));
        }

        static T Game<T>() where T : RoundManager
        {
            Boxes();
            T manager = Put<T>(null, "RoundManager");
            manager.EndingScreen = Put<EndingScreen>(manager, "EndingScreen", false);
            manager.EndingScreen.EndingPlayer = endingPlayer;
            manager.EndingScreen.Divider = divider;
            // Only the chain mode's manager gets an EndingManager.
            if (manager is ChainRoundManager chain)
            {
                chain.EndingManager = Put<EndingManager>(manager, "EndingManager");
            }
            DrawHelpers draw = Put<DrawHelpers>(null, "DrawHelpers");
            (draw.Line, draw.Disc, draw.ThickLine, draw.ThickDisc, draw.ThinLine, draw.ThinDisc) = (line, disc, thickLine, thickDisc, thinLine, thinDisc);
            Put<IngamePlayerList>(null, "IngamePlayerList").Entry = ingameListEntry;
            Put<Camera>(null, "Camera");
            FillScene();
            return manager;
        }

        /// <summary>Fills the scene's objects, as the saved scene would hold them.</summary>
        static void FillScene()
        {
            // Only the active scene's roots are filled, so this works only while the scene being
            // built is the active one. Every object put with a null parent is one of those roots.
            foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
            {
                Fill.Tree(root);
            }
        }

        #endregion
    }
}
