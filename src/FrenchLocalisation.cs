/*
 * Supplies the game's interface text in French. It does this by overriding the members of
 * Localisation, so code holding a Localisation reference gets French strings without knowing the
 * language. Fixed messages are returned as literals, and the methods splice their arguments into a
 * template by concatenation or string.Format. Labels looked up by TranslateText.TranslateKey sit
 * in one dictionary that the constructor builds once and the UIDictionary property hands out.
 * Apart from that dictionary the class keeps no state, and only Round reads a value from outside
 * the class.
 */
using System.Collections.Generic;

/// <summary>
/// Each member marked override replaces one that Localisation declares as virtual or abstract.
/// Renaming a member here without renaming it in the base therefore stops the class compiling.
/// </summary>
public class FrenchLocalisation : Localisation
{
	/// <summary>
	/// The key-to-label table. It is assigned only in the constructor body, so it is still null
	/// while base-class construction runs. No shown code replaces it afterwards, so every read of
	/// UIDictionary returns this same instance.
	/// </summary>
	private Dictionary<TranslateText.TranslateKey, string> uiDictionary;
	
	/// <summary>
	/// These connection and lobby notices take no arguments and give back the same literal on every
	/// read.
	/// </summary>
	public override string UICouldNotConnectToGameserver { get { return "Impossible de se connecter au serveur de jeu."; } }
	public override string UICouldNotConnectToMatchmaking { get { return "La connexion aux serveurs de matchs a échoué."; } }
	public override string UILeaveLobbyFirst { get { return "Veuillez quitter le lobby actuel avant de rejoindre un nouveau lobby."; } }
	public override string UIPleaseWait { get { return "Veuillez attendre."; } }
	
	public override string UIDisconnected { get { return "La connexion au serveur a été perdue."; } }
	
	/// <summary>
	/// This confirmation is about leaving the lobby; ReallyQuit below asks about leaving a running
	/// game, and the two are kept as separate texts.
	/// </summary>
	public override string UIExitLobby {get{ return "Voulez-vous vraiment quitter le lobby ?";}}
	
	/// <summary>
	/// Returned with its {0} placeholder still in place. Nothing here substitutes the countdown
	/// value, so if the text is shown without a formatting call the braces appear literally.
	/// </summary>
	public override string UIGameStartingIn { get{ return "Le jeu commence dans {0}...";} }
	
	/// <summary>
	/// This is separate from the TranslateKey.PleaseDraw entry in the dictionary below. The two
	/// hold different French texts, so changing one leaves the other untouched.
	/// </summary>
	public override string PleaseDraw {get{return "Préparez-vous à dessiner !";}}
	public override string PleaseGuess {get{return "Préparez-vous à deviner !";}}
	
	/// <summary>
	/// Plain concatenation. A null nick becomes an empty string in C#, which gives "Dessin préféré
	/// de  :" with two spaces before the colon.
	/// </summary>
	public override string FavouriteDrawing(string nick){return "Dessin préféré de " + nick + " :";}
	
	//=== Translation Dictionary ===
	
	public override Dictionary<TranslateText.TranslateKey,string> UIDictionary{ get{return uiDictionary; } }

	//=== Ending Engine Words ===
	
	public override string HonorableMentions { get{ return "Mentions honorables"; } }
	/// <summary>
	/// RunnerUp, Victors and FinalRound are fixed labels and take no player names or counts.
	/// </summary>
	public override string RunnerUp { get{ return "Deuxième place"; } }
    public override string Victors { get{ return "Le gagnant !"; } }
    public override string ReallyQuit { get{ return "Voulez-vous vraiment quitter la partie ?"; } }
    public override string FinalRound { get{ return "Dernier tour !";  } }
	
