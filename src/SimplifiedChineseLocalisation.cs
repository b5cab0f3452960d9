/*
 * Supplies the Simplified Chinese text for the game's interface by overriding the members of
 * Localisation. Fixed messages are literal properties. Methods insert a nickname, number or code
 * at whatever position Chinese word order needs, often with no spaces around it. The rest of the
 * labels are stored in a TranslateText.TranslateKey dictionary that the constructor builds once
 * and UIDictionary returns as the same shared instance.
 */
using System.Collections.Generic;

public class SimplifiedChineseLocalisation : Localisation
{
	/// <summary>
	/// Assigned only in the constructor. UIDictionary returns this object directly, so every caller
	/// of this instance sees the same entries.
	/// </summary>
	private Dictionary<TranslateText.TranslateKey, string> uiDictionary;

	public override string UICouldNotConnectToGameserver => "无法连接到游戏服务器。";
	public override string UICouldNotConnectToMatchmaking => "与配对服务器连接失败。";
	public override string UILeaveLobbyFirst => "如需加入新的房间，请先离开当前房间。";
	public override string UIPleaseWait => "请稍候";
	public override string UIExitLobby => "您真的要\n离开房间吗？";
	public override string UIDisconnected => "与服务器的连接已断开。";
	/// <summary>
	/// A plain literal carrying a {0} placeholder for later formatting, not an interpolated string.
	/// Filling it with 5 gives "游戏将在5秒后开始...".
	/// </summary>
	public override string UIGameStartingIn => "游戏将在{0}秒后开始...";
	public override string ReallyQuit => "您真的要离开吗？";
	public override string HonorableMentions => "季军";
	public override string RunnerUp => "亚军";
	public override string Victors => "冠军！";
	public override string FinalRound => "决赛回合！";
	/// <summary>
	/// Reads GlobalVars.RoundCount on each call and adds no spaces, so round 2 of 5 gives "回合2/5".
	/// </summary>
	public override string Round(byte round) => $"回合{round}/{GlobalVars.RoundCount}";
	public override string PleaseDraw => "准备作画！";
	public override string PleaseGuess => "准备竞猜！";
	/// <summary>
	/// The nickname is joined with no separator, so "Player1" yields "Player1最爱的画作：".
	/// </summary>
	public override string FavouriteDrawing(string nick) => nick + "最爱的画作：";
	public override Dictionary<TranslateText.TranslateKey, string> UIDictionary => uiDictionary;
	public override string UIJoinedLobby(string nick) => nick + "已加入。";
	public override string UILeftLobby(string nick) => nick + "离开了。";
	/// <summary>
	/// The neighbour name is appended directly to the prefix, so "Player1" gives "来自Player1".
	/// GivingTo below works the same way.
	/// </summary>
	public override string ReceivingFrom(string leftNeighbour) => "来自" + leftNeighbour;
	public override string GivingTo(string rightNeighbour) => "传给" + rightNeighbour;
	public override string TurnsRemaining(byte turnsRemaining) => $"剩余{turnsRemaining}回合";
	/// <summary>
	/// This line and the next leave a space after the nickname before the Chinese text, unlike most
	/// members here, which join with no space.
	/// </summary>
	public override string GuessPlayer(string guessNick) => guessNick + " 猜的是：";
	public override string NoGuessSubmitted(string guessNick) => guessNick + " 什么也没猜到！ 新词语：";
	/// <summary>
	/// After the full-width colon comes an extra ASCII space, so code "AB12" gives "房间代码： AB12".
	/// </summary>
	public override string LobbyCode(string code) => "房间代码： " + code;
	public override string DrawPlayer(string drawNick, string word) => drawNick + "画了： " + word;
	public override string EditorWordCount(int words) => $"单词数： {words}";
	public override string EditorUploadFailed => "无法将该项目上传至创意工坊。";
	public override string EditorUploadSuccess => "上传成功！ 感谢您的贡献！";
	/// <summary>
	/// The seconds sit inside the sentence, so 30 gives "您有30秒作画时间"; no bound is applied.
	/// </summary>
	public override string VoteBoxTime(int seconds) => $"您有{seconds}秒作画时间";
	public override string SingleColor => "玩家只能用自己的颜色作画。";
	public override string ToneColor => "玩家可以用颜色的3种细微差别来作画。";
	public override string MultiColor => "玩家可以用8种不同颜色作画。";
	public override string Easy => "简单";
	public override string Normal => "一般";
	public override string Difficult => "困难";
	public override string VeryDifficult => "这啥?";
	public override string JustOnePen => "画笔粗细固定";
	public override string MultipleBrushes => "画笔粗细可变";
	public override string NormalMode => "正常模式。";
	public override string InvisibleMode => "墨迹会消失！";
	public override string SaveNoScreenshots => "关闭";
	public override string SaveOwnScreenshots => "仅自己";
	public override string SaveAllScreenshots => "所有人";
	public override string NoLobbyFound => "未找到公开房间！想要创建一个吗？";
	/// <summary>
	/// The leading "~ " marks the time as approximate, so 10 gives "~ 10分钟".
	/// </summary>
	public override string Minutes(int time) => $"~ {time}分钟";
	public override string YouCanPoints(int currentScore) => $"猜中可得{currentScore}分！";
	public override string YouWillPoints(int currentScore) => $"您将获得{currentScore}分！";
	public override string PlayerGuessedIt(string nick) => nick + "猜中了！";
	/// <summary>
	/// The count sits in the middle of the phrase, so 4 gives "还剩4位玩家".
	/// </summary>
	public override string PlayersRemaining(byte playersRem) => $"还剩{playersRem}位玩家";
	/// <summary>
	/// The nickname is wrapped between two fixed parts, so "Player1" gives "轮到Player1了". A single
	/// prefix or suffix could not express this, which is why the member takes the name as an
	/// argument.
	/// </summary>
	public override string PlayerTurn(string currentNick) => "轮到" + currentNick + "了";
	/// <summary>
	/// The \n breaks give three lines: the heading, the caller's player list, and the waiting
	/// notice.
	/// </summary>
	public override string PlayersDisconnected(string playerString) => "玩家失去连接：\n" + playerString + "\n等待重连中…";
	/// <summary>
	/// The attempt number follows "#" on the second line, so 2 gives "次数：#2".
	/// </summary>
	public override string TryReconnect(int attempt) => $"连接已断开。尝试重连中…\n次数：#{attempt}";
	public override string ReconnectWelcomeBack(string nick) => "欢迎回来，" + nick + "！";
	/// <summary>
	/// The name comes before the suffix, so "Player1" gives "Player1的房间". The Russian version
	/// places the name after its noun instead.
	/// </summary>
	public override string PossessiveGame(string personalName) => personalName + "的房间";
	public override string DefaultWordlist => "默认词库";
	public override string RGBColorMode => "玩家可以用所有颜色作画。";
	/// <summary>
	/// Spaces surround the nickname, so "Player1" gives "为 Player1 写个词吧！".
	/// </summary>
	public override string PleaseTypeNeighbourWord(string nick) => "为 " + nick + " 写个词吧！";

