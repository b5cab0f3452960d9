/*
 * Supplies Traditional Chinese text for the Localisation members overridden here. Fixed texts are
 * read-only properties, texts with names or numbers are built by interpolation or concatenation at
 * call time, and a keyed table is exposed through UIDictionary. TranslateText and CuratePicture
 * read that table by TranslateKey. It holds one entry for each of the 75 TranslateKey members, so
 * those lookups find a value while this language is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class TraditionalChineseLocalisation : Localisation
{
    /// <summary>
    /// Fixed texts are expression-bodied getters returning a string literal; they take no arguments
    /// and need no formatting.
    /// </summary>
    public override string UICouldNotConnectToGameserver => "無法連接到遊戲伺服器。";
    public override string UICouldNotConnectToMatchmaking => "與匹配伺服器連接失敗。";
    public override string UILeaveLobbyFirst => "如需加入新的房間，請先離開當前房間。";
    public override string UIPleaseWait => "請稍候";
    /// <summary>
    /// The embedded newline escape splits the prompt over two lines in the text component.
    /// </summary>
    public override string UIExitLobby => "您真的要\n離開房間嗎？";
    public override string UIDisconnected => "與伺服器的連接已斷開。";
    /// <summary>
    /// The {0} here is a plain composite-format placeholder, not interpolation, so it appears
    /// literally unless the caller passes the text to string.Format; formatting with 5 puts 5 in
    /// its place.
    /// </summary>
    public override string UIGameStartingIn => "遊戲將在{0}秒後開始...";
    public override string ReallyQuit => "您真的要離開嗎？";
    public override string HonorableMentions => "季軍";
    public override string RunnerUp => "亞軍";
    public override string Victors => "冠軍！";
    public override string FinalRound => "決賽回合！";
    /// <summary>
    /// GlobalVars.RoundCount is read on each call, so round 2 with a RoundCount of 5 shows 2/5
    /// after the fixed prefix.
    /// </summary>
    public override string Round(byte round) { return $"回合{round}/{GlobalVars.RoundCount}"; }
    public override string PleaseDraw => "准備作畫！";
    public override string PleaseGuess => "准備競猜！";
    /// <summary>
    /// CuratePicture.DisplayImage uses this as its title, placing the chooser's nick directly
    /// before the fixed suffix with no space.
    /// </summary>
    public override string FavouriteDrawing(string nick) { return $"{nick}最愛的畫作："; }

    /// <summary>
    /// Built once per instance by a collection initializer, which calls Add for each pair, so a
    /// repeated key would throw when the object is constructed. The keys appear in a different
    /// order than in the enum, which does not affect lookup.
    /// </summary>
    private Dictionary<TranslateText.TranslateKey, string> uiDictionary = new Dictionary<TranslateText.TranslateKey, string>()
    {
        { TranslateText.TranslateKey.Chat, "聊天" },
        { TranslateText.TranslateKey.PleaseDraw, "請作畫：" },
        { TranslateText.TranslateKey.WaitPlayers, "~等待其他玩家~" },
        { TranslateText.TranslateKey.WhatIsThis, "這是什麽？" },
        { TranslateText.TranslateKey.DoesItMatch, "這個匹配嗎？" },
        { TranslateText.TranslateKey.ItIsMatched, "匹配成功！" },
        { TranslateText.TranslateKey.Music, "音樂" },
        { TranslateText.TranslateKey.Sound, "音效" },
        { TranslateText.TranslateKey.PleaseChooseWord, "請選擇您想畫的單詞：" },
        { TranslateText.TranslateKey.SaveScreenshot, "截圖已保存！" },
        { TranslateText.TranslateKey.ChooseFavouriteDrawing, "請選出您最喜歡的畫作！ " },
        { TranslateText.TranslateKey.Title, "你畫我猜" },
        { TranslateText.TranslateKey.NumRounds, "回合：" },
        { TranslateText.TranslateKey.CustomWords, "客製化詞語：" },
        { TranslateText.TranslateKey.Settings, "設定" },
        { TranslateText.TranslateKey.ChainLength, "接龍次數" },
        { TranslateText.TranslateKey.ThreeShades, "允許使用三種明度" },
        { TranslateText.TranslateKey.ThickBrush, "允許使用粗筆刷" },
        { TranslateText.TranslateKey.FastMode, "快速展示" },
        { TranslateText.TranslateKey.Resolution, "分辨率" },
        { TranslateText.TranslateKey.FullScreen, "全螢幕" },
        { TranslateText.TranslateKey.Clear, "清除" },
        { TranslateText.TranslateKey.Load, "加載" },
        { TranslateText.TranslateKey.Save, "保存" },
        { TranslateText.TranslateKey.Delete, "刪除" },
        { TranslateText.TranslateKey.Publish, "發布" },
        { TranslateText.TranslateKey.Words, "詞語" },
        { TranslateText.TranslateKey.Topic, "主題" },
        { TranslateText.TranslateKey.Language, "語言" },
        { TranslateText.TranslateKey.Description, "簡介" },
        { TranslateText.TranslateKey.ReallyClearAll, "您真的要清除所有欄位嗎？" },
        { TranslateText.TranslateKey.FileSaved, "檔案已保存。" },
        { TranslateText.TranslateKey.FileSaveError, "保存檔案時出錯。" },
        { TranslateText.TranslateKey.ReallyDeleteFile, "您真的要刪除該詞庫檔案嗎？" },
        { TranslateText.TranslateKey.ViewAgreement, "查看協議" },
        { TranslateText.TranslateKey.Proceed, "繼續嗎？" },
        { TranslateText.TranslateKey.SteamInfo, "您將提交該詞庫至Steam創意工坊，並與全世界玩家一起分享！ 請注意：\n\n一、請提交優良的詞彙表。 ;-)\n二、請不要重複提交同樣的詞彙表。\n三、提交此項目即代表您同意創意工坊的服務條款：" },
        { TranslateText.TranslateKey.ReallyExit, "您真的要離開嗎？未保存的更改將會丟失！" },
        { TranslateText.TranslateKey.MoreFiles, "更多？" },
        { TranslateText.TranslateKey.MeetOthers, "遇見新玩伴！" },
        { TranslateText.TranslateKey.PleaseVoteOnSettings, "請對遊戲規則進行投票：" },
        { TranslateText.TranslateKey.Vote, "規則投票" },
        { TranslateText.TranslateKey.PleaseConfigureSettings, "請設定遊戲規則：" },
        { TranslateText.TranslateKey.Configure, "遊戲規則" },
        { TranslateText.TranslateKey.Update, "更新" },
        { TranslateText.TranslateKey.ProceedUpdate, "想要更新該創意工坊項目嗎？" },
        { TranslateText.TranslateKey.Updated, "工坊項目更新完畢！" },
        { TranslateText.TranslateKey.CopiedClipboard, "代碼已複制到剪貼板！" },
        { TranslateText.TranslateKey.EnterRoomCode, "請輸入房間代碼" },
        { TranslateText.TranslateKey.InvalidRoomCode, "房間代碼無效！" },
        { TranslateText.TranslateKey.AutoSaveScreenshot, "畫作自動保存" },
        { TranslateText.TranslateKey.SureYouWantToSubmit, "確定不提交任何內容嗎？" },
        { TranslateText.TranslateKey.Host, "創建房間" },
        { TranslateText.TranslateKey.Join, "加入遊戲" },
        { TranslateText.TranslateKey.Public, "公開" },
        { TranslateText.TranslateKey.Private, "私人" },
        { TranslateText.TranslateKey.RoomCode, "房間代碼" },
        { TranslateText.TranslateKey.SyncModeHint, "競猜模式\n(2 - 16 位玩家)\n\n一名玩家根據詞語作畫，其它玩家競猜該詞！\n猜得越快，得分越高！" },
        { TranslateText.TranslateKey.ChainModeHint, "接龍模式\n(4 - 16 位玩家)\n\n每名玩家根據主題作畫並傳給下家，\n之後描述上家的畫作並如此循環。\n如果您的選題在最後與開始無差，即可得分！" },
        { TranslateText.TranslateKey.Guess, "開猜！" },
        { TranslateText.TranslateKey.HostHasPaused, "- 房主暫停了遊戲 -" },
        { TranslateText.TranslateKey.NotEnoughPlayers, "玩家不足，遊戲無法繼續。" },
        { TranslateText.TranslateKey.TheWordWas, "這個詞是…" },
        { TranslateText.TranslateKey.AllowVoting, "允許投票制定規則" },
        { TranslateText.TranslateKey.QuitForGood, "退出" },
        { TranslateText.TranslateKey.ReturnToLobby, "返回等候房間" },
        { TranslateText.TranslateKey.PleaseTypeOwnWord, "請輸入您想畫的詞語" },
        { TranslateText.TranslateKey.GetRandomWord, "隨機獲得一個詞" },
        { TranslateText.TranslateKey.DoYouWantThisWord, "這個詞怎麽樣？" },
        { TranslateText.TranslateKey.RejectGivenWord, "若拒絕，將會隨機獲得一個新詞。" },
        { TranslateText.TranslateKey.ShowMyWordlists, "公開我的詞庫列表" },
        { TranslateText.TranslateKey.OwnersWordList, "房主的詞庫列表" },
        { TranslateText.TranslateKey.AllowPlayerWords, "允許玩家自出題" },
        { TranslateText.TranslateKey.PlayersCanChooseChain, "(玩家可以爲下家出題)" },
        { TranslateText.TranslateKey.PlayersCanChooseSync, "(玩家可以自訂主題)" },

    };
    /// <summary>
    /// Returns the field itself rather than a copy, so all callers share this one table per
    /// localisation object.
    /// </summary>
    public override Dictionary<TranslateText.TranslateKey, string> UIDictionary => uiDictionary;
    /// <summary>
    /// Join and leave messages put the nick at the start with no separator.
    /// </summary>
    public override string UIJoinedLobby(string nick) { return $"{nick}已加入。"; }
    public override string UILeftLobby(string nick) { return $"{nick}離開了。"; }
    /// <summary>
    /// The neighbour texts use concatenation, putting the nick after a fixed prefix; a null nick
    /// yields just the prefix.
    /// </summary>
    public override string ReceivingFrom(string leftNeighbour) { return "來自" + leftNeighbour; }
    public override string GivingTo(string rightNeighbour) { return "傳給" + rightNeighbour; }
    /// <summary>
    /// The count is a byte, so values run from 0 to 255.
    /// </summary>
    public override string TurnsRemaining(byte turnsRemaining) { return $"剩余{turnsRemaining}回合"; }
    /// <summary>
    /// The guess texts put a space after the nick, unlike the join and leave texts.
    /// </summary>
    public override string GuessPlayer(string guessNick) { return $"{guessNick} 猜的是："; }
    public override string NoGuessSubmitted(string guessNick) { return $"{guessNick} 什麽也沒猜到！ 新詞語："; }
    /// <summary>
    /// The room code follows a full-width colon and a space, added by concatenation.
    /// </summary>
    public override string LobbyCode(string code) { return "房間代碼： " + code; }
    /// <summary>
    /// Both the nick and the word are interpolated, with a space before the word.
    /// </summary>
    public override string DrawPlayer(string drawNick, string word) { return $"{drawNick}畫了： {word}"; }
    public override string EditorWordCount(int words) { return $"單詞數： {words}"; }
    public override string EditorUploadFailed => "無法將該項目上傳至創意工坊。";
    public override string EditorUploadSuccess => "上傳成功！ 感謝您的貢獻！";
    /// <summary>
    /// The seconds value is inserted as an int with no conversion to minutes, so 90 stays 90.
    /// </summary>
    public override string VoteBoxTime(int seconds) { return $"您有{seconds}秒作畫時間"; }
    public override string SingleColor => "玩家只能用自己的顔色作畫。";
    public override string ToneColor => "玩家可以用顔色的3種細微差別來作畫。";
    public override string MultiColor => "玩家可以用8種不同顔色作畫。";
    public override string Easy => "簡單";
    public override string Normal => "一般";
    public override string Difficult => "困難";
    public override string VeryDifficult => "極難";
    public override string JustOnePen => "畫筆粗細固定";
    public override string MultipleBrushes => "畫筆粗細可調";
    public override string NormalMode => "正常模式。";
    public override string InvisibleMode => "墨迹會消失！";
    public override string SaveNoScreenshots => "關閉";
    public override string SaveOwnScreenshots => "僅自己";
    public override string SaveAllScreenshots => "所有人";
    public override string NoLobbyFound => "未找到公開房間！想要創建一個嗎？";
    /// <summary>
    /// A tilde and a space come before the number, so 3 gives ~ 3 followed by the minutes unit.
    /// </summary>
    public override string Minutes(int time) { return $"~ {time}分鍾"; }
    /// <summary>
    /// Both score texts insert the current score as given, with no sign or clamping.
    /// </summary>
    public override string YouCanPoints(int currentScore) { return $"猜中可得{currentScore}分！"; }
    public override string YouWillPoints(int currentScore) { return $"您將獲得{currentScore}分！"; }
    public override string PlayerGuessedIt(string nick) { return $"{nick}猜中了！"; }
    /// <summary>
    /// playersRem is a byte, so it covers 0 to 255 players.
    /// </summary>
    public override string PlayersRemaining(byte playersRem) { return $"還剩{playersRem}位玩家"; }
    public override string PlayerTurn(string currentNick) { return $"輪到{currentNick}了"; }
    /// <summary>
    /// playerString is inserted as is between fixed lines, so a list already split by newlines
    /// keeps its layout.
    /// </summary>
    public override string PlayersDisconnected(string playerString) { return "玩家失去連接：\n" + playerString + "\n等待重連中…"; }
    /// <summary>
    /// The attempt number follows a literal #, so attempt 2 shows #2 on the second line.
    /// </summary>
    public override string TryReconnect(int attempt) { return $"連接已斷開。嘗試重連中…\n次數：#{attempt}"; }
    public override string ReconnectWelcomeBack(string nick) { return $"歡迎回來，{nick}！"; }
    public override string PossessiveGame(string personalName) { return $"{personalName}的房間"; }
    /// <summary>
    /// A full getter body here behaves the same as the expression-bodied properties.
    /// </summary>
    public override string DefaultWordlist { get { return "預設詞庫"; } }
    public override string RGBColorMode => "玩家可以用所有顔色作畫。";
    /// <summary>
    /// Spaces surround the nick here, added by concatenation.
    /// </summary>
    public override string PleaseTypeNeighbourWord(string nick) { return "給 " + nick + " 寫個詞吧！"; }
}
