/*
 * Supplies the Japanese text through the same Localisation overrides. These are a dictionary keyed
 * by TranslateText.TranslateKey, built in the constructor and shared through UIDictionary,
 * literal-returning properties for fixed messages, and methods that insert runtime values.
 * Japanese puts particles after the noun, so most methods that take a name place the argument
 * first and append the rest, e.g. GivingTo("Player1") returns "Player1に伝える". Members are declared
 * in a different order from ItalianLocalisation, which has no effect because overrides are matched
 * by name. Round reads GlobalVars.RoundCount when called, and nothing else touches state after
 * construction.
 */
using System.Collections.Generic;

public class JapaneseLocalisation : Localisation {
    /// <summary>
    /// Assigned only in the constructor and returned by reference from UIDictionary, so all readers
    /// share one instance for the object's lifetime.
    /// </summary>
    private Dictionary<TranslateText.TranslateKey, string> uiDictionary;

    public JapaneseLocalisation() {
        // Built by Add calls from the collection initializer, so a key listed twice would throw
        // ArgumentException at construction. Each key is listed once, and the keys match the
        // Italian table.
        uiDictionary = new Dictionary<TranslateText.TranslateKey, string>
        {
            { TranslateText.TranslateKey.Chat, "チャット" },
            { TranslateText.TranslateKey.PleaseDraw, "描いてください：" },
            { TranslateText.TranslateKey.WaitPlayers, "〜他のプレイヤーを待っています〜" },
            { TranslateText.TranslateKey.WhatIsThis, "これは何ですか？" },
            { TranslateText.TranslateKey.DoesItMatch, "これは一致しますか？" },
            { TranslateText.TranslateKey.ItIsMatched, "一致します！" },
            { TranslateText.TranslateKey.Music, "音楽" },
            { TranslateText.TranslateKey.Sound, "音" },
            { TranslateText.TranslateKey.PleaseChooseWord, "描きたい単語をお選びください：" },
            { TranslateText.TranslateKey.SaveScreenshot, "スクリーンショットが保存されました！" },
            { TranslateText.TranslateKey.ChooseFavouriteDrawing, "お好きな絵をお選びください！" },
            { TranslateText.TranslateKey.Title, "描画と推測" },
            { TranslateText.TranslateKey.NumRounds, "ラウンド数：" },
            { TranslateText.TranslateKey.CustomWords, "自身の言葉：" },
            { TranslateText.TranslateKey.Settings, "設定" },
            { TranslateText.TranslateKey.ChainLength, "最大文字数" },
            { TranslateText.TranslateKey.ThreeShades, "3つの色合いを有効にする" },
            { TranslateText.TranslateKey.ThickBrush, "太いブラシを有効にする" },
            { TranslateText.TranslateKey.FastMode, "高速モード" },
            { TranslateText.TranslateKey.Resolution, "解像度" },
            { TranslateText.TranslateKey.FullScreen, "全画面表示" },
            { TranslateText.TranslateKey.Clear, "削除" },
            { TranslateText.TranslateKey.Load, "読み込む" },
            { TranslateText.TranslateKey.Save, "保存" },
            { TranslateText.TranslateKey.Delete, "削除" },
            { TranslateText.TranslateKey.Publish, "送信" },
            { TranslateText.TranslateKey.Words, "言葉" },
            { TranslateText.TranslateKey.Topic, "トピック" },
            { TranslateText.TranslateKey.Language, "言語" },
            { TranslateText.TranslateKey.Description, "説明" },
            { TranslateText.TranslateKey.ReallyClearAll, "すべてのフィールドを削除してもよろしいですか？" },
            { TranslateText.TranslateKey.FileSaved, "ファイルは保存されました。" },
            { TranslateText.TranslateKey.FileSaveError, "ファイルの保存中にエラーが発生しました。" },
            { TranslateText.TranslateKey.ReallyDeleteFile, "これを削除してもよろしいですか？" },
            { TranslateText.TranslateKey.ViewAgreement, "利用契約を表示" },
            { TranslateText.TranslateKey.Proceed, "続行?" },
            { TranslateText.TranslateKey.SteamInfo, "独自の単語をSteamワークショップに送信し、世界中のプレイヤーと共有しましょう!\n\n 1. 可能であれば、良い単語リストを送信するように注意してください ;-)\n 2. 重複を送信しないようにしてください。\n 3. このアイテムを送信すると、ワークショップの利用規約に同意したことになります:" },
            { TranslateText.TranslateKey.ReallyExit, "ゲームを終了してもよろしいですか？ 未保存の変更は失われますよ!" },
            { TranslateText.TranslateKey.MoreFiles, "もっと見る?" },
            { TranslateText.TranslateKey.MeetOthers, "友達と会って遊びましょう!" },
            { TranslateText.TranslateKey.PleaseVoteOnSettings, "ゲーム設定に投票してください:" },
            { TranslateText.TranslateKey.Vote, "投票" },
            { TranslateText.TranslateKey.PleaseConfigureSettings, "ゲーム設定を変更してください:" },
            { TranslateText.TranslateKey.Configure, "ゲームモード" },
            { TranslateText.TranslateKey.Update, "更新" },
            { TranslateText.TranslateKey.ProceedUpdate, "ワークショップのアイテムを更新したいですか？?" },
            { TranslateText.TranslateKey.Updated, "ワークショップのアイテムが更新されました!" },
            { TranslateText.TranslateKey.CopiedClipboard, "コードがクリップボードにコピーされました！" },
            { TranslateText.TranslateKey.EnterRoomCode, "ルームコードを使用:" },
            { TranslateText.TranslateKey.InvalidRoomCode, "無効なルームコード！" },
            { TranslateText.TranslateKey.AutoSaveScreenshot, "図面の自動保存" },
            { TranslateText.TranslateKey.SureYouWantToSubmit, "空の単語を送信してもよろしいですか？" },
            { TranslateText.TranslateKey.Host, "ホスト" },
            { TranslateText.TranslateKey.Join, "参加" },
            { TranslateText.TranslateKey.Public, "パブリック" },
            { TranslateText.TranslateKey.Private, "プライベート" },
            { TranslateText.TranslateKey.RoomCode, "ルームコード" },
            { TranslateText.TranslateKey.SyncModeHint, "（参加者：2〜16人）\n\n 1人のプレイヤーが単語を描きます。他のプレイヤーはできるだけ早くその単語を推測しなければなりません。正しく推測すればするほど、より多くのポイントを獲得できます！" },
            { TranslateText.TranslateKey.ChainModeHint, "（参加者：4〜16人）\n\n 各プレイヤーは隣人が描いたものを推測し、その後、隣人が推測したものを描く必要があります。最初の言葉が最終的に同じであるならば、スコアが出ます！" },
            { TranslateText.TranslateKey.Guess, "推測！" },
            { TranslateText.TranslateKey.HostHasPaused, "ホストがゲームを一時停止しました。" },
            { TranslateText.TranslateKey.NotEnoughPlayers, "ゲームを続けるにはプレイヤーの数が足りません。" },
            { TranslateText.TranslateKey.TheWordWas, "単語は.." },
            { TranslateText.TranslateKey.AllowVoting, "各ゲームモードで投票を有効にする" },
            { TranslateText.TranslateKey.QuitForGood, "終了" },
            { TranslateText.TranslateKey.ReturnToLobby, "ロビーに戻る" },
            { TranslateText.TranslateKey.PleaseTypeOwnWord, "絵を描くのに適した単語を入力してください。" },
            { TranslateText.TranslateKey.GetRandomWord, "代わりにランダムに単語を排出します。" },
            { TranslateText.TranslateKey.DoYouWantThisWord, "この単語を描画したいですか？" },
            { TranslateText.TranslateKey.RejectGivenWord, "この単語を拒否し、代わりにランダムに単語を排出します。" },
            { TranslateText.TranslateKey.ShowMyWordlists, "単語一覧を見る" },
            { TranslateText.TranslateKey.OwnersWordList, "自分の単語一覧" },
            { TranslateText.TranslateKey.AllowPlayerWords, "プレイヤーの言葉を許可する" },
            { TranslateText.TranslateKey.PlayersCanChooseChain, "(隣人の為にプレーヤーは自分の単語を選択できます)" },
            { TranslateText.TranslateKey.PlayersCanChooseSync, "(プレーヤーは自分の単語を選択できます)" }
        };
    }