	/// <summary>
	/// Runs after the base Localisation constructor. Until this body assigns the field,
	/// UIDictionary returns null.
	/// </summary>
	public SimplifiedChineseLocalisation()
	{
		// The initializer calls Add for each pair, so a repeated TranslateKey would throw
		// ArgumentException during construction. A missing key has no entry, and reading it with
		// the indexer throws KeyNotFoundException.
		this.uiDictionary = new Dictionary<TranslateText.TranslateKey, string>
		{
			{
				TranslateText.TranslateKey.Chat,
				"聊天"
			},
			{
				TranslateText.TranslateKey.PleaseDraw,
				"请作画："
			},
			{
				TranslateText.TranslateKey.WaitPlayers,
				"~等待其他玩家~"
			},
			{
				TranslateText.TranslateKey.WhatIsThis,
				"这是什么？"
			},
			{
				TranslateText.TranslateKey.DoesItMatch,
				"这个匹配吗？"
			},
			{
				TranslateText.TranslateKey.ItIsMatched,
				"匹配成功！"
			},
			{
				TranslateText.TranslateKey.Music,
				"音乐"
			},
			{
				TranslateText.TranslateKey.Sound,
				"音效"
			},
			{
				TranslateText.TranslateKey.PleaseChooseWord,
				"请选择您想画的单词："
			},
			{
				TranslateText.TranslateKey.SaveScreenshot,
				"截图已保存！"
			},
			{
				TranslateText.TranslateKey.ChooseFavouriteDrawing,
				"请选出您最喜欢的画作！ "
			},
			{
				TranslateText.TranslateKey.Title,
				"你画我猜"
			},
			{
				TranslateText.TranslateKey.NumRounds,
				"回合："
			},
			{
				TranslateText.TranslateKey.CustomWords,
				"自定义词语："
			},
			{
				TranslateText.TranslateKey.Settings,
				"设置"
			},
			{
				TranslateText.TranslateKey.ChainLength,
				"接龙次数"
			},
			{
				TranslateText.TranslateKey.ThreeShades,
				"允许使用三种明度"
			},
			{
				TranslateText.TranslateKey.ThickBrush,
				"允许使用粗笔刷"
			},
			{
				TranslateText.TranslateKey.FastMode,
				"快速展示"
			},
			{
				TranslateText.TranslateKey.Resolution,
				"分辨率"
			},
			{
				TranslateText.TranslateKey.FullScreen,
				"全屏"
			},
			{
				TranslateText.TranslateKey.Clear,
				"清除"
			},
			{
				TranslateText.TranslateKey.Load,
				"加载"
			},
			{
				TranslateText.TranslateKey.Save,
				"保存"
			},
			{
				TranslateText.TranslateKey.Delete,
				"删除"
			},
			{
				TranslateText.TranslateKey.Publish,
				"发布"
			},
			{
				TranslateText.TranslateKey.Words,
				"词语"
			},
			{
				TranslateText.TranslateKey.Topic,
				"主题"
			},
			{
				TranslateText.TranslateKey.Language,
				"语言"
			},
			{
				TranslateText.TranslateKey.Description,
				"简介"
			},
			{
				TranslateText.TranslateKey.ReallyClearAll,
				"真的要清空已输入的内容吗？"
			},
			{
				TranslateText.TranslateKey.FileSaved,
				"文件已保存。"
			},
			{
				TranslateText.TranslateKey.FileSaveError,
				"保存文件时出错。"
			},
			{
				TranslateText.TranslateKey.ReallyDeleteFile,
				"您真的要删除该词库文件吗？"
			},
			{
				TranslateText.TranslateKey.ViewAgreement,
				"查看协议"
			},
			{
				TranslateText.TranslateKey.Proceed,
				"继续吗？"
			},
			{
				TranslateText.TranslateKey.SteamInfo,
				"您即将提交该词库至Steam创意工坊，并和全世界玩家一起分享！ 在此之前请注意：\n\n一、请提交优良的词汇表。 ;-)\n二、请不要重复提交同样的词汇表。\n三、提交此项目即代表您同意创意工坊的服务条款："
			},
			{
				TranslateText.TranslateKey.ReallyExit,
				"您真的要离开吗？未保存的更改将会丢失！"
			},
			{
				TranslateText.TranslateKey.MoreFiles,
				"更多？"
			},
			{
				TranslateText.TranslateKey.MeetOthers,
				"遇见新玩伴！"
			},
			{
				TranslateText.TranslateKey.PleaseVoteOnSettings,
				"请对游戏规则进行投票："
			},
			{
				TranslateText.TranslateKey.Vote,
				"规则投票"
			},
			{
				TranslateText.TranslateKey.PleaseConfigureSettings,
				"请设置游戏规则："
			},
			{
				TranslateText.TranslateKey.Configure,
				"游戏规则"
			},
			{
				TranslateText.TranslateKey.Update,
				"更新"
			},
			{
				TranslateText.TranslateKey.ProceedUpdate,
				"想要更新该创意工坊项目吗？"
			},
			{
				TranslateText.TranslateKey.Updated,
				"工坊项目更新完毕！"
			},
			{
				TranslateText.TranslateKey.CopiedClipboard,
				"代码已复制到剪贴板！"
			},
			{
				TranslateText.TranslateKey.EnterRoomCode,
				"请输入房间代码"
			},
			{
				TranslateText.TranslateKey.InvalidRoomCode,
				"房间代码无效！"
			},
			{
				TranslateText.TranslateKey.AutoSaveScreenshot,
				"画作自动保存"
			},
			{
				TranslateText.TranslateKey.SureYouWantToSubmit,
				"确定要什么都不提交吗？"
			},
			{
				TranslateText.TranslateKey.Host,
				"创建房间"
			},
			{
				TranslateText.TranslateKey.Join,
				"加入游戏"
			},
			{
				TranslateText.TranslateKey.Public,
				"公开"
			},
			{
				TranslateText.TranslateKey.Private,
				"私人"
			},
			{
				TranslateText.TranslateKey.RoomCode,
				"房间代码"
			},
			{
				TranslateText.TranslateKey.SyncModeHint,
				"竞猜模式\n(2 - 16 位玩家)\n\n一名玩家根据词语作画，其它玩家竞猜该词！\n猜得越快，得分越高！"
			},
			{
				TranslateText.TranslateKey.ChainModeHint,
				"接龙模式\n(4 - 16 位玩家)\n\n每名玩家根据主题作画并传给下家，\n之后描述上家的画作并如此循环。\n如果您的选题在最后与开头一致，即可得分！"
			},
			{
				TranslateText.TranslateKey.Guess,
				"开猜！"
			},
			{
				TranslateText.TranslateKey.HostHasPaused,
				"- 房主暂停了游戏 -"
			},
			{
				TranslateText.TranslateKey.NotEnoughPlayers,
				"玩家不足，游戏无法继续。"
			},
			{
				TranslateText.TranslateKey.TheWordWas,
				"这个词是…"
			},
			{
				TranslateText.TranslateKey.AllowVoting,
				"允许投票制定规则"
			},
			{
				TranslateText.TranslateKey.QuitForGood,
				"退出"
			},
			{
				TranslateText.TranslateKey.ReturnToLobby,
				"返回等候房间"
			},
			{
				TranslateText.TranslateKey.PleaseTypeOwnWord,
				"请输入您想画的词语"
			},
			{
				TranslateText.TranslateKey.GetRandomWord,
				"随机获得一个词"
			},
			{
				TranslateText.TranslateKey.DoYouWantThisWord,
				"这个词怎么样？"
			},
			{
				TranslateText.TranslateKey.RejectGivenWord,
				"若拒绝，将会随机获得一个新词。"
			},
			{
				TranslateText.TranslateKey.ShowMyWordlists,
				"公开我的词库列表"
			},
			{
				TranslateText.TranslateKey.OwnersWordList,
				"房主的词库列表"
			},
			{
				TranslateText.TranslateKey.AllowPlayerWords,
				"允许玩家自出题"
			},
			{
				TranslateText.TranslateKey.PlayersCanChooseChain,
				"(玩家可以为下家出题)"
			},
			{
				TranslateText.TranslateKey.PlayersCanChooseSync,
				"(玩家可以自定主题)"
			}
		};
	}

}
