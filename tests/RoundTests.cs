/*
 * Plays the ordinary round scenes, Game and GameDual, through host commands. It checks spawning,
 * the countdown and the draining timer, hero swaps, fever, rewards, monsters, pause, continue,
 * restart and closing. Round loads a scene, waits out the 4 s countdown and returns its
 * GameManager, whose public life, side and monsters members tests read or replace directly. Timing
 * is checked by waiting just short of an expected moment and then just past it. Money is checked
 * both in the round's text and in the PlayerPrefs values that a close or a restart writes.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RoundTests : Play
    {
        /// <summary>Opens a round and waits out its 4 s countdown.</summary>
        static GameManager Round(string scene = "Game")
        {
            Run("scene " + scene);
            Run("wait 4");
            return Get<GameManager>("GameManager");
        }

        [Fact]
        public void SpawnPutsSlotOneInPhaseZeroSlotTwoLaterAndTheSavedPet()
        {
            // Slot 1 holds hero 2, slot 2 holds hero 3, and the saved pet is 2. The first load
            // spawns only hero 2 and pet 2.
            PlayerPrefs.SetInt("BattlNum1", 2);
            PlayerPrefs.SetInt("BattlNum2", 3);
            PlayerPrefs.SetInt("seletionIndexPet", 2);
            Run("scene Game");
            Assert.True(Shown("parant/Hero2(Clone)"));
            Assert.True(Shown("SpawnPets/pet2"));
            Assert.False(Shown("SpawnPets/pet0"));

            // After PhaseChage 1, the next load spawns the hero in slot 2 instead.
            Run("call SpawnPlayers PhaseChage 1");
            Run("scene Game");
            Assert.True(Shown("parant/Hero3(Clone)"));
            Assert.False(Shown("parant/Hero2(Clone)"));
        }

        [Fact]
        public void RoundCountsDownThenTapsRefillTheDrainingTimerUntilDeath()
        {
            // During the countdown the action button is off and the timer is full. At 4 s the
            // count disappears and the button turns on.
            Run("scene Game");
            Assert.True(Shown("GameManager/count"));
            Assert.False(On("actionButton0"));
            Assert.Equal("HeroStart", Playing("Hero0(Clone)"));
            Run("wait 3.9");
            Assert.Equal(1f, Fill("timer"));
            Run("wait 0.1");
            Assert.False(Shown("GameManager/count"));
            Assert.True(On("actionButton0"));

            Run("wait 1");
            // After 1 s the timer is below half.
            Assert.True(Fill("timer") < 0.5f);
            // A hit refills the timer to 1 and adds 0.1 to the skill gauge. A second hit from
            // LeftArrow makes it 0.2 and moves the attack animation on to 02.
            Get<GameManager>("GameManager").CheckMonster(2);
            Assert.Equal(1f, Fill("timer"));
            Assert.Equal(0.1f, Fill("skillGage"), 3);
            Assert.Equal("HeroAttack01", Playing("Hero0(Clone)"));
            Run("key LeftArrow");
            Assert.Equal(0.2f, Fill("skillGage"), 3);
            Assert.Equal("HeroAttack02", Playing("Hero0(Clone)"));

            // Without further hits, a warning shows by 1.5 s and the hero dies by 1.7 s. By then
            // the timer has lost its Image.
            Run("wait 1.5");
            Assert.True(Shown("warnig"));
            Run("wait 0.2");
            Assert.Equal("HeroDeath", Playing("Hero0(Clone)"));
            Assert.Null(GameObject.Find("GameManager/timer").GetComponent<UnityEngine.UI.Image>());
            Assert.False(Shown("gameOver"));
            // Game over comes 1.5 s after the death. It stops the bM source and sets timeScale to
            // 0, and the recorded time is over 2.5 s.
            Run("wait 1.5");
            Assert.True(Shown("gameOver"));
            Assert.False(Get<AudioSource>("bM").isPlaying);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(float.Parse(Text("timeText")) > 2.5f);
        }

        [Fact]
        public void DualRoundSwapsInTheSecondHeroWhenTheFirstLifeIsLostAndEndsOnItsOwnBoard()
        {
            // Hero 4 is in slot 2, and the dual round starts with 2 lives.
            PlayerPrefs.SetInt("BattlNum2", 4);
            var gm = Round("GameDual");
            Assert.Equal(2, gm.life);
            // After 1.7 s without hits, one life is lost. side becomes 4, the timer refills and
            // hero 4 cuts in, replacing hero 0.
            Run("wait 1.7");
            Assert.Equal(1, gm.life);
            Assert.Equal(4, gm.side);
            Assert.Equal(1f, Fill("timer"));
            Assert.Equal("HeroCutIn", Playing("Hero4(Clone)"));
            Assert.False(Shown("Hero0(Clone)"));
            // The timer stays full through the next 1.9 s. A hit then sets side to 1 within 0.2 s.
            Run("wait 1.9");
            Assert.Equal(1f, Fill("timer"));
            gm.CheckMonster(2);
            Run("wait 0.2");
            Assert.Equal(1, gm.side);
            // Without further hits hero 4 dies. The dual round ends on gameOverSecond, not
            // gameOver.
            Run("wait 1.8");
            Assert.Equal("HeroDeath", Playing("Hero4(Clone)"));
            Run("wait 3");
            Assert.True(Shown("gameOverSecond"));
            Assert.False(Shown("gameOver"));
        }

        [Fact]
        public void TenHitsStartFeverWhichEndsOnTheFirstHitAfterItDrains()
        {
            var gm = Round();
            // Nine hits leave fever off. The tenth shows the fever screen, the gauge effect and
            // the fever button, turns actionButton1 off and hides the defence screen.
            for (int i = 0; i < 9; i++)
            {
                gm.CheckMonster(1);
            }
            Assert.False(Shown("feverScreen"));
            gm.CheckMonster(1);
            Run("wait 0.1");
            Assert.True(Shown("feverScreen"));
            Assert.True(Shown("skillGageEffect"));
            Assert.True(Shown("feverButton0"));
            Assert.False(On("actionButton1"));
            Assert.False(Shown("defenceScreen"));

            // Twelve fever attacks 0.5 s apart outlast the gauge, which drains to 0. Fever then
            // ends, and the defence screen, the button and a full fever gauge come back, with 1
            // gold earned.
            for (int i = 0; i < 12; i++)
            {
                Run("call GameManager FeverAttack 1");
                Run("wait 0.5");
            }
            Assert.Equal(0f, Fill("skillGage"));
            Assert.False(Shown("feverScreen"));
            Assert.True(Shown("defenceScreen"));
            Assert.False(Shown("feverButton0"));
            Assert.True(On("actionButton1"));
            Assert.Equal(1f, Fill("feverGage"));
            Assert.Equal("1", Text("getGoldText"));
        }

        [Fact]
        public void SaveCatPaysCatsAndGoldOnlyAtItsSteps()
        {
            // Cat 3 is unlocked first. Forty fever attacks then earn 24 gold and save no cat.
            PlayerPrefs.SetInt("UnlockCat3", 1);
            var gm = Round();
            for (int i = 0; i < 40; i++)
            {
                gm.FeverAttack(1);
            }
            Run("wait 0.1");
            Assert.Equal("24", Text("getGoldText"));
            Assert.Equal("0", Text("getSaveText"));
            // The 10th CheckMonster hit saves one cat. The next 99 hits add none, and the 110th
            // saves the second.
            for (int i = 0; i < 10; i++)
            {
                gm.CheckMonster(1);
            }
            Run("wait 0.1");
            Assert.Equal("1", Text("getSaveText"));
            for (int i = 0; i < 99; i++)
            {
                gm.CheckMonster(1);
            }
            Run("wait 0.1");
            Assert.Equal("1", Text("getSaveText"));
            gm.CheckMonster(1);
            Run("wait 0.1");
            Assert.Equal("2", Text("getSaveText"));
        }

        [Fact]
        public void SkillAttackSendsMonsterWavesThatDieOnTheHeroForTwoSeconds()
        {
            var gm = Round();
            // SkillAttack plays HeroSkill, turns the action button off and empties the skill
            // gauge.
            gm.CheckMonster(1);
            Run("call GameManager SkillAttack");
            Assert.Equal("HeroSkill", Playing("Hero0(Clone)"));
            Assert.False(On("actionButton0"));
            Assert.Equal(0f, Fill("skillGage"));
            Run("wait 0.1");
            // The first monster found 0.1 s in is tracked. By 1.5 s it has died on the hero and
            // been deactivated, costing no life and leaving side at 0, while more monsters are
            // out.
            GameObject first = GameObject.FindGameObjectWithTag("Monster");
            Run("wait 1.4");
            Assert.Equal(1, gm.life);
            Assert.Equal(0, gm.side);
            Assert.EndsWith("_Death", first.GetComponent<Animator>().state);
            Assert.False(first.activeInHierarchy);
            Assert.True(GameObject.FindGameObjectsWithTag("Monster").Length > 1);
            Run("wait 0.8");
            // At 2.3 s HeroSkillEnd plays. The number of tagged monsters is then the same a second
            // later.
            Assert.Equal("HeroSkillEnd", Playing("Hero0(Clone)"));
            int count = GameObject.FindGameObjectsWithTag("Monster").Length;
            Run("wait 1");
            Assert.Equal(count, GameObject.FindGameObjectsWithTag("Monster").Length);
        }

        [Fact]
        public void MonstersDieOnTheHeroAndTakeALifeWhenStruckOnTheWrongSide()
        {
            var gm = Round();
            // Only the kind at index 0 is left to spawn, and the one at index 1 is kept for the
            // second half.
            GameObject blue = gm.monsters[1];
            gm.monsters = new[] { gm.monsters[0] };
            for (int i = 0; i < 3; i++)
            {
                // After three left taps, the third child of the spawn point plays its white death
                // with a sound. It costs no life and is gone 0.2 s later.
                Run("key LeftArrow");
            }
            Run("wait 0.05");
            GameObject white = GameObject.Find("monsterSpwanPoint").transform.GetChild(2).gameObject;
            Assert.Equal("Monster_White_Death", white.GetComponent<Animator>().state);
            Assert.True(white.GetComponent<AudioSource>().isPlaying);
            Assert.Equal(1, gm.life);
            Run("wait 0.2");
            Assert.False(white.activeInHierarchy);

            // The new round spawns only the index 1 kind. The same taps then set side to 6 and
            // kill the hero, while life stays 1.
            gm = Round();
            gm.monsters = new[] { blue };
            for (int i = 0; i < 3; i++)
            {
                Run("key LeftArrow");
            }
            Assert.Equal(1, gm.life);
            Run("wait 0.05");
            Assert.Equal("Monster_Blue_Death", GameObject.Find("monsterSpwanPoint").transform.GetChild(2).GetComponent<Animator>().state);
            Assert.Equal(6, gm.side);
            Assert.Equal("HeroDeath", Playing("Hero0(Clone)"));
        }

        [Fact]
        public void PauseFreezesTheRoundUntilContinueWhichKeepsTheAttackButtonsOffInFeverAndAfterDeath()
        {
            var gm = Round();
            // Paused at 0.5 s, the canvas shows and the action button is off. Five seconds later
            // the timer and life are unchanged.
            Run("wait 0.5");
            Run("call GameManager PauseScene");
            float fill = Fill("timer");
            Assert.True(Shown("pauseCanvas"));
            Assert.False(On("actionButton0"));
            Run("wait 5");
            Assert.Equal(fill, Fill("timer"));
            Assert.Equal(1, gm.life);
            // Continue hides the canvas and turns the button back on, and the timer drains again.
            Run("call GameManager ContinueScene");
            Assert.False(Shown("pauseCanvas"));
            Assert.True(On("actionButton0"));
            Run("wait 0.2");
            Assert.True(Fill("timer") < fill);

            // Ten hits start fever. Pausing and continuing during fever keeps the action button
            // off while the fever button shows.
            for (int i = 0; i < 10; i++)
            {
                gm.CheckMonster(1);
            }
            Run("call GameManager PauseScene");
            Run("call GameManager ContinueScene");
            Assert.True(Shown("feverButton0"));
            Assert.False(On("actionButton0"));
            // By 1.7 s the hero has died. Continuing after the death also keeps the button off.
            Run("wait 1.7");
            Assert.Equal("HeroDeath", Playing("Hero0(Clone)"));
            Run("call GameManager PauseScene");
            Run("call GameManager ContinueScene");
            Assert.False(On("actionButton0"));
        }

        [Fact]
        public void ContinueCarriesRewardsAndTimeAndCloseBanksThem()
        {
            // English sends the close to LoadingE and then MainE. SaveCat starts at 3.
            Chosen("English");
            PlayerPrefs.SetInt("SaveCat", 3);
            var gm = Round();
            // Fifty fever attacks followed by 3.5 s without hits end the round.
            for (int i = 0; i < 50; i++)
            {
                gm.FeverAttack(1);
            }
            Run("wait 3.5");
            Assert.True(Shown("gameOver"));
            string time = Text("timeText");
            // SingleContinue reloads Game with 12 gold, 1 saved cat and the same time.
            Run("call GameManager SingleContinue");
            Assert.Equal("Game", Scene);
            Assert.Equal("12", Text("getGoldText"));
            Assert.Equal("1", Text("getSaveText"));
            Assert.Equal(time, Text("timeText"));

            // Closing banks the gold (5000 to 5012), raises SaveCat to 4, clears SecondPlay and
            // stores the time as the best score. MainE shows 5012 after 1.1 s.
            Run("call GameManager ClosedGameMode");
            Assert.Equal("LoadingE", Scene);
            Assert.Equal(5012, PlayerPrefs.GetInt("set_userGold"));
            Assert.Equal(4, PlayerPrefs.GetInt("SaveCat"));
            Assert.Equal(0, PlayerPrefs.GetInt("SecondPlay"));
            Assert.Equal(PlayerPrefs.GetFloat("TimeScore"), PlayerPrefs.GetFloat("BestMyScore"));
            Assert.True(PlayerPrefs.GetFloat("BestMyScore") > 1f);
            Run("wait 1.1");
            Assert.Equal("MainE", Scene);
            Assert.Equal("5012", Text("myGold"));
        }

        [Fact]
        public void RestartBanksTheRoundAndKeepsTheBestTime()
        {
            // The best time is preset to 100 so that the short round cannot replace it.
            PlayerPrefs.SetFloat("BestMyScore", 100f);
            var gm = Round();
            for (int i = 0; i < 10; i++)
            {
                gm.FeverAttack(1);
            }
            Run("wait 0.5");
            // Restarting banks the 1 gold from ten fever attacks (5001), resets the round's gold
            // text to 0 and brings the countdown back.
            Run("call GameManager ReStartScene");
            Assert.Equal("Game", Scene);
            Assert.Equal(5001, PlayerPrefs.GetInt("set_userGold"));
            Assert.Equal("0", Text("getGoldText"));
            Assert.Equal(100f, PlayerPrefs.GetFloat("BestMyScore"));
            Assert.True(Shown("GameManager/count"));
        }
    

        [Fact]
        public void MoneyAdShowsThenMovesOnToTheLoadingScene()
        {
            Chosen("Korean");
            // One fever attack comes before the close. Under Korean the money close prints a
            // rewarded video and goes to Loading.
            Round().FeverAttack(1);
            Assert.Contains("showing rewardedVideo", Said("call GameManager ClosedGameModeMoney"));
            Assert.Equal("Loading", Scene);
            Assert.Equal(0, PlayerPrefs.GetInt("SecondPlay"));
        }

        [Fact]
        public void ContinuedRoundEndsWithTheRewardedAdAndTheMoneyButtonStillMovesOn()
        {
            Chosen("English");
            Round();
            Run("wait 3.5");
            // The continued round ends on its own, with the rewarded ad within 7.5 s. After that
            // the money button prints no ad but still moves on to LoadingE.
            Run("call GameManager SingleContinue");
            Assert.Contains("showing rewardedVideo", Said("wait 7.5"));
            Assert.True(Shown("gameOverSecond"));
            Assert.DoesNotContain("showing", Said("call GameManager ClosedGameModeMoney"));
            Assert.Equal("LoadingE", Scene);
        }
    }
}