    /// <summary>
    /// UI Texts
    /// </summary>
    override public string UICouldNotConnectToGameserver {
        // Connection and lobby messages are unformatted literals.
        get { return "ゲームサーバーに接続できませんでした。"; }
    }
    override public string UICouldNotConnectToMatchmaking {
        get { return "マッチメイキングサーバーへの接続に失敗しました。"; }
    }
    override public string UILeaveLobbyFirst {
        get { return "新しいロビーに入る前に、現在のロビーを出てください。"; }
    }
    override public string UIPleaseWait {
        get { return "お待ちください。"; }
    }
    override public string UIDisconnected {
        get { return "サーバーへの接続が失われました。"; }
    }
    override public string UIExitLobby {
        // The \n splits the question after "ロビーに".
        get { return "本当にロビーに\n戻りたいですか？"; }
    }
    override public string UIGameStartingIn {
        // Returned with {0} unfilled, as a template for string.Format where it is displayed. The
        // value lands inside the sentence, e.g. 5 gives "ゲームは後5で始まります。".
        get { return "ゲームは後{0}で始まります。"; }
    }

    // In Game
    override public string PleaseDraw {
        get { return "描く準備をしてください！"; }
    }
    override public string PleaseGuess {
        get { return "推測する準備をしてください！"; }
    }
    override public string FavouriteDrawing(string nick) {
        // The name comes first, followed by the possessive particle: "Player1" gives
        // "Player1の好きな絵：".
        return nick + "の好きな絵：";
    }
    /// <summary>
    /// UI Dictionary
    /// </summary>
    override public Dictionary<TranslateText.TranslateKey, string> UIDictionary {
        // Returns the field, not a copy, so every caller sees the constructor's table.
        get { return uiDictionary; }
    }

