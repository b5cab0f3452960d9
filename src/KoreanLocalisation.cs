/*
 * Supplies the Korean text for every message the Localisation base declares, either as fixed
 * strings from property getters or as strings built from caller values by methods. Labels keyed by
 * TranslateText.TranslateKey are built once into a dictionary in the constructor and handed out
 * through UIDictionary, while every other member produces its text on each call.
 * Localisation.SetLanguage creates an instance when Korean is chosen and makes it Active, after
 * which callers read messages from it. Methods with arguments either join them onto Korean text
 * with + or place them into string.Format slots, so the same member can yield different text per
 * call.
 */
using System.Collections.Generic;

public class KoreanLocalisation : Localisation
{
	/// <summary>
	/// Filled once by the constructor and not reassigned afterwards; this same instance is what
	/// UIDictionary returns to every caller, so a change any caller makes to it is seen by all
	/// later readers of this object.
	/// </summary>
	Dictionary<TranslateText.TranslateKey, string> uiDictionary;

	public override string UICouldNotConnectToGameserver { get { return "게임 서버에 연결할 수 없습니다."; } }
	public override string UICouldNotConnectToMatchmaking { get { return "게임 매칭 서버에 연결할 수 없습니다."; } }
	public override string UILeaveLobbyFirst { get { return "새로운 게임에 접속하기 전에 현재의 로비를 나가주십시오."; } }
	public override string UIPleaseWait { get { return "기다려 주세요."; } }
	public override string UIExitLobby { get { return "정말로 로비를 떠나시겠습니까?"; } }
	public override string UIDisconnected { get { return "서버에 대한 연결이 끊어졌습니다."; } }
	/// <summary>
	/// Unlike Round and TurnsRemaining, this getter returns the format pattern itself with its {0}
	/// slot unfilled; the caller must run string.Format with the value, otherwise the braces show
	/// up literally.
	/// </summary>
	public override string UIGameStartingIn { get { return "{0} 안에 게임이 시작됩니다."; } }
	public override string ReallyQuit { get { return "정말로 그만두시겠습니까?"; } }
	public override string HonorableMentions { get { return "우수"; } }
	public override string RunnerUp { get { return "2위"; } }
	public override string Victors { get { return "우승자입니다!"; } }
	public override string FinalRound { get { return "파이널 라운드!"; } }
	/// <summary>
	/// Combines the passed round with GlobalVars.RoundCount as read at call time: for round 3 and a
	/// RoundCount of 5 the result is "라운드 3/5". Because round is a byte only 0 to 255 can be shown,
	/// and nothing here keeps it at or below the total.
	/// </summary>
	public override string Round(byte round) { return string.Format("라운드 {0}/{1}", round, GlobalVars.RoundCount); }
	public override string PleaseDraw { get { return "그림 그릴 준비를 하세요!"; } }
	public override string PleaseGuess { get { return "맞출 준비를 하세요!"; } }
	/// <summary>
	/// The nick is joined directly in front of the suffix with no space; C# concatenation treats a
	/// null nick as empty, so null yields only the suffix text.
	/// </summary>
	public override string FavouriteDrawing(string nick) { return nick + "의 가장 좋아하는 그림:"; }

	/// <summary>
	/// Returns the constructor-built dictionary itself rather than a copy.
	/// </summary>
	public override Dictionary<TranslateText.TranslateKey, string> UIDictionary { get { return uiDictionary; } }

	/// <summary>
	/// Here and in UILeftLobby the space between nick and suffix is part of the literal, whereas
	/// FavouriteDrawing and PlayerTurn attach their suffix with none; the code adds no spacing of
	/// its own.
	/// </summary>
	public override string UIJoinedLobby(string nick) { return nick + " 이 참여하였습니다."; }
	public override string UILeftLobby(string nick) { return nick + " 이 나갔습니다."; }

	/// <summary>
	/// Neighbour names are used only as text: "A" yields "A로부터 받기", and GivingTo below gives "A에
	/// 주기" the same way.
	/// </summary>
	public override string ReceivingFrom(string leftNeighbour) { return leftNeighbour + "로부터 받기"; }
	public override string GivingTo(string rightNeighbour) { return rightNeighbour + "에 주기"; }