	/// <summary>
	/// For drawNick "A" and lastWord "chat" this builds "A a dessiné : chat". The word is appended
	/// unchanged, with no quoting or trimming.
	/// </summary>
	public override string DrawPlayer(string drawNick, string lastWord){return drawNick + " a dessiné : "+ lastWord;}
	/// <summary>
	/// GivingTo and ReceivingFrom each put a fixed prefix before the neighbour's name. A null
	/// neighbour leaves just the prefix and its trailing space.
	/// </summary>
	public override string GivingTo(string rightNeighbour){return "Donnant à " + rightNeighbour;}
	/// <summary>
	/// Nothing is appended after the colon, so whatever is shown next supplies its own spacing.
	/// </summary>
	public override string GuessPlayer(string guessNick){return guessNick + " deviné :";}
	public override string NoGuessSubmitted(string guessNick){return guessNick + " n'a rien deviné ! Nouveau mot :";}
	public override string ReceivingFrom(string leftNeighbour){return "Recevant de " + leftNeighbour;}
	/// <summary>
	/// GlobalVars.RoundCount is read on every call, so the denominator follows its current value:
	/// round 2 with RoundCount 5 gives "Tour 2/5". A round larger than RoundCount is printed as it
	/// is, for example "Tour 6/5".
	/// </summary>
	public override string Round(byte round){return string.Format("Tour {0}/{1}",round,GlobalVars.RoundCount);}
	/// <summary>
	/// Because the parameter is a byte, the count is limited to 0 to 255. For example, 3 gives "3
	/// tours restants".
	/// </summary>
	public override string TurnsRemaining(byte turnsRemaining){
		return string.Format("{0} tours restants",turnsRemaining);}
	
	/// <summary>
	/// UIJoinedLobby and UILeftLobby append a fixed suffix to the name, so the name always comes
	/// first in the sentence.
	/// </summary>
	public override string UIJoinedLobby(string name){return name + " a rejoint.";}
	public override string UILeftLobby (string name){return name + " à gauche.";}
	/// <summary>
	/// The code is appended verbatim after "Code de la pièce: ", with no case change or padding.
	/// </summary>
	public override string LobbyCode(string code){return "Code de la pièce: " + code;}
	
	/// <summary>
	/// A count of 12 gives "Nombre de mots: 12". A negative int is formatted with its sign, because
	/// nothing here clamps it.
	/// </summary>
	public override string EditorWordCount(int words){return string.Format("Nombre de mots: {0}", words);}
	/// <summary>
	/// EditorUploadFailed and EditorUploadSuccess are the two fixed outcome messages for an upload.
	/// Neither carries an error detail.
	/// </summary>
	public override string EditorUploadFailed{get{return "L'article n'a pas pu être téléchargé à l'atelier.";}}
	public override string EditorUploadSuccess{get{return "L'article a été téléchargé avec succès ! Merci !";}}
	
	//=== VoteBox ===
	
	public override string VoteBoxTime(int seconds){return string.Format("Vous avez {0} secondes pour dessiner.",seconds);}
	
	//=== Settings - Color, Skin, SaveScreenshot ===
	
	public override string SingleColor {get{return "Les joueurs ne dessinent qu'avec leur couleur.";}}
	/// <summary>
	/// The 3 and the 8 in these texts are literals, not values read from a setting. If the palette
	/// size changes, these strings have to be edited by hand.
	/// </summary>
	public override string ToneColor {get{return "Joueurs peuvent dessiner en 3 nuances de leur couleur.";}}
	public override string MultiColor {get{return "Joueurs peuvent dessiner en 8 couleurs différentes.";}}
	
	/// <summary>
	/// Easy through VeryDifficult are bare labels with no punctuation.
	/// </summary>
	public override string Easy {get{return "Facile";}}
	
	public override string Normal {get{return "Normal";}}
	
	public override string Difficult {get{return "Difficile";}}
	
	public override string VeryDifficult {get{return "Très difficile";}}
	
	/// <summary>
	/// JustOnePen through InvisibleMode are whole sentences ending in punctuation, unlike the
	/// difficulty labels above.
	/// </summary>
	public override string JustOnePen{get{return "Juste un stylo.";}}
	
