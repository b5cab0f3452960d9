/*
 * Each test starts the program through Play and checks the printed menu texts and probes. Running
 * the same Play again reuses its settings file and data folder, which is how the tests check that
 * a language or setting lasts to the next start.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The start: the menu comes up with Steam in the saved language; a new language or setting takes effect at once and is kept.</summary>
    public class StartTests
    {
        [Fact]
        public void MenuComesUpWithSteamAndTheSavedLanguage()
        {
            Play play = new Play();
            play.Run("texts");
            Assert.Empty(play.Errors);
            Assert.Contains("MenuClicks/Music: Music", play.Output);
            Assert.Contains("MenuClicks/SteamInfo: ", play.Output);
        }

        /// <summary>
        /// Setting STEAM_CHINA in the process environment removes the Steam info line while the
        /// menu still loads.
        /// </summary>
        [Fact]
        public void SteamChinaHidesWhatItMustNotShow()
        {
            Play play = new Play();
            play.Environment["STEAM_CHINA"] = "1";
            play.Run("texts");
            Assert.Empty(play.Errors);
            Assert.Contains("MenuClicks/Music: Music", play.Output);
            Assert.DoesNotContain("SteamInfo", play.Output);
        }

        /// <summary>
        /// German changes the Music label to Musik in the same run and in the next. Then every
        /// language of the enum is set in turn, and each texts dump prints exactly one Music label.
        /// The last run opens a public lobby and leaves it, and the observer count must read the
        /// same before and after.
        /// </summary>
        [Fact]
        public void LanguageChangesTheLabelsAtOnceAndHoldsAtTheNextStart()
        {
            Play play = new Play();
            play.Run("click Localisation.SetLanguage German", "texts");
            Assert.Empty(play.Errors);
            Assert.Contains("MenuClicks/Music: Musik", play.Output);
            play.Run("texts");
            Assert.Contains("MenuClicks/Music: Musik", play.Output);

            string[] languages = System.Enum.GetNames(typeof(Localisation.Language));
            play.Run(languages.SelectMany(l => new[] { "click Localisation.SetLanguage " + l, "texts" }).ToArray());
            Assert.Empty(play.Errors);
            Assert.Equal(languages.Length, play.Output.Split('\n').Count(l => l.StartsWith("MenuClicks/Music: ")));
            Assert.Contains("MenuClicks/Music: Hudba", play.Output);

            // the labels of a scene left behind are no longer told of a language
            const string Count = "show Localisation.TranslationObservers.Count";
            play.Run(Count, "click SteamLobbyHandler.RequestPublicMatch true English", "wait 1", "click Lobby.Disconnect", "wait 1", Count, "click Localisation.SetLanguage German");
            Assert.Empty(play.Errors);
            Assert.Single(play.Output.Split('\n').Where(l => l.StartsWith("Localisation.TranslationObservers.Count: ")).Distinct());
        }

        /// <summary>
        /// A sound volume of 0 stops the click that is playing. After a restart the saved values
        /// come back, and auto screenshot 2 is shown as Own.
        /// </summary>
        [Fact]
        public void SoundMusicAndAutoSaveSettingsTakeEffectAtOnceAndHoldAtTheNextStart()
        {
            Play play = new Play();
            play.Run("click AudioLoader.MenuClickSound", "click MenuGameSettings.SetSoundVolume 0.5", "show DGAudioSource.volume",
                "click MenuGameSettings.SetSoundVolume 0", "show DGAudioSource.isPlaying", "click MenuGameSettings.SetSoundVolume 0.5",
                "click MenuGameSettings.SetMusicVolume 0.25", "click MenuGameSettings.SetAutoScreenshot 2");
            Assert.Empty(play.Errors);
            Assert.Contains("DGAudioSource.volume: 0.5\nDGAudioSource.isPlaying: False", play.Output); // the playing click follows at once
            play.Run("click AudioLoader.MenuClickSound", "show DGAudioSource.volume", "show GlobalVars.MusicVolume", "show MenuGameSettings.AutoScreenshot");
            Assert.Empty(play.Errors);
            Assert.Contains("DGAudioSource.volume: 0.5\nGlobalVars.MusicVolume: 0.25\nMenuGameSettings.AutoScreenshot: Own", play.Output);
        }
    }
}