	/// <summary>
	/// For turnsRemaining 2 the result is "2 턴이 남음"; the byte parameter bounds the value to 0 to
	/// 255.
	/// </summary>
	public override string TurnsRemaining(byte turnsRemaining) { return string.Format("{0} 턴이 남음", turnsRemaining); }
	public override string GuessPlayer(string guessNick) { return guessNick + " 추측:"; }
	public override string NoGuessSubmitted(string guessNick) { return guessNick + " 가 아무것도 추측하지 못했습니다! 새로운 단어:"; }
	/// <summary>
	/// The drawer's nick comes first and the word last, joined by fixed text ending in a colon, so
	/// nick "A" and word "cat" give "A 이 그린: cat".
	/// </summary>
	public override string DrawPlayer(string drawNick, string word) { return drawNick + " 이 그린: " + word; }
	/// <summary>
	/// Places the count into the {0} slot, so 12 gives "단어 수 세기: 12"; zero or negative counts pass
	/// through unchanged.
	/// </summary>
	public override string EditorWordCount(int words) { return string.Format("단어 수 세기: {0}", words); }
	public override string EditorUploadFailed { get { return "작업장에 항목을 업로드할 수 없습니다."; } }
	public override string EditorUploadSuccess { get { return "항목이 성공적으로 업로드되었습니다! 감사합니다!"; } }
	public override string LobbyCode(string code) { return "로비 코드: " + code; }

	/// <summary>
	/// seconds lands mid-sentence, so 30 gives "그리는데 30 초 남았습니다.".
	/// </summary>
	public override string VoteBoxTime(int seconds) { return string.Format("그리는데 {0} 초 남았습니다.", seconds); }

	/// <summary>
	/// These three colour-rule texts and the four difficulty names after them return the same
	/// literal on every call and take no game state into account.
	/// </summary>
	public override string SingleColor { get { return "플레이어는 자신의 색으로만 그릴 수 있습니다."; } }
	public override string ToneColor { get { return "플레이어는 3가지 색채의 뉘앙스로만 그릴 수 있습니다."; } }
	public override string MultiColor { get { return "플레이어는 이 8가지 색상 중에서 그릴 수 있습니다."; } }
	public override string Easy { get { return "쉬움"; } }
	public override string Normal { get { return "보통"; } }
	public override string Difficult { get { return "어려움"; } }
	public override string VeryDifficult { get { return "아주 어려움"; } }

	public override string JustOnePen { get { return "하나의 펜으로만."; } }
	public override string MultipleBrushes { get { return "여러 개의 붓"; } }

	public override string NormalMode { get { return "일반 모드."; } }
	public override string InvisibleMode { get { return "당신의 그림이 보이지 않게 변합니다!"; } }

	/// <summary>
	/// Labels for the screenshot-saving choices; their order here differs from the base class
	/// declarations, which has no effect on the overrides.
	/// </summary>
	public override string SaveNoScreenshots { get { return "없음"; } }
	public override string SaveOwnScreenshots { get { return "소유"; } }
	public override string SaveAllScreenshots { get { return "모두"; } }

	public override string NoLobbyFound { get { return "공개 되어있는 로비를 찾을 수 없습니다! 당신만의 공영 로비를 여시겠습니까?"; } }

	/// <summary>
	/// The tilde is part of the literal in front of the number: 5 becomes "~ 5 분".
	/// </summary>
	public override string Minutes(int time) { return string.Format("~ {0} 분", time); }

	/// <summary>
	/// Both score messages put currentScore into {0}; with 150, YouWillPoints below gives "150 점이
	/// 주어집니다!".
	/// </summary>
	public override string YouCanPoints(int currentScore) { return string.Format("{0} 점을 얻으시려면 한 번 맞춰보세요!", currentScore); }
	public override string YouWillPoints(int currentScore) { return string.Format("{0} 점이 주어집니다!", currentScore); }

	public override string PlayerGuessedIt(string nick) { return nick + " 가 맞췄어요!"; }
	/// <summary>
	/// playersRem is a byte, so counts above 255 cannot be passed; 4 yields "4 명 생존".
	/// </summary>
	public override string PlayersRemaining(byte playersRem) { return string.Format("{0} 명 생존", playersRem); }
	public override string PlayerTurn(string currentNick) { return currentNick + "의 차례"; }

	/// <summary>
	/// playerString is inserted unchanged between two fixed lines, so the result spans at least
	/// three lines, and any newlines already in playerString add more.
	/// </summary>
	public override string PlayersDisconnected(string playerString) { return "플레이어 간 연결이 끊겼습니다:\n" + playerString + "\n연결을 시도 중.."; }
	/// <summary>
	/// The \n splits the message into two lines and attempt fills {0}: attempt 3 gives a second
	/// line of "시도 #3".
	/// </summary>
	public override string TryReconnect(int attempt) { return string.Format("연결 끊김. 다시 연결하는 중\n시도 #{0}", attempt); }
	public override string ReconnectWelcomeBack(string nick) { return "돌아와서 반가워요, " + nick + "!"; }
	public override string PossessiveGame(string personalName) { return personalName + "의 게임"; }

