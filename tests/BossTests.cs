/*
 * Drives boss rounds through the host commands and checks how the boss's weapons fall, how the
 * boss falls, losing and continuing, fever and pause. Each test first calls Boss, which loads the
 * Boss scene and waits out the countdown before returning the scene's GameManagerBoss. Direct
 * calls such as CheckMonster or FeverAttack therefore land on a round that is already running.
 * Hits come from those calls or from key commands. Results are read back from named objects' text,
 * fill amounts and animator states, and from PlayerPrefs.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BossTests : Play
    {
        /// <summary>Opens a boss round and waits out its 4 s countdown.</summary>
        static GameManagerBoss Boss()
        {
            // The full 4 s wait comes first so that the returned manager is mid-round when a test
            // starts striking.
            Run("scene Boss");
            Run("wait 4");
            return Get<GameManagerBoss>("GameManagerBoss");
        }

        [Fact]
        public void BossFallsOnceBothCountsAndItsLifeAreSpent()
        {
            var gm = Boss();
            // Colour 1 is struck until the weapon at index 2 is gone. The weapon test shows this
            // is the moment the red count reaches 0.
            while (gm.bossWeapons[2].activeSelf)
            {
                gm.CheckMonster(1);
            }
            // The 0.02 s frame lets texts and animators update before they are read.
            Run("wait 0.02");
            Assert.Equal("0", Text("red"));
            // With the red count spent, one more red strike must leave the energy bar unchanged
            // and start no boss animation.
            float energy = Fill("bossEnergy");
            gm.CheckMonster(1);
            Run("wait 0.02");
            Assert.Equal(energy, Fill("bossEnergy"));
            Assert.Null(Playing("Boss"));

            // Blue strikes then take down the weapons up to index 5. After that the boss plays
            // Boss_Damage.
            while (gm.bossWeapons[5].activeSelf)
            {
                gm.CheckMonster(2);
            }
            Assert.Equal("Boss_Damage", Playing("Boss"));
            // The loop stops after at most 20 strikes. A boss whose energy never reaches 0 then
            // fails the next assertion instead of hanging the test.
            for (int i = 0; i < 20 && Fill("bossEnergy") > 0f; i++)
            {
                gm.CheckMonster(2);
                Run("wait 0.02");
            }
            Assert.Equal("Boss_Dead", Playing("Boss"));
            Assert.False(On("actionButton0"));
            // The clear board must be absent 1.4 s after the death and present by 1.6 s, which
            // pins its delay between those two times.
            Run("wait 1.4");
            Assert.False(Shown("gameClearBoard"));
            Run("wait 0.2");
            Assert.True(Shown("gameClearBoard"));
            Assert.Equal("1", Text("bossKillCount"));

            // The test calls AddBossKillCount itself. Afterwards 5100 gold and BossKilled 1 are
            // expected in PlayerPrefs.
            Run("call GameManagerBoss AddBossKillCount");
            Assert.Equal(5100, PlayerPrefs.GetInt("set_userGold"));
            Assert.Equal(1, PlayerPrefs.GetInt("BossKilled"));
        }

        [Fact]
        public void WeaponsFallAtTwentyFiveTenAndZero()
        {
            var gm = Boss();
            GameObject[] w = gm.bossWeapons;
            // The first red strike only damages the weapon at index 1, which plays its damage
            // animation.
            gm.CheckMonster(1);
            Assert.Equal("Boss_Weapon02_Damage", w[1].GetComponent<Animator>().state);
            foreach (string left in new[] { "25", "10", "0" })
            {
                // Maps each expected red count to the weapon that falls with it: 25 to index 0, 10
                // to index 1 and 0 to index 2.
                int weapon = left == "25" ? 0 : left == "10" ? 1 : 2;
                while (w[weapon].activeSelf)
                {
                    gm.CheckMonster(1);
                }
                Run("wait 0.02");
                Assert.Equal(left, Text("red"));
                Assert.Equal("Boss_Weapon_Dead", w[weapon].GetComponent<Animator>().state);
                // The next weapon must still be up after each fall. The weapon at index 2 has no
                // next weapon to check, hence the weapon == 2 short-circuit.
                Assert.True(weapon == 2 || w[weapon + 1].activeSelf);
            }
            // The weapon at index 3, which belongs to the blue phase, is still up once all the red
            // weapons are down.
            Assert.True(w[3].activeSelf);
        }

        [Fact]
        public void LostBossRoundContinuesWithItsCountsAndEndsWithTheAd()
        {
            var gm = Boss();
            // Thirty strikes of each colour spend both counts, and the round is then left to run
            // out.
            for (int i = 0; i < 30; i++)
            {
                gm.CheckMonster(1);
                gm.CheckMonster(2);
            }
            Run("wait 0.02");
            // The counts are saved here so the test can check that the continue carries them over.
            string red = Text("red"), blue = Text("blue");
            // Game over must not show at 8.5 s but must show by 9 s.
            Run("wait 8.5");
            Assert.False(Shown("gameOver"));
            Run("wait 0.5");
            Assert.True(Shown("gameOver"));
            Assert.Equal("HeroDeath", Playing("Hero0(Clone)"));

            Run("call GameManagerBoss SingleContinue");
            Assert.Equal("Boss", Scene);
            Assert.Equal(red, Text("red"));
            Assert.Equal(blue, Text("blue"));
            // Said captures what the 13 s wait prints: the rewarded video message, after which
            // gameOverSecond shows.
            Assert.Contains("showing rewardedVideo", Said("wait 13"));
            Assert.True(Shown("gameOverSecond"));
        }

        [Fact]
        public void FeverTakesTwoOfEachColourATapUntilItDrains()
        {
            Boss();
            // Nine taps leave fever off, and the tenth tap starts it.
            for (int i = 0; i < 9; i++)
            {
                Run("key LeftArrow");
            }
            Assert.False(Shown("feverScreen"));
            string blue = Text("blue");
            Run("key LeftArrow");
            Assert.True(Shown("feverScreen"));
            // During fever each tap takes 2 from the blue count, whether it is a left tap or a
            // right tap.
            Assert.Equal(int.Parse(blue) - 2, int.Parse(Text("blue")));
            Run("key RightArrow");
            Assert.Equal(int.Parse(blue) - 4, int.Parse(Text("blue")));
            Assert.Equal("HeroSkill", Playing("Hero0(Clone)"));

            // By 2.6 s the fever has drained. The next tap ends it without taking any count and
            // switches to the defence screen.
            Run("wait 2.6");
            Run("key RightArrow");
            Assert.False(Shown("feverScreen"));
            Assert.True(Shown("defenceScreen"));
            Assert.Equal(int.Parse(blue) - 4, int.Parse(Text("blue")));
        }

        [Fact]
        public void FeverHitsPlayEveryDamageSound()
        {
            var gm = Boss();
            var heard = new System.Collections.Generic.HashSet<string>();
            // Thirty hits sample the clip on the mD source. Both damage clips must turn up, and no
            // other clip, so this relies on enough draws.
            for (int i = 0; i < 30; i++)
            {
                gm.FeverAttack(1);
                heard.Add(Get<AudioSource>("mD").clip.name);
            }
            Assert.Equal(new[] { "monstersDamage0", "monstersDamage1" }, new System.Collections.Generic.SortedSet<string>(heard));
        }

        [Fact]
        public void PauseRestartAndCloseTheBossRound()
        {
            // Korean is chosen because closing a round then leads to the Loading scene, as the
            // close below expects.
            Chosen("Korean");
            Boss();
            Run("call GameManagerBoss PauseScene");
            // The fill read at pause must be unchanged after 3 s, and it must drop once the round
            // continues.
            float fill = Fill("timer");
            Run("wait 3");
            Assert.True(Shown("pauseCanvas"));
            Assert.Equal(fill, Fill("timer"));
            Run("call GameManagerBoss ContinueScene");
            Run("wait 0.1");
            Assert.True(Fill("timer") < fill);

            Run("call GameManagerBoss ReStartScene");
            Assert.Equal("Boss", Scene);
            // A restart brings the countdown back.
            Assert.True(Shown("GameManagerBoss/count"));
            Run("call GameManagerBoss ClosedGameMode");
            Assert.Equal("Loading", Scene);
        }
    }
}
