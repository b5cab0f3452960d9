using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The start: the menu comes up with Steam in the saved language; a new language shows at once and is kept.</summary>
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
        }
    }
}