	public override string MultipleBrushes {get{return "Brosses multiples.";}}
	
	public override string NormalMode {get{return "Mode normal.";}}
	
	public override string InvisibleMode {get{return "Vos dessins deviennent invisibles!";}}
	
	/// <summary>
	/// The three screenshot-saving choices (none, own, all) are single words with no punctuation.
	/// </summary>
	public override string SaveNoScreenshots{get{return "Aucun";}}
	public override string SaveOwnScreenshots{get{return "Votre";}}
	public override string SaveAllScreenshots{get{return "Tous";}}
	
	//=== Matchmaking ===
	
	public override string NoLobbyFound{get{return "Aucun lobby ouvert n'a pu être trouvé ! Voulez-vous créer votre propre lobby public ?";}}
	
	/// <summary>
	/// A time of 5 gives "~ 5 mins". The German class returns exactly the same template.
	/// </summary>
	public override string Minutes(int time){return string.Format("~ {0} mins",time);}
	
	/// <summary>
	/// YouCanPoints(50) gives "Devinez pour 50 points !" and YouWillPoints(50) gives "Vous
	/// obtiendrez 50 points !". Both put the same score into different sentences.
	/// </summary>
	public override string YouCanPoints(int currentScore){return string.Format("Devinez pour {0} points !",currentScore);}
	
	public override string YouWillPoints(int currentScore){return string.Format("Vous obtiendrez {0} points !",currentScore);}
	
	/// <summary>
	/// Because the parameter is a byte, it cannot be negative. For example, 4 gives "4 joueurs
	/// restants".
	/// </summary>
	public override string PlayersRemaining(byte playersRem){return string.Format("{0} joueurs restants",playersRem);}
	
	/// <summary>
	/// PlayerTurn and PlayerGuessedIt concatenate the nick directly, so a null nick leaves only the
	/// fixed words.
	/// </summary>
	public override string PlayerTurn(string currentNick) {return "Tour de " + currentNick;}
	
	public override string PlayerGuessedIt(string nick){return nick + " a deviné !";}
	
	
	//=== Reconnect ===
	
	public override string PlayersDisconnected(string playerString){return "Les joueurs se sont déconnectés :\n" + playerString +"\nEn attente de reconnexion..";}
	
	/// <summary>
	/// The embedded \n splits the message over two lines. Attempt 3 gives "Déconnecté. Essai de
	/// reconnexion", then "Essai #3" on the next line.
	/// </summary>
	public override string TryReconnect(int attempt){return string.Format("Déconnecté. Essai de reconnexion\nEssai #{0}",attempt);}
	
	/// <summary>
	/// A null nick gives "Bon retour, !", because concatenation treats null as empty.
	/// </summary>
	public override string ReconnectWelcomeBack(string nick){return "Bon retour, "+nick+"!";}
	
	//=== Default Wordlists ===
	
	public override string PossessiveGame(string personalName){return "Jeu de "+personalName;}
	
	/// <summary>
	/// DefaultWordlist takes no argument, unlike PossessiveGame above, which prefixes the given
	/// name with "Jeu de ".
	/// </summary>
	public override string DefaultWordlist{get{return "Mots standards";}}
	
	//=== RGB ==
	public override string RGBColorMode {get{return "Les joueurs peuvent dessiner dans toutes les couleurs.";}}
	
	//=== Custom Word Shop ===
	
	public override string PleaseTypeNeighbourWord(string nick){return "Saisissez un bon mot pour " + nick;}
	
