/*
 * Tests the plain Title scene and TitleGlobal, whose language board and per-language canvases
 * decide where the game goes next. Where the start button leads depends on TitlePoint: with it
 * unset the game goes to Opening, and with it at 1 it goes to the lobby. One test changes the UI
 * culture to check how the device language picks a canvas.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TitleTests : Play
    {
        [Fact]
        public void TitleStartsTheOpeningFirstAndTheLobbyLater()
        {
            Run("scene Title");
            Run("call Title OpenLoad");
            Assert.True(Shown("loadCloud"));
            Run("call Title CloseLoad");
            Assert.False(Shown("loadCloud"));

            // ToNext plays GameIn on the start button and turns it off; the scene changes after
            // 1.9 and within 2.1 seconds.
            Run("call Title ToNext");
            Assert.Equal("GameIn", Playing("startButton"));
            Assert.False(On("startButton"));
            Run("wait 1.9");
            Assert.Equal("Title", Scene);
            Run("wait 0.2");
            Assert.Equal("Opening", Scene);

            Run("scene Title");
            // ToMain goes straight to Main and sets TitlePoint to 1, so the following ToNext ends
            // in Main instead of Opening.
            Run("call Title ToMain");
            Assert.Equal("Main", Scene);
            Assert.Equal(1, PlayerPrefs.GetInt("TitlePoint"));
            Run("scene Title");
            Run("call Title ToNext");
            Run("wait 2.1");
            Assert.Equal("Main", Scene);
        }

        [Fact]
        public void LanguageBoardHighlightsAndChoosesALanguage()
        {
            Run("scene TitleGlobal");
            Assert.True(Shown("langSelectBoard"));
            Assert.False(Shown("langCanJ"));
            // The highlight moves between languages: choosing E hides the J highlight.
            Run("call Title_Global SelectButtonJ");
            Assert.True(Shown("langSelectBJ"));
            Run("call Title_Global SelectButtonE");
            Assert.False(Shown("langSelectBJ"));
            Assert.True(Shown("langSelectBE"));

            // Choosing the Japanese canvas hides the board, shows langCanJ and stores
            // SeletedJapanese as 1.
            Run("call Title_Global SelectCanvasJ");
            Assert.False(Shown("langSelectBoard"));
            Assert.True(Shown("langCanJ"));
            Assert.Equal(1, PlayerPrefs.GetInt("SeletedJapanese"));
            Run("call Title_Global OpenLoadJ");
            Assert.True(Shown("loadCloudJ"));
            Run("call Title_Global CloseLoadJ");
            Assert.False(Shown("loadCloudJ"));

            Run("call Title_Global ToNextJ");
            Assert.False(On("startButtonJ"));
            Run("wait 2.1");
            Assert.Equal("Opening", Scene);

            // With TitlePoint set, TitleJ opens on the Japanese canvas and ToNextJ leads to MainJ.
            PlayerPrefs.SetInt("TitlePoint", 1);
            Run("scene TitleJ");
            Assert.True(Shown("langCanJ"));
            Run("call Title_Global ToNextJ");
            Run("wait 2.1");
            Assert.Equal("MainJ", Scene);
        }

        [Fact]
        public void DeviceLanguagePicksTheCanvasUnlessThePlayerChoseAnother()
        {
            // The culture is restored in finally so later tests do not run under Korean.
            CultureInfo before = CultureInfo.CurrentUICulture;
            try
            {
                // With a Korean device culture TitleGlobal skips the board and opens langCanK.
                CultureInfo.CurrentUICulture = new CultureInfo("ko-KR");
                Run("scene TitleGlobal");
                Assert.True(Shown("langCanK"));
                Assert.False(Shown("langSelectBoard"));
                Run("call Title_Global ToNextK");
                Run("wait 2.1");
                Assert.Equal("Opening", Scene);

                Engine.Reset();
                Host.Scenes.Register();
                // A language chosen by the player takes precedence over the Korean device culture,
                // and no Korean choice is stored.
                Chosen("English");
                Run("scene TitleGlobal");
                Assert.True(Shown("langCanE"));
                Assert.False(Shown("langCanK"));
                Assert.Equal(0, PlayerPrefs.GetInt("SeletedKorean"));
            }
            finally
            {
                CultureInfo.CurrentUICulture = before;
            }
        }
    }
}