	public override string DefaultWordlist { get { return "표준 단어"; } }
	public override string RGBColorMode { get { return "플레이어들은 모든 색깔을 사용할 수 있습니다."; } }
	public override string PleaseTypeNeighbourWord(string nick) { return nick + "이 선택하면 좋을 단어를 고르세요"; }

	/// <summary>
	/// Builds the label table that UIDictionary exposes; no other member of this class writes it,
	/// so label text depends only on this constructor.
	/// </summary>
	public KoreanLocalisation()
	{
		// The collection initializer calls Add for each pair, so repeating a key would throw
		// ArgumentException when this object is created. Any TranslateKey not listed is absent: an
		// indexer lookup for it throws KeyNotFoundException, while TryGetValue returns false.
		// Entries containing \n produce multi-line labels, and the player ranges inside
		// SyncModeHint and ChainModeHint are plain text that no code checks.
		uiDictionary = new Dictionary<TranslateText.TranslateKey, string>()
		{
			{ TranslateText.TranslateKey.Chat, "채팅하기" },
			{ TranslateText.TranslateKey.PleaseDraw, "그려주세요:" },
			{ TranslateText.TranslateKey.WaitPlayers, "~다른 플레이어를 기다리는 중입니다~" },
			{ TranslateText.TranslateKey.WhatIsThis, "무엇입니까?" },
			{ TranslateText.TranslateKey.DoesItMatch, "매치가 되나요?" },
			{ TranslateText.TranslateKey.ItIsMatched, "매치 됩니다!" },
			{ TranslateText.TranslateKey.Music, "음악" },
			{ TranslateText.TranslateKey.Sound, "소리" },
			{ TranslateText.TranslateKey.PleaseChooseWord, "그리고 싶은 단어를 선택해 주십시오:" },
			{ TranslateText.TranslateKey.SaveScreenshot, "스크린샷이 저장되었습니다!" },
			{ TranslateText.TranslateKey.ChooseFavouriteDrawing, "가장 좋아하는 그림을 선택해 주십시오!" },
			{ TranslateText.TranslateKey.Title, "드로우 & 게스" },
			{ TranslateText.TranslateKey.NumRounds, "라운드:" },
			{ TranslateText.TranslateKey.CustomWords, "사용자 정의 단어:" },
			{ TranslateText.TranslateKey.Settings, "설정" },
			{ TranslateText.TranslateKey.ChainLength, "체인 길이" },
			{ TranslateText.TranslateKey.ThreeShades, "세 가지 색이 허용됩니다" },
			{ TranslateText.TranslateKey.ThickBrush, "두꺼운 붓이 허용됩니다" },
			{ TranslateText.TranslateKey.FastMode, "빠른 모드" },
			{ TranslateText.TranslateKey.Resolution, "화면 해상도" },
			{ TranslateText.TranslateKey.FullScreen, "전체 화면" },
			{ TranslateText.TranslateKey.Clear, "완료" },
			{ TranslateText.TranslateKey.Load, "로딩" },
			{ TranslateText.TranslateKey.Save, "저장" },
			{ TranslateText.TranslateKey.Delete, "삭제" },
			{ TranslateText.TranslateKey.Publish, "발행" },
			{ TranslateText.TranslateKey.Words, "단어" },
			{ TranslateText.TranslateKey.Topic, "주제" },
			{ TranslateText.TranslateKey.Language, "언어" },
			{ TranslateText.TranslateKey.Description, "설명" },
			{ TranslateText.TranslateKey.ReallyClearAll, "모든 필드를 지우시겠습니까?" },
			{ TranslateText.TranslateKey.FileSaved, "파일이 저장되었습니다." },
			{ TranslateText.TranslateKey.FileSaveError, "파일을 저장하는 동안 오류가 발생했습니다." },
			{ TranslateText.TranslateKey.ReallyDeleteFile, "이 파일을 삭제하시겠습니까?" },
			{ TranslateText.TranslateKey.ViewAgreement, "약관 보기" },
			{ TranslateText.TranslateKey.Proceed, "진행하시겠습니까?" },
			{ TranslateText.TranslateKey.SteamInfo, "스팀 워크샵에 단어들을 제출하고 전 세계의 플레이어들과 공유해 보세요!\n\n 1. 좋은 단어 목록을 제출하도록 신경써 주십시오 ;-)\n 2. 중복 항목을 제출하지 마십시오.\n 3. 이 항목을 제출하면 작업장 서비스 약관에 동의하게 됩니다:" },
			{ TranslateText.TranslateKey.ReallyExit, "정말 나가시겠습니까? 변경된 내용은 저장되지 않습니다!" },
			{ TranslateText.TranslateKey.MoreFiles, "더 찾고 싶으십니까?" },
			{ TranslateText.TranslateKey.MeetOthers, "함께 플레이 할 사람들을 만나세요!" },
			{ TranslateText.TranslateKey.PleaseVoteOnSettings, "게임 설정에 대해 투표해 주세요:" },
			{ TranslateText.TranslateKey.Vote, "투표" },
			{ TranslateText.TranslateKey.PleaseConfigureSettings, "게임 설정을 하십시오:" },
			{ TranslateText.TranslateKey.Configure, "게임 모드" },
			{ TranslateText.TranslateKey.Update, "업데이트" },
			{ TranslateText.TranslateKey.ProceedUpdate, "워크샵 항목을 업데이트 하시겠습니까?" },
			{ TranslateText.TranslateKey.Updated, "워크샵 항목이 업데이트되었습니다!" },
			{ TranslateText.TranslateKey.CopiedClipboard, "클립보드에 코드가 복사되었습니다!" },
			{ TranslateText.TranslateKey.EnterRoomCode, "룸 코드를 사용해 주십시오:" },
			{ TranslateText.TranslateKey.InvalidRoomCode, "유효하지 않은 룸 코드입니다" },
			{ TranslateText.TranslateKey.AutoSaveScreenshot, "자동으로 그림 저장하기" },
			{ TranslateText.TranslateKey.SureYouWantToSubmit, "글자를 치지 않은채로 제출하시겠습니까?" },
			{ TranslateText.TranslateKey.Host, "호스트" },
			{ TranslateText.TranslateKey.Join, "참여" },
			{ TranslateText.TranslateKey.Public, "공영" },
			{ TranslateText.TranslateKey.Private, "비공개" },
			{ TranslateText.TranslateKey.RoomCode, "룸 코드" },
			{ TranslateText.TranslateKey.SyncModeHint, "(2 - 16 명)\n\n한 명이 단어를 고릅니다. 나머지는 그 단어를 빨리 맞춰야 되요! 빠를수록, 더 많은 점수를 얻어요!" },
			{ TranslateText.TranslateKey.ChainModeHint, "(4 - 16 명)\n\n이웃이 무엇을 그렸는지 맞추시거나, 이웃이 말한 걸 그려보세요. 이웃들이 당신의 단어를 못 맞춘다면, 점수 획득!" },
			{ TranslateText.TranslateKey.Guess, "맞춰보세요!" },
			{ TranslateText.TranslateKey.HostHasPaused, "호스트가 게임을 일시정지 했습니다." },
			{ TranslateText.TranslateKey.NotEnoughPlayers, "충분한 인원수가 아닙니다." },
			{ TranslateText.TranslateKey.TheWordWas, "정답은.." },
			{ TranslateText.TranslateKey.AllowVoting, "게임상에서 투표 허용" },
			{ TranslateText.TranslateKey.QuitForGood, "그만두기" },
			{ TranslateText.TranslateKey.ReturnToLobby, "로비로 돌아가기" },
			{ TranslateText.TranslateKey.PleaseTypeOwnWord, "당신이 그리고 싶은 단어를 선택하세요." },
			{ TranslateText.TranslateKey.GetRandomWord, "랜덤하게 단어를 골라보세요." },
			{ TranslateText.TranslateKey.DoYouWantThisWord, "이 단어를 그리고 싶나요?" },
			{ TranslateText.TranslateKey.RejectGivenWord, "이 단어 말고 랜덤한걸 드립니다." },
			{ TranslateText.TranslateKey.ShowMyWordlists, "내 단어 목록 보기" },
			{ TranslateText.TranslateKey.OwnersWordList, "오너의 단어 목록" },
			{ TranslateText.TranslateKey.AllowPlayerWords, "플레이어의 단어 허용하기" },
			{ TranslateText.TranslateKey.PlayersCanChooseChain, "(옆사람의 단어 선택해 줄 수 있음)" },
			{ TranslateText.TranslateKey.PlayersCanChooseSync, "(스스로의 단어 선택 가능)" }
		};
	}
}