	/// <summary>
	/// The collection initializer calls Add for each entry. A key listed twice would throw
	/// ArgumentException while the object is being constructed, and a key left out is simply absent
	/// from the dictionary.
	/// </summary>
	public FrenchLocalisation()
	{
		// Multi-line values such as the SteamInfo text are joined from literals with + into a
		// single string, using \n for the line breaks. The comma after the last entry is allowed
		// by the initializer syntax.
		uiDictionary = 
			new Dictionary<TranslateText.TranslateKey,string>
		{
			{TranslateText.TranslateKey.Chat,"Tchatche"},
			{TranslateText.TranslateKey.PleaseDraw,"Veuillez dessiner :"},
			{TranslateText.TranslateKey.WaitPlayers,"~En attente des autres joueurs~"},
			{TranslateText.TranslateKey.WhatIsThis,"Qu'est-ce que c'est ?"},
			{TranslateText.TranslateKey.DoesItMatch,"Est-ce que cela correspond ?"},
			{TranslateText.TranslateKey.ItIsMatched,"C'est une correspondance !"},
			{TranslateText.TranslateKey.Music,"Musique"},
			{TranslateText.TranslateKey.Sound,"Sons"},
			{TranslateText.TranslateKey.PleaseChooseWord,"Veuillez choisir le mot que vous voulez dessiner :"},
			{TranslateText.TranslateKey.SaveScreenshot,"Capture d'écran sauvegardée !"},
			{TranslateText.TranslateKey.ChooseFavouriteDrawing,"Choisissez votre dessin préféré !"},
			{TranslateText.TranslateKey.Title,"Draw&Guess"},
			{TranslateText.TranslateKey.NumRounds,"Tours:"},
			{TranslateText.TranslateKey.CustomWords,"Mots personnalisés："}, 
			{TranslateText.TranslateKey.Settings,"Options"},
			{TranslateText.TranslateKey.ChainLength,"Longueur de chaîne max"},	
			{TranslateText.TranslateKey.ThreeShades,"Autoriser trois nuances"},
			{TranslateText.TranslateKey.ThickBrush,"Autoriser le pinceau dense"},
			{TranslateText.TranslateKey.FastMode,"Mode rapide"},
			{TranslateText.TranslateKey.Resolution,"Résolution d'écran"},
			{TranslateText.TranslateKey.FullScreen,"Plein écran"},
			{TranslateText.TranslateKey.Clear,"Effacer"},
			{TranslateText.TranslateKey.Load,"Charger"},
			{TranslateText.TranslateKey.Save,"Sauvegarder"},
			{TranslateText.TranslateKey.Delete,"Supprimer"},
			{TranslateText.TranslateKey.Publish,"Publier"},
			{TranslateText.TranslateKey.Words,"Mots"},
			{TranslateText.TranslateKey.Topic,"Sujet"},
			{TranslateText.TranslateKey.Language,"Langue"},
			{TranslateText.TranslateKey.Description,"Description"},
			{TranslateText.TranslateKey.ReallyClearAll,"Souhaitez-vous réellement effacer tous les champs ?"},
			{TranslateText.TranslateKey.FileSaved,"Le fichier a été enregistré."},
			{TranslateText.TranslateKey.FileSaveError,"Une erreur est survenue lors de la sauvegarde du fichier."},
			{TranslateText.TranslateKey.ReallyDeleteFile,"Souhaitez-vous vraiment supprimer ceci ?"},
			{TranslateText.TranslateKey.ViewAgreement,"Consulter l'accord"},
			{TranslateText.TranslateKey.Proceed,"Poursuivre ?"},
			{TranslateText.TranslateKey.SteamInfo,"Soumettez votre jeu de mots à l'atelier Steam et partagez-le avec des joueurs du monde entier !\n\n"+
									" 1. Veillez à soumettre de bonnes listes de mots ;-)\n"+
									" 2. Veuillez ne pas soumettre de doublons.\n"+
									" 3. En soumettant cet article, vous acceptez les conditions de service de l'atelier:"},
			{TranslateText.TranslateKey.ReallyExit,"Vous voulez vraiment quitter ? Les changements non sauvegardés seront perdus !"}, 
			{TranslateText.TranslateKey.MoreFiles,"Davantage?"},
			{TranslateText.TranslateKey.MeetOthers,"Rencontrer d'autres personnes avec qui jouer!"}, 
			{TranslateText.TranslateKey.PleaseVoteOnSettings,"Votez les paramètres de la partie:"},
			{TranslateText.TranslateKey.Vote,"Voter"},
			{TranslateText.TranslateKey.PleaseConfigureSettings,"Configurez les paramètres du jeu:"}, 
			{TranslateText.TranslateKey.Configure,"Mode"},
			{TranslateText.TranslateKey.Update,"Mise à jour"},
			{TranslateText.TranslateKey.ProceedUpdate,"Vous souhaitez mettre à jour votre article d'atelier?"}, 
			{TranslateText.TranslateKey.Updated,"Votre article d'atelier a été mis à jour!"},
			{TranslateText.TranslateKey.CopiedClipboard,"Code copié dans le presse-papiers!"},
			{TranslateText.TranslateKey.EnterRoomCode,"Utilisez le code de la pièce:"}, 
			{TranslateText.TranslateKey.InvalidRoomCode,"Code de pièce invalide !"},
			{TranslateText.TranslateKey.AutoSaveScreenshot,"Sauvegarder dessins"},
			{TranslateText.TranslateKey.SureYouWantToSubmit,"Etes-vous sûr de vouloir soumettre un mot vide ?"},
			{TranslateText.TranslateKey.Host,"Héberger"},
			{TranslateText.TranslateKey.Join,"Joindre"},
			{TranslateText.TranslateKey.Public,"Publique"},
			{TranslateText.TranslateKey.Private,"Privé"},
			{TranslateText.TranslateKey.RoomCode,"Code"},
			{TranslateText.TranslateKey.SyncModeHint,"(2 - 16 joueurs) \n\nUn joueur tire un mot. Les autres essaient de le deviner aussi vite qu'ils le peuvent ! Plus vite ils devinent correctement, plus ils obtiennent de points !"}, 
			{TranslateText.TranslateKey.ChainModeHint,"(4 - 16 joueurs)\n\nChaque joueur alterne entre deviner ce que son voisin a dessiné, et dessiner la devinette de son voisin. Si votre mot est toujours le même à la fin après que plusieurs personnes l'aient dessiné, vous marquez des points !"},
			{TranslateText.TranslateKey.Guess, "Deviner !"},
			{TranslateText.TranslateKey.HostHasPaused, "L'animateur a mis le jeu en pause."},
			{TranslateText.TranslateKey.NotEnoughPlayers, "Pas assez de joueurs pour poursuivre le jeu."},
			{TranslateText.TranslateKey.TheWordWas, "Le mot était.."},
			{TranslateText.TranslateKey.AllowVoting, "Autoriser le vote du mode de jeu"},
			{TranslateText.TranslateKey.QuitForGood, "Quitter"},
			{TranslateText.TranslateKey.ReturnToLobby, "Retourner au lobby"},
			{TranslateText.TranslateKey.PleaseTypeOwnWord, "Veuillez saisir un bon mot à dessiner."},
			{TranslateText.TranslateKey.GetRandomWord, "Prenez un mot aléatoire à la place."},
			{TranslateText.TranslateKey.DoYouWantThisWord, "Voulez-vous dessiner ce mot ?"},
			{TranslateText.TranslateKey.RejectGivenWord, "Rejetez ce mot et choisissez un mot aléatoire à la place."},
			{TranslateText.TranslateKey.ShowMyWordlists, "Afficher mes listes de mots"},
			{TranslateText.TranslateKey.OwnersWordList, "Listes de mots du propriétaire"},
			{TranslateText.TranslateKey.AllowPlayerWords, "Autoriser les mots du joueur"},
			{TranslateText.TranslateKey.PlayersCanChooseChain, "(Les joueurs peuvent choisir des mots pour leurs voisins)"},
			{TranslateText.TranslateKey.PlayersCanChooseSync, "(Les joueurs peuvent choisir leurs propres mots)"},

		};
	}
}
