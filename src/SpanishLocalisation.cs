/*
 * Supplies the Spanish text for the game's localisation layer by overriding members of
 * Localisation. Fixed UI labels live in a dictionary keyed by TranslateText.TranslateKey and
 * handed out through UIDictionary. The remaining messages are overrides that either return a
 * constant string or build a sentence around a nickname, count or score passed in. Besides the
 * basic labels, the dictionary covers keys for room codes, hosting, game-mode hints and word
 * choice. The class changes nothing after construction, so members can be called in any order.
 * Several templates depend on String.Format markers such as {0} staying intact.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpanishLocalisation : Localisation
{
    /// <summary>
    /// Built per instance by a collection initializer that calls Add for each pair, so a repeated
    /// key would throw during construction. Multi-line entries are joined with +. SteamInfo
    /// separates its intro from the numbered rules with \n\n and starts each rule with a space.
    /// Both mode hints open with the player range, such as "(2 - 16 jugadores)", followed by a
    /// blank line. Text split across literals needs its own trailing space, as in "intentan " +
    /// "adivinarlo".
    /// </summary>
    private Dictionary<TranslateText.TranslateKey, string> uiDictionary = new Dictionary<TranslateText.TranslateKey, string>()
            {
            {TranslateText.TranslateKey.Chat, "Chat"},
            {TranslateText.TranslateKey.PleaseDraw, "Por favor, dibuja:"},
            {TranslateText.TranslateKey.WaitPlayers, "~Esperando por otros jugadores~"},
            {TranslateText.TranslateKey.WhatIsThis, "¿Qué es esto?"},
            {TranslateText.TranslateKey.DoesItMatch, "¿Esto coincide?"},
            {TranslateText.TranslateKey.ItIsMatched, "¡Es un acierto!"},
            {TranslateText.TranslateKey.Music, "Música"},
            {TranslateText.TranslateKey.Sound, "Sonidos"},
            {TranslateText.TranslateKey.PleaseChooseWord, "Por favor, escoge la palabra que quieres dibujar:"},
            {TranslateText.TranslateKey.SaveScreenshot, "¡Captura de pantalla guardada!"},
            {TranslateText.TranslateKey.ChooseFavouriteDrawing, "¡Elige tu dibujo favorito!"},
            {TranslateText.TranslateKey.Title, "Draw&Guess"},
            {TranslateText.TranslateKey.NumRounds, "Rondas:"},
            {TranslateText.TranslateKey.CustomWords, "Palabras personalizadas："},
            {TranslateText.TranslateKey.Settings, "Ajustes"},
            {TranslateText.TranslateKey.ChainLength, "Longitud máx. de cadena"},
            {TranslateText.TranslateKey.ThreeShades, "Permita tres tonos"},
            {TranslateText.TranslateKey.ThickBrush, "Permita cepillo grueso"},
            {TranslateText.TranslateKey.FastMode, "Modo rápido"},
            {TranslateText.TranslateKey.Resolution, "Resolución"},
            {TranslateText.TranslateKey.FullScreen, "Pantalla completa"},
            {TranslateText.TranslateKey.Clear, "Borrar"},
            {TranslateText.TranslateKey.Load, "Cargar"},
            {TranslateText.TranslateKey.Save, "Guardar"},
            {TranslateText.TranslateKey.Delete, "Eliminar"},
            {TranslateText.TranslateKey.Publish, "Publicar"},
            {TranslateText.TranslateKey.Words, "Palabras"},
            {TranslateText.TranslateKey.Topic, "Tema"},
            {TranslateText.TranslateKey.Language, "Idioma"},
            {TranslateText.TranslateKey.Description, "Descripción"},
            {TranslateText.TranslateKey.ReallyClearAll, "¿Realmente quieres borrar todos los campos?"},
            {TranslateText.TranslateKey.FileSaved, "Se ha guardado el archivo."},
            {TranslateText.TranslateKey.FileSaveError, "Hubo un error al guardar el archivo."},
            {TranslateText.TranslateKey.ReallyDeleteFile, "¿Realmente quieres eliminar esto?"},
            {TranslateText.TranslateKey.ViewAgreement, "Ver acuerdo"},
            {TranslateText.TranslateKey.Proceed, "¿Proceder?"},
            {
            TranslateText.TranslateKey.SteamInfo, "¡Envía tu conjunto de palabras al Steam Workshop y compártelo con jugadores de todo el mundo!\n\n"+
                                                  " 1. Por favor, asegúrate de enviar buenas listas de palabras ;-)\n"+
                                                  " 2. Por favor, no envíes duplicados.\n"+
                                                  " 3. Al enviar este ítem, aceptas los términos de servicio del workshop:"
            },
            {TranslateText.TranslateKey.ReallyExit, "¿Realmente deseas salir? Los cambios no guardados se perderán!"},
            {TranslateText.TranslateKey.MoreFiles, "¿Más?"},
            {TranslateText.TranslateKey.MeetOthers, "¡Conoce a otras personas con las que jugar!"},
            {TranslateText.TranslateKey.PleaseVoteOnSettings, "Por favor, vota la configuración del juego:"},
            {TranslateText.TranslateKey.Vote, "Vota"},
            {TranslateText.TranslateKey.PleaseConfigureSettings, "Por favor, configure los ajustes del juego:"},
            {TranslateText.TranslateKey.Configure, "Modo"},
            {TranslateText.TranslateKey.Update, "Actualización"},
            {TranslateText.TranslateKey.ProceedUpdate, "¿Quieres actualizar el artículo de tu taller?"},
            {TranslateText.TranslateKey.Updated, "Su artículo sobre el taller ha sido actualizado."},
            {TranslateText.TranslateKey.CopiedClipboard, "¡El código se copió al portapapeles!"},
            {TranslateText.TranslateKey.EnterRoomCode, "Usar código de la sala:"},
            {TranslateText.TranslateKey.InvalidRoomCode, "¡El código de la sala no es válido!"},
            {TranslateText.TranslateKey.AutoSaveScreenshot, "Guardar los dibujos"},
            {TranslateText.TranslateKey.SureYouWantToSubmit, "¿Estás seguro de que no quieres enviar nada?"},
            {TranslateText.TranslateKey.Host, "Alberga"},
            {TranslateText.TranslateKey.Join, "Únete"},
            {TranslateText.TranslateKey.Public, "Público"},
            {TranslateText.TranslateKey.Private, "Privado"},
            {TranslateText.TranslateKey.RoomCode, "Código"},
            {
            TranslateText.TranslateKey.SyncModeHint, "(2 - 16 jugadores) \n\n"+
                                                     "Un jugador dibuja una palabra. Los demás intentan "+
                                                     "adivinarlo tan rápido como pueden. Cuanto más rápido adivinen, más puntos obtendrán."
            },
            {
            TranslateText.TranslateKey.ChainModeHint, "(4 - 16 jugadores)\n\n"+
                                                      "Cada jugador alterna entre adivinar lo que ha sacado su vecino, y sacar lo "+
                                                      "que ha adivinado su vecino. Si tu palabra sigue siendo la misma al final después " +
                                                      "de que varias personas la hayan dibujado, ¡ganas puntos!"
            },
            {TranslateText.TranslateKey.Guess, "¡Adivina!"},
            {TranslateText.TranslateKey.HostHasPaused, "El anfitrión ha puesto en pausa el juego."},
            {TranslateText.TranslateKey.NotEnoughPlayers, "No hay suficientes jugadores para continuar el juego."},
            {TranslateText.TranslateKey.TheWordWas, "La palabra era.."},
            {TranslateText.TranslateKey.AllowVoting, "Permitir la votación del modo de juego"},
            {TranslateText.TranslateKey.QuitForGood, "Salir"},
            {TranslateText.TranslateKey.ReturnToLobby, "Volver al lobby"},
            {TranslateText.TranslateKey.PleaseTypeOwnWord, "Introduzca una buena palabra para el dibujo."},
            {TranslateText.TranslateKey.GetRandomWord, "Toma una palabra al azar en su lugar."},
            {TranslateText.TranslateKey.DoYouWantThisWord, "¿Te gustaría dibujar esta palabra?"},
            {TranslateText.TranslateKey.RejectGivenWord, "Rechaza esta palabra y elige una palabra al azar en su lugar."},
            {TranslateText.TranslateKey.ShowMyWordlists, "Ver mis listas de palabras"},
            {TranslateText.TranslateKey.OwnersWordList, "Listas de palabras del propietario"},
            {TranslateText.TranslateKey.AllowPlayerWords, "Permitir las palabras del jugador"},
            {TranslateText.TranslateKey.PlayersCanChooseChain, "(Los jugadores pueden elegir palabras para sus vecinos)"},
            {TranslateText.TranslateKey.PlayersCanChooseSync, "(Los jugadores pueden elegir sus propias palabras)"},
        };

    /// <summary>
    /// Constant overrides for connection and lobby states; each call returns the same literal.
    /// </summary>
    public override string UICouldNotConnectToGameserver => "No se pudo conectar con el servidor del juego.";
    public override string UICouldNotConnectToMatchmaking => "Falló la conexión a los servidores de partidas.";
    public override string UILeaveLobbyFirst => "Por favor, deja la sala actual antes de unirte a una nueva.";
    public override string UIPleaseWait => "Por favor, espera.";
    public override string UIDisconnected => "Se perdió la conexión con el servidor.";
    public override string UIExitLobby => "¿Realmente quieres dejar la sala?";
    /// <summary>
    /// Left as a template with the {0} marker unfilled; formatting it with 5 gives "El juego
    /// empieza en 5 ...".
    /// </summary>
    public override string UIGameStartingIn => "El juego empieza en {0} ...";
    public override string PleaseDraw => "¡Prepárate para dibujar!";
    public override string PleaseGuess => "¡Prepárate para adivinar!";
    /// <summary>
    /// Returns the uiDictionary field itself rather than a copy, so edits made by a caller persist
    /// in this instance.
    /// </summary>
    public override Dictionary<TranslateText.TranslateKey, string> UIDictionary => uiDictionary;

    public override string HonorableMentions => "Menciones honoríficas";
    public override string RunnerUp => "Subcampeón";
    public override string Victors => "¡El ganador!";
    public override string ReallyQuit => "¿Realmente quieres salir?";
    public override string FinalRound => "¡Última ronda!";

    /// <summary>
    /// Joins the drawer's nickname and the word: "P1" and "casa" yield "P1 dibujó: casa".
    /// </summary>
    public override string DrawPlayer(string drawNick, string lastWord)
    {
        return drawNick + " dibujó: " + lastWord;
    }

    /// <summary>
    /// Here the nickname comes last, after the fixed phrase, unlike the templates that lead with
    /// it.
    /// </summary>
    public override string FavouriteDrawing(string nick)
    {
        return "Dibujó favorito de " + nick;
    }
    /// <summary>
    /// The neighbour's name is appended after the prefix, so "P2" gives "Pasando a P2";
    /// ReceivingFrom below works the same way.
    /// </summary>
    public override string GivingTo(string rightNeighbour)
    {
        return "Pasando a "+rightNeighbour;
    }

    public override string GuessPlayer(string guessNick)
    {
        return guessNick+" adivinó:";
    }
    /// <summary>
    /// Opens with the inverted exclamation mark before the nickname, so the ¡ and ! pair wraps the
    /// name and verb. "P1" gives "¡P1 no adivinó nada! Nueva palabra:".
    /// </summary>
    public override string NoGuessSubmitted(string guessNick)
    {
        return "¡"+guessNick+" no adivinó nada! Nueva palabra:";
    }
    public override string ReceivingFrom(string leftNeighbour)
    {
        return "Recibiendo de "+leftNeighbour;
    }
    /// <summary>
    /// Reads the total from GlobalVars.RoundCount when called instead of taking it as an argument.
    /// Round 3 with RoundCount 8 gives "Ronda 3 / 8", with spaces around the slash. The byte
    /// parameter limits the round shown to 0–255.
    /// </summary>
    public override string Round(byte round)
    {
        return String.Format("Ronda {0} / {1}",round, GlobalVars.RoundCount);
    }
    /// <summary>
    /// The byte count comes first, so 2 gives "2 turnos restantes".
    /// </summary>
    public override string TurnsRemaining(byte turnsRemaining)
    {
        return String.Format("{0} turnos restantes", turnsRemaining);
    }
    /// <summary>
    /// Join and leave notices put the name first: "P1" gives "P1 se ha unido." here and "P1 salió."
    /// in UILeftLobby.
    /// </summary>
    public override string UIJoinedLobby(string name)
    {
        return name+ " se ha unido.";
    }
    public override string UILeftLobby(string name)
    {
        return name+ " salió.";
    }
    /// <summary>
    /// Formats the int word count, so 150 gives "Recuento de palabras: 150".
    /// </summary>
    public override string EditorWordCount(int words)
    {
        return String.Format("Recuento de palabras: {0}", words);
    }

    public override string EditorUploadFailed => "No se pudo cargar el item en el taller.";
    public override string EditorUploadSuccess => "¡El item fue cargado con éxito! ¡Gracias!";

    /// <summary>
    /// Appends the code unchanged after the label, so it is shown exactly as passed.
    /// </summary>
    public override string LobbyCode(string code)
    {
        return "Código de la sala: " + code;
    }

    /// <summary>
    /// Inserts the seconds into the sentence, so 30 gives "Tienes 30 segundos para dibujar.".
    /// </summary>
    public override string VoteBoxTime(int seconds)
    {
        return String.Format("Tienes {0} segundos para dibujar.", seconds);
    }
    /// <summary>
    /// Fixed descriptions of the colour options; the counts 3 and 8 are part of the text, not
    /// parameters.
    /// </summary>
    public override string SingleColor => "Los jugadores sólo pueden dibujar en su propio color.";
	public override string ToneColor => "Los jugadores pueden dibujar en 3 tonos de su color.";
	public override string MultiColor => "Los jugadores pueden dibujar en 8 colores diferentes.";
	public override string Easy => "Fácil";
	public override string Normal => "Normal";
	public override string Difficult => "Difícil";
	public override string VeryDifficult => "Muy difícil";
	public override string JustOnePen => "Sólo un bolígrafo.";
	public override string MultipleBrushes => "Múltiples pinceles.";
	public override string NormalMode => "Modo normal.";
	public override string InvisibleMode => "Tus dibujos se vuelven invisibles.";
	/// <summary>
	/// Labels for the three screenshot-saving choices: none, the player's own, or all.
	/// </summary>
	public override string SaveNoScreenshots => "Ningún";
	public override string SaveOwnScreenshots => "Tu propio";
	public override string SaveAllScreenshots => "Todos";
	public override string NoLobbyFound => "No se ha encontrado ningún lobby abierto. ¿Quieres crear tu propio lobby público?";
	/// <summary>
	/// A tilde marks the figure as approximate, so 12 gives "~ 12 mins".
	/// </summary>
	public override string Minutes(int time)
	{
		return string.Format("~ {0} mins",time);
	}
	/// <summary>
	/// Inserts the score unchanged: 40 gives "¡Adivina por 40 puntos !" here and "¡Conseguirás 40
	/// puntos!" in YouWillPoints below.
	/// </summary>
	public override string YouCanPoints(int currentScore)
	{
		return string.Format("¡Adivina por {0} puntos !",currentScore);
	}
	public override string YouWillPoints(int currentScore)
	{
		return string.Format("¡Conseguirás {0} puntos!",currentScore);
	}
	/// <summary>
	/// The byte count comes first, so 3 gives "3 jugadores restantes".
	/// </summary>
	public override string PlayersRemaining(byte playersRem)
	{
		return string.Format("{0} jugadores restantes",playersRem);
	}
	/// <summary>
	/// The nickname is placed after the prefix, so "P1" gives "Turno de P1".
	/// </summary>
	public override string PlayerTurn(string currentNick)
	{
		return "Turno de "+currentNick;
	}
	/// <summary>
	/// Wraps the nickname and verb in ¡...!, so "P1" gives "¡P1 adivinó!".
	/// </summary>
	public override string PlayerGuessedIt(string nick)
	{
		return "¡"+nick+" adivinó!";
	}
	/// <summary>
	/// playerString sits between two line breaks, so it appears on its own line or lines below the
	/// heading and above the waiting notice. A multi-line list passes through as is.
	/// </summary>
	public override string PlayersDisconnected(string playerString)
	{
		return "Los jugadores se han desconectado :\n"+playerString+"\nEn espera de la reconexión..";
	}
	/// <summary>
	/// The message splits into two lines at \n, with the attempt number after #; 3 gives
	/// "Desconectado. Intentando reconectar" above "Intento #3".
	/// </summary>
	public override string TryReconnect(int attempt)
	{
		return string.Format("Desconectado. Intentando reconectar\nIntento #{0}",attempt);
	}
	/// <summary>
	/// The nickname sits just before the closing !, giving "Bienvenido de vuelta, P1!".
	/// </summary>
	public override string ReconnectWelcomeBack(string nick)
	{
		return "Bienvenido de vuelta, "+nick+"!";
	}
	
	/// <summary>
	/// Possession is expressed by the prefix, so the name goes last: "P1" gives "Juego de P1".
	/// </summary>
	public override string PossessiveGame(string personalName)
	{
		return "Juego de "+personalName;
	}

	public override string DefaultWordlist => "Palabras estándar";
	public override string RGBColorMode => "Los jugadores pueden dibujar en cualquier color.";
	/// <summary>
	/// The nickname ends the sentence with nothing after it.
	/// </summary>
	public override string PleaseTypeNeighbourWord(string nick)
	{
		return "Introduzca una buena palabra para "+nick;
	}
}