    override public string HonorableMentions {
        get { return "佳作"; }
    }
    override public string RunnerUp {
        get { return "準優勝"; }
    }
    override public string Victors {
        get { return "勝者！"; }
    }
    override public string ReallyQuit {
        get { return "ゲームを終了したいですか？"; }
    }
    override public string FinalRound {
        get { return "最終ラウンド！"; }
    }
    override public string DrawPlayer(string drawNick, string lastWord) {
        // The nickname leads and the word follows the full-width colon: "Player1" and "犬" give
        // "Player1が描いたもの：犬".
        return drawNick + "が描いたもの：" + lastWord;
    }
    override public string GivingTo(string rightNeighbour) {
        // The neighbour's name is followed by the verb, so the argument alone decides the
        // direction.
        return rightNeighbour + "に伝える";
    }
    override public string GuessPlayer(string guessNick) {
        return guessNick + "が推測したもの：";
    }
    override public string NoGuessSubmitted(string guessNick) {
        // Ends with a colon and leaves out the new word itself.
        return guessNick + "は何も推測しませんでした！新しい単語：";
    }
    override public string ReceivingFrom(string leftNeighbour) {
        // Same pattern as GivingTo, with the name followed by "から受け取る".
        return leftNeighbour + "から受け取る";
    }
    override public string Round(byte round) {
        // GlobalVars.RoundCount is read on each call; round 2 of 5 gives "ラウンド 2 / 5".
        return string.Format("ラウンド {0} / {1}", round, GlobalVars.RoundCount);
    }
    override public string TurnsRemaining(byte turnsRemaining) {
        // The byte count goes in the middle, so 3 gives "残り3回".
        return string.Format("残り{0}回", turnsRemaining);
    }
    override public string UIJoinedLobby(string name) {
        // The name leads and the particle follows: "Player1" gives "Player1が参加しました。".
        return name + "が参加しました。";
    }
    override public string UILeftLobby(string name) {
        return name + "がゲームを終了しました。";
    }
    override public string EditorWordCount(int words) {
        // 12 gives "単語数: 12".
        return string.Format("単語数: {0}", words);
    }
    override public string EditorUploadFailed {
        get { return "このアイテムはワークショップにアップロードできませんでした。"; }
    }
    override public string EditorUploadSuccess {
        get { return "このアイテムは正常にアップロードされました！ ありがとうございました！"; }
    }
    override public string LobbyCode(string code) {
        // The code follows a full-width colon and a space.
        return "ロビーコード： " + code;
    }
    override public string VoteBoxTime(int seconds)
    {
        // 60 gives "描くのに60秒あります。".
        return string.Format("描くのに{0}秒あります。", seconds);
    }
    override public string SingleColor
    {
        // The counts in ToneColor and MultiColor are part of the literal text, not parameters.
        get { return "プレーヤーは自分の色でしか描画できません。"; }
    }
    override public string ToneColor
    {
        get { return "プレイヤーは自分の色の3つの色相で描くことができます。"; }
    }
    override public string MultiColor
    {
        get { return "プレーヤーは8つの異なる色で描画できます。"; }
    }

