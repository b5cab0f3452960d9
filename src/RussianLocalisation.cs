/*
 * Supplies the Russian text for the game's interface by overriding the members of Localisation.
 * Fixed messages are properties that return literals. Messages that carry a nickname, count or
 * code are methods that splice their argument into a Russian sentence. The remaining labels live
 * in a dictionary keyed by TranslateText.TranslateKey, which the constructor fills once per
 * instance. Apart from that dictionary, which UIDictionary hands out as one shared instance, and
 * Round, which reads GlobalVars.RoundCount at call time, no member keeps or reads state between
 * calls.
 */
using System.Collections.Generic;

public class RussianLocalisation : Localisation
{
	/// <summary>
	/// Backing store for UIDictionary. It is assigned once in the constructor and never replaced,
	/// and callers receive this same object, so any change made through UIDictionary is seen by
	/// every later reader of this instance.
	/// </summary>
	private Dictionary<TranslateText.TranslateKey, string> uiDictionary;

	public override string UICouldNotConnectToGameserver => "Не удалось подключиться к игровому серверу.";
	public override string UICouldNotConnectToMatchmaking => "Ошибка подключения к серверам подбора игроков.";
	public override string UILeaveLobbyFirst => "Пожалуйста, покиньте текущую комнату, прежде чем присоединиться к новой.";
	public override string UIPleaseWait => "Подождите.";
	public override string UIExitLobby => "Вы действительно хотите\n покинуть эту комнату?";
	public override string UIDisconnected => "Соединение с сервером потеряно.";
	/// <summary>
	/// The {0} is a composite-format placeholder, not interpolation. This is a plain literal, so
	/// the braces stay in the text until something such as string.Format fills in the countdown;
	/// with 3 the result is "Игра начнется через 3...".
	/// </summary>
	public override string UIGameStartingIn => "Игра начнется через {0}...";
	public override string ReallyQuit => "Вы действительно хотите выйти?";
	public override string HonorableMentions => "Награды";
	public override string RunnerUp => "Финалист";
	public override string Victors => "Победитель!";
	public override string FinalRound => "Финальный раунд!";
	/// <summary>
	/// Reads GlobalVars.RoundCount on every call instead of storing it, so the total follows the
	/// current setting. With round 2 and RoundCount 5 the result is "Раунд 2/5". The byte parameter
	/// limits the shown round to 0–255.
	/// </summary>
	public override string Round(byte round) => $"Раунд {round}/{GlobalVars.RoundCount}";
	public override string PleaseDraw => "Приготовься рисовать!";
	public override string PleaseGuess => "Приготовься угадывать!";
	/// <summary>
	/// Concatenation puts the nickname first, so "Player1" yields "Player1 любимый рисунок:". In C#
	/// a null nick concatenates as an empty string, which leaves the text starting with a space.
	/// </summary>
	public override string FavouriteDrawing(string nick) => nick + " любимый рисунок:";
	/// <summary>
	/// Returns the field itself rather than a copy, so every caller shares the one dictionary built
	/// in the constructor.
	/// </summary>
	public override Dictionary<TranslateText.TranslateKey, string> UIDictionary => uiDictionary;
	public override string UIJoinedLobby(string nick) => nick + " присоединился.";
	public override string UILeftLobby(string nick) => nick + " покинул.";
	/// <summary>
	/// The name follows the fixed prefix, so "Player1" gives "Получение от Player1". GivingTo below
	/// has the same shape for the right neighbour.
	/// </summary>
	public override string ReceivingFrom(string leftNeighbour) => "Получение от " + leftNeighbour;
	public override string GivingTo(string rightNeighbour) => "Отправка " + rightNeighbour;
	/// <summary>
	/// Interpolates the byte directly, so 3 yields "Осталось 3 ходов"; values range from 0 to 255.
	/// </summary>
	public override string TurnsRemaining(byte turnsRemaining) => $"Осталось {turnsRemaining} ходов";
	public override string GuessPlayer(string guessNick) => guessNick + " угадал:";
	public override string NoGuessSubmitted(string guessNick) => guessNick + " не угадал! Новое слово:";
	public override string DrawPlayer(string drawNick, string word) => drawNick + " нарисовал: " + word;
	/// <summary>
	/// Interpolates the count as given, so 120 yields "Кол-во слов: 120". Nothing here checks the
	/// value, so zero or a negative number is shown unchanged.
	/// </summary>
	public override string EditorWordCount(int words) => $"Кол-во слов: {words}";
	public override string EditorUploadFailed => "Не удалось загрузить.";
	public override string EditorUploadSuccess => "Удачная загрузка! Спасибо!";
	public override string LobbyCode(string code) => "Код лобби: " + code;
	/// <summary>
	/// VoteBoxTime(30) gives "У вас есть 30 секунд, чтобы закончить рисовать."; the value is not
	/// bounded here.
	/// </summary>
	public override string VoteBoxTime(int seconds) => $"У вас есть {seconds} секунд, чтобы закончить рисовать.";
	public override string SingleColor => "Игроки могут рисовать только своим собственным цветом.";
	public override string ToneColor => "Игроки могут рисовать в 3 оттенках своего цвета.";
	public override string MultiColor => "Игроки могут рисовать 8 разных цветов.";
	public override string Easy => "Легко";
	public override string Normal => "Умеренно";
	public override string Difficult => "Сложно";
	public override string VeryDifficult => "Очень сложно";
	public override string JustOnePen => "Всего одна ручка.";
	public override string MultipleBrushes => "Различные кисти.";
	public override string NormalMode => "Нормальный режим.";
	public override string InvisibleMode => "Ваши рисунки становятся невидимыми!";
	public override string SaveNoScreenshots => "Нет";
	public override string SaveOwnScreenshots => "Собственный";
	public override string SaveAllScreenshots => "Все";
	public override string NoLobbyFound => "Невозможно найти откротое лобби. Вы хотите открыть свое собственное публичное лобби?";
	/// <summary>
	/// The leading "~ " marks the time as approximate, so Minutes(10) yields "~ 10 минут".
	/// </summary>
	public override string Minutes(int time) => $"~ {time} минут";
	public override string YouCanPoints(int currentScore) => $"Угодайте {currentScore} очков!";
	public override string YouWillPoints(int currentScore) => $"Вы получите {currentScore} очков!";
	/// <summary>
	/// The count comes before the phrase, so 4 yields "4 оставшиеся игроки"; the byte keeps it
	/// within 0–255.
	/// </summary>
	public override string PlayersRemaining(byte playersRem) => $"{playersRem} оставшиеся игроки";
	public override string PlayerTurn(string currentNick) => currentNick + " очередь";
	public override string PlayerGuessedIt(string nick) => nick + " угадал!";
	/// <summary>
	/// The \n breaks put the player list on its own line between a heading and a waiting notice.
	/// For "A, B" the result is three lines: the heading, "A, B", then the notice. A list that
	/// already contains newlines keeps them.
	/// </summary>
	public override string PlayersDisconnected(string playerString) => "Игроки отключились:\n" + playerString + "\nВ ожидании повторного подключения..";
	/// <summary>
	/// The \n splits the message over two lines, and the attempt number follows "#", so attempt 2
	/// ends with "Попытка #2".
	/// </summary>
	public override string TryReconnect(int attempt) => $"Соединение прервано. Попытка повторного подключения\nПопытка #{attempt}";
	public override string ReconnectWelcomeBack(string nick) => "С возвращением, " + nick + "!";
	/// <summary>
	/// Puts the name after the fixed word "Игра", so "Player1" gives "Игра Player1". The Chinese
	/// version of this member puts the name first. Being a method rather than a shared format lets
	/// each language choose its own order.
	/// </summary>
	public override string PossessiveGame(string personalName) => "Игра " + personalName;
	public override string DefaultWordlist => "стандартные слова";
	public override string RGBColorMode => "Игроки могут рисовать любыми цветами.";
	/// <summary>
	/// The nickname goes at the end, after the fixed request, so "Player1" gives "Напишите хорошее
	/// слово для Player1".
	/// </summary>
	public override string PleaseTypeNeighbourWord(string nick) => "Напишите хорошее слово для " + nick;

