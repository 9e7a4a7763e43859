/*
 * Drives the opening story, the lobby replay of that story, the tutorial and the loading screen
 * through text commands passed to Run. It then checks which objects are shown, which scene is
 * active and which PlayerPrefs values were written. Each test first picks a language with Chosen,
 * and the scene names it expects at the end carry the matching J or E suffix.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StoryTests : Play
    {
        [Fact]
        public void OpeningTellsTwentyOneStepsThenStartsTheTutorialOfTheLanguage()
        {
            Chosen("Japanese");
            Run("scene Opening");
            // After twenty NextScene calls page 20 is up while page 14 stays visible and page 13
            // is hidden, so earlier pages are not all cleared as the story moves on.
            for (int i = 0; i < 20; i++)
            {
                Run("call Opening NextScene");
            }
            Assert.Equal("Opening", Scene);
            Assert.True(Shown("story20"));
            Assert.False(Shown("story13"));
            Assert.True(Shown("story14"));

            // The twenty-first call leaves the opening for the Japanese tutorial and sets
            // TitlePoint to 1.
            Run("call Opening NextScene");
            Assert.Equal("TutorialJ", Scene);
            Assert.Equal(1, PlayerPrefs.GetInt("TitlePoint"));
        }

        [Fact]
        public void StoryReplayInTheLobbyEndsInTheLobbyAndPagesWithOMKnext()
        {
            Chosen("English");
            Run("scene MainE");
            // In the lobby the story pages with OMKnext: after 21 calls page 21 is shown and the
            // next object is off.
            for (int i = 0; i < 21; i++)
            {
                Run("call Opening OMKnext");
            }
            Assert.True(Shown("Opening/story21"));
            Assert.False(On("Opening/next"));

            // Paging the same replay with NextScene instead keeps the game in MainE, leaves the
            // counter num at 0 and writes no TitlePoint.
            Run("scene MainE");
            for (int i = 0; i < 21; i++)
            {
                Run("call Opening NextScene");
            }
            Assert.Equal("MainE", Scene);
            Assert.Equal(0, Get<Opening>("Opening").num);
            Assert.Equal(0, PlayerPrefs.GetInt("TitlePoint"));
        }

        [Fact]
        public void TutorialWaitsForTheSignUpAndEndsInTheLobby()
        {
            Chosen("English");
            Run("scene TutorialE");
            // Three calls reach step3, where nextBttn stays hidden, so the tutorial cannot go on
            // until a pet is unlocked.
            for (int i = 0; i < 3; i++)
            {
                Run("call Tutorial NextScene");
            }
            Assert.True(Shown("step3"));
            Assert.False(Shown("nextBttn"));

            // Unlocking pet 2 stores its unlock flag and selection index 2 and brings up the
            // second next button.
            Run("call Tutorial UnlockFirstPet 2");
            Assert.True(Shown("nextBttnSecond"));
            Assert.Equal(1, PlayerPrefs.GetInt("UnlockPet2"));
            Assert.Equal(2, PlayerPrefs.GetInt("seletionIndexPet"));
            Run("call Tutorial NextAferPet");
            Assert.True(Shown("step4"));
            Assert.False(Shown("nextBttnSecond"));

            // Before any registration NextAferSign leaves the tutorial at step4 and keeps skip
            // hidden.
            Run("call Tutorial NextAferSign");
            Assert.True(Shown("step4"));
            Assert.False(Shown("skip"));

            // Registering the name Mimi and waiting 0.1 seconds stores UserName, after which
            // NextAferSign reaches step5.
            Run("type set_username Mimi");
            Run("call DatabaseManager User_Register");
            Run("wait 0.1");
            Assert.Equal("Mimi", PlayerPrefs.GetString("UserName"));
            Run("call Tutorial NextAferSign");
            Assert.True(Shown("step5"));
            Assert.True(Shown("skip"));
            Assert.True(Shown("nextBttn"));

            Run("call Tutorial NextScene");
            Run("call Tutorial NextScene");
            Assert.True(Shown("background1"));
            Assert.True(Shown("hand0"));
            Assert.True(Shown("nextBttnThird"));
            // The loop counter follows the step numbers: nine calls take the tutorial from step 7
            // to step16, where ToMainBttn replaces nextBttnThird.
            for (int i = 7; i < 16; i++)
            {
                Run("call Tutorial NextScene");
            }
            Assert.True(Shown("step16"));
            Assert.True(Shown("hand7"));
            Assert.True(Shown("ToMainBttn"));
            Assert.False(Shown("nextBttnThird"));
            Run("call Tutorial ToMain");
            Assert.Equal("MainE", Scene);
        }

        [Fact]
        public void LoadingShowsOneMessageThenTheLobbyOfTheLanguageAndToTitleLeaves()
        {
            Chosen("Japanese");
            Run("scene LoadingJ");
            // Exactly one of the three loading messages may be shown.
            int shown = 0;
            for (int i = 0; i < 3; i++)
            {
                shown += Shown("loadingMasage" + i) ? 1 : 0;
            }
            Assert.Equal(1, shown);
            // The switch to MainJ comes after 0.9 and within 1.1 seconds of loading the scene.
            Run("wait 0.9");
            Assert.Equal("LoadingJ", Scene);
            Run("wait 0.2");
            Assert.Equal("MainJ", Scene);

            Run("scene LoadingJ");
            Run("call Loading ToTitle");
            Run("wait 1.1");
            Assert.Equal("TitleJ", Scene);

            // A loading screen with netTrue on loads nothing by itself; its ToTitle still leaves.
            Engine.AddScene("NetLoading", () => new GameObject("Loading").AddComponent<Loading>().netTrue = true);
            Run("scene NetLoading");
            Run("call Loading ToTitle");
            // No wait is run here, so the scene must already have changed when ToTitle returns.
            Assert.Equal("TitleJ", Scene);
        }
    }
}