    // Points
    override public string Easy
    {
        // Difficulty labels written in katakana.
        get { return "イージー"; }
    }
    override public string Normal
    {
        get { return " ノーマル"; }
    }
    override public string Difficult
    {
        get { return "ハード"; }
    }
    override public string VeryDifficult
    {
        get { return "ベリーハード"; }
    }

    // Brushes
    override public string JustOnePen
    {
        // Brush option labels.
        get { return "たった1本のペン"; }
    }
    override public string MultipleBrushes
    {
        get { return "いろいろなブラシ"; }
    }

    // Modes
    override public string NormalMode
    {
        // Mode labels; InvisibleMode is a sentence rather than a short label.
        get { return "ノーマルモード"; }
    }
    override public string InvisibleMode
    {
        get { return "図面が非表示になります!"; }
    }

    // Screenshot
    override public string SaveNoScreenshots
    {
        // The three screenshot-saving choices: none, own, all.
        get { return "無し"; }
    }
    override public string SaveOwnScreenshots
    {
        get { return "自分"; }
    }
    override public string SaveAllScreenshots
    {
        get { return "全部"; }
    }

    // Public
    override public string NoLobbyFound
    {
        // A notice followed by a question, with no answer options in the text.
        get { return "空いているロビーは見つかりませんでした！ 新しいパブリックロビーを作りますか？"; }
    }

    // Expected game time
    override public string Minutes(int time)
    {
        // No space after the tilde, so 15 gives "~15分".
        return string.Format("~{0}分", time);
    }

    // Label that says sync/chain mode + setting
    override public string YouCanPoints(int currentScore) {
        // Both point methods format the same int score: 40 gives "推測して40ポイントを獲得してください！" here and
        // "40ポイントを獲得できます！" in YouWillPoints.
        return string.Format("推測して{0}ポイントを獲得してください！", currentScore);
    }
    override public string YouWillPoints(int currentScore) {
        return string.Format("{0}ポイントを獲得できます！", currentScore);
    }

    // On Top
    override public string PlayersRemaining(byte playersRem) {
        // The byte count comes before the counter word, so 2 gives "残りのプレイヤーは2人".
        return string.Format("残りのプレイヤーは{0}人", playersRem);
    }
    override public string PlayerTurn(string currentNick) {
        // "Player1" gives "Player1の番".
        return currentNick + "の番";
    }
    override public string PlayerGuessedIt(string nick) {
        return nick + "が推測しました！";
    }
    override public string PlayersDisconnected(string playerString) {
        // playerString sits on its own line between two \n breaks, so names already joined by the
        // caller fit in without changing the text around them.
        return "プレーヤーがゲームから切断されました。:\n" + playerString + "\n再接続待ち。。。";
    }
    override public string TryReconnect(int attempt) {
        // The attempt number follows the line break: 3 gives "試行回数 #3".
        return string.Format("切断されました。再接続を試みています。\n試行回数 #{0}", attempt);
    }
    override public string ReconnectWelcomeBack(string nick) {
        // The honorific "さん" is attached straight after the nickname: "Player1" gives
        // "Player1さん、おかえり!".
        return nick + "さん、おかえり!";
    }
    override public string PossessiveGame(string personalName) {
        // "Player1" gives "Player1のゲーム".
        return personalName + "のゲーム";
    }

    // Editor custom words - hint
    override public string DefaultWordlist
    {
        // Label for the built-in word list in the editor.
        get { return "デフォルトの単語"; }
    }
    override public string RGBColorMode
    {
        get { return "プレイヤーはすべての色で描画できます。"; }
    }

    override public string PleaseTypeNeighbourWord(string nick)
    {
        // The name leads the request: "Player2" gives "Player2に適した単語を入力してください".
        return nick + "に適した単語を入力してください";
    }


}