	/// <summary>
	/// This body runs only after the base Localisation constructor has finished. Anything that
	/// reads UIDictionary during base construction therefore gets null, because the field is still
	/// unassigned at that point.
	/// </summary>
	public RussianLocalisation()
	{
		// The collection initializer calls Add for each pair. Listing the same TranslateKey twice
		// would throw ArgumentException here, and the instance could not be created. A key left
		// out simply has no entry, and reading it with the dictionary indexer throws
		// KeyNotFoundException.
		this.uiDictionary = new Dictionary<TranslateText.TranslateKey, string>
		{
			{
				TranslateText.TranslateKey.Chat,
				"Чат"
			},
			{
				TranslateText.TranslateKey.PleaseDraw,
				"Пожалуйста, нарисуйте:"
			},
			{
				TranslateText.TranslateKey.WaitPlayers,
				"~Ждем других игроков~"
			},
			{
				TranslateText.TranslateKey.WhatIsThis,
				"Что это?"
			},
			{
				TranslateText.TranslateKey.DoesItMatch,
				"Это верно?"
			},
			{
				TranslateText.TranslateKey.ItIsMatched,
				"Угадано!"
			},
			{
				TranslateText.TranslateKey.Music,
				"Музыка"
			},
			{
				TranslateText.TranslateKey.Sound,
				"Звуки"
			},
			{
				TranslateText.TranslateKey.PleaseChooseWord,
				"Выберите слово, которое хотите нарисовать:"
			},
			{
				TranslateText.TranslateKey.SaveScreenshot,
				"Скриншот сохранен!"
			},
			{
				TranslateText.TranslateKey.ChooseFavouriteDrawing,
				"Выберите свой любимый рисунок!"
			},
			{
				TranslateText.TranslateKey.Title,
				"Нарисуй и угадай"
			},
			{
				TranslateText.TranslateKey.NumRounds,
				"Раунды:"
			},
			{
				TranslateText.TranslateKey.CustomWords,
				"Свои слова:"
			},
			{
				TranslateText.TranslateKey.Settings,
				"Настройки"
			},
			{
				TranslateText.TranslateKey.ChainLength,
				"Длина цепочки"
			},
			{
				TranslateText.TranslateKey.ThreeShades,
				"Разрешить три оттенка"
			},
			{
				TranslateText.TranslateKey.ThickBrush,
				"Разрешить толстую кисть"
			},
			{
				TranslateText.TranslateKey.FastMode,
				"Быстрый режим"
			},
			{
				TranslateText.TranslateKey.Resolution,
				"Разрешение"
			},
			{
				TranslateText.TranslateKey.FullScreen,
				"Во весь экран"
			},
			{
				TranslateText.TranslateKey.Clear,
				"Очистить"
			},
			{
				TranslateText.TranslateKey.Load,
				"Загрузить"
			},
			{
				TranslateText.TranslateKey.Save,
				"Сохранить"
			},
			{
				TranslateText.TranslateKey.Delete,
				"Удалить"
			},
			{
				TranslateText.TranslateKey.Publish,
				"Опубликовать"
			},
			{
				TranslateText.TranslateKey.Words,
				"Слова"
			},
			{
				TranslateText.TranslateKey.Topic,
				"Тема"
			},
			{
				TranslateText.TranslateKey.Language,
				"Язык"
			},
			{
				TranslateText.TranslateKey.Description,
				"Описание"
			},
			{
				TranslateText.TranslateKey.ReallyClearAll,
				"Вы действительно хотите очистить?"
			},
			{
				TranslateText.TranslateKey.FileSaved,
				"Файл сохранен."
			},
			{
				TranslateText.TranslateKey.FileSaveError,
				"При сохранении файла произошла ошибка."
			},
			{
				TranslateText.TranslateKey.ReallyDeleteFile,
				"Вы действительно хотите удалить?"
			},
			{
				TranslateText.TranslateKey.ViewAgreement,
				"Просмотр соглашения"
			},
			{
				TranslateText.TranslateKey.Proceed,
				"Продолжить?"
			},
			{
				TranslateText.TranslateKey.SteamInfo,
				"Отправьте свой набор слов и поделитесь им с игроками по всему миру!\n\n1. Пожалуйста, отправляйте хорошие слова ;-)\n2. Пожалуйста, не отправляйте дубликаты.\n3.Отправляя этот список, вы соглашаетесь с правилами:"
			},
			{
				TranslateText.TranslateKey.ReallyExit,
				"Вы действительно хотите выйти? Несохраненные изменения будут потеряны!"
			},
			{
				TranslateText.TranslateKey.MoreFiles,
				"Еще?"
			},
			{
				TranslateText.TranslateKey.MeetOthers,
				"Встречайте других игроков чтобы играть вместе!"
			},
			{
				TranslateText.TranslateKey.PleaseVoteOnSettings,
				"Пожалуйста проголосуйте за настройки игры:"
			},
			{
				TranslateText.TranslateKey.Vote,
				"Голосовать"
			},
			{
				TranslateText.TranslateKey.PleaseConfigureSettings,
				"Пожалуйста настойте параметры игры:"
			},
			{
				TranslateText.TranslateKey.Configure,
				"тип игры"
			},
			{
				TranslateText.TranslateKey.Update,
				"Обновить"
			},
			{
				TranslateText.TranslateKey.ProceedUpdate,
				"Вы хотите обновить свой предмет в мастерской?"
			},
			{
				TranslateText.TranslateKey.Updated,
				"Ваш предмет в мастерской был обновлен!"
			},
			{
				TranslateText.TranslateKey.CopiedClipboard,
				"Код был скопирован в буфер обмена!"
			},
			{
				TranslateText.TranslateKey.EnterRoomCode,
				"Используйте код комнаты:"
			},
			{
				TranslateText.TranslateKey.InvalidRoomCode,
				"Неверный код комнаты!"
			},
			{
				TranslateText.TranslateKey.AutoSaveScreenshot,
				"Автосохранение рисунков"
			},
			{
				TranslateText.TranslateKey.SureYouWantToSubmit,
				"Вы уверены что хотите отправить пустое слово?"
			},
			{
				TranslateText.TranslateKey.Host,
				"Хост"
			},
			{
				TranslateText.TranslateKey.Join,
				"Соединиться"
			},
			{
				TranslateText.TranslateKey.Public,
				"Публичный"
			},
			{
				TranslateText.TranslateKey.Private,
				"Закрытый"
			},
			{
				TranslateText.TranslateKey.RoomCode,
				"Код номера"
			},
			{
				TranslateText.TranslateKey.SyncModeHint,
				"(От 2 до 16 игроков)\n\nОдин игрок рисует слово. Остальные пытаются угадать это так быстро, как только могут! Чем быстрее они угадывают, тем больше очков получают!"
			},
			{
				TranslateText.TranslateKey.ChainModeHint,
				"(От 4 до 16 игроков)\n\nКаждый игрок поочередно угадывает, что нарисовал его сосед, и рисует догадку своих соседей. Если ваше слово остается тем же самым в конце концов после того, как несколько человек нарисовали его, вы получаете очки!"
			},
			{
				TranslateText.TranslateKey.Guess,
				"Угадайте!"
			},
			{
				TranslateText.TranslateKey.HostHasPaused,
				"Хост приостановил игру."
			},
			{
				TranslateText.TranslateKey.NotEnoughPlayers,
				"Недостаточно игроков чтобы продолжить игру."
			},
			{
				TranslateText.TranslateKey.TheWordWas,
				"Слово было.."
			},
			{
				TranslateText.TranslateKey.AllowVoting,
				"Разрешить голосование в игровом режиме"
			},
			{
				TranslateText.TranslateKey.QuitForGood,
				"Выйти"
			},
			{
				TranslateText.TranslateKey.ReturnToLobby,
				"Вернуться в лобби"
			},
			{
				TranslateText.TranslateKey.PleaseTypeOwnWord,
				"Пожалуйста, введите подходящее слово для рисования."
			},
			{
				TranslateText.TranslateKey.GetRandomWord,
				"Получите случайное слово взамен."
			},
			{
				TranslateText.TranslateKey.DoYouWantThisWord,
				"Вы хотите нарисовать это слово?"
			},
			{
				TranslateText.TranslateKey.RejectGivenWord,
				"Отклоните это слово и получите вместо него случайное слово."
			},
			{
				TranslateText.TranslateKey.ShowMyWordlists,
				"Показать мои списки слов"
			},
			{
				TranslateText.TranslateKey.OwnersWordList,
				"Ваши списки слов"
			},
			{
				TranslateText.TranslateKey.AllowPlayerWords,
				"Разрешить слова игрока"
			},
			{
				TranslateText.TranslateKey.PlayersCanChooseChain,
				"(Игроки могут выбирать слова для своих соседей)"
			},
			{
				TranslateText.TranslateKey.PlayersCanChooseSync,
				"(Игроки могут выбирать свои собственные слова)"
			}
		};
	}
}
