/*
 * Checks the lobby (Main) scene: the starting goods, registration and the coupon, cat and pet
 * selection, unlocks, ads, the exit dialog and music. Tests arrange state by writing PlayerPrefs
 * before they load a scene. They read results from PlayerPrefs and from named UI objects. Loading
 * Main a second time shows that what a test stored survives a fresh start of the scene. A command
 * such as "call Cats SelectNum1 2" calls a method on the named object with the given argument.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LobbyTests : Play
    {
        [Fact]
        public void GoodsAreGrantedOnceKeptAcrossStartsAndGrowWithTheCoupon()
        {
            // The first start grants 5000 gold and 10 cat stones. Loading Main again must not
            // grant them a second time.
            Run("scene Main");
            Assert.Equal("5000", Text("myGold"));
            Assert.Equal("10", Text("myCatStone"));
            Run("scene Main");
            Assert.Equal("5000", Text("myGold"));

            // type fills set_username before User_Register reads it. The 0.1 s wait gives the
            // registration time to store UserName.
            Run("type set_username Neko");
            Run("call DatabaseManager User_Register");
            Run("wait 0.1");
            Assert.Equal("Neko", PlayerPrefs.GetString("UserName"));

            // The coupon adds 4000 gold (5000 to 9000) in both the text and PlayerPrefs. It then
            // disables its button and closes its window, so it can be used only once.
            Run("call DatabaseManager User_CouponRegister");
            Assert.Equal("9000", Text("myGold"));
            Assert.Equal(9000, PlayerPrefs.GetInt("set_userGold"));
            Assert.False(On("couponbutton"));
            Assert.False(Shown("couponWindow"));

            // ToMain reloads Main, and the 9000 gold is still shown.
            Run("call DatabaseManager ToMain");
            Assert.Equal("Main", Scene);
            Assert.Equal("9000", Text("myGold"));
        }

        [Fact]
        public void CatSelectionShowsTheModelMarksAndBattleSlots()
        {
            // These values are written before the load, so the scene starts with cat 2 unlocked
            // and selected.
            PlayerPrefs.SetInt("CatPoint", 2);
            PlayerPrefs.SetInt("UnlockCat2", 1);
            PlayerPrefs.SetInt("seletionIndex", 2);
            Run("scene Main");
            Assert.True(Shown("Cats/cat2"));
            Assert.False(Shown("Cats/cat0"));
            // The selectPlace marker sits under catPlace2, the place of the selected cat.
            Assert.Equal("catPlace2", Get<Transform>("selectPlace").parent.name);
            Assert.False(Shown("catLock2"));
            Assert.True(Shown("catLock1"));

            // SelectNum1 2 puts cat 2 in battle slot 1. Cat 2's button for that slot turns off,
            // while cat 0's stays on.
            Run("call Cats SelectNum1 2");
            Assert.Equal(2, PlayerPrefs.GetInt("BattlNum1"));
            Assert.True(Shown("selectedImage2"));
            Assert.False(Shown("readyImage2"));
            Assert.True(Shown("Cat2/selectNum1"));
            Assert.False(On("Cat2/selectButton1"));
            Assert.True(On("Cat0/selectButton1"));

            // Select only changes which model is shown. seletionIndex changes only when
            // SaveSeletion runs.
            Run("call Cats Select 0");
            Assert.True(Shown("Cats/cat0"));
            Assert.False(Shown("Cats/cat2"));
            Run("call Cats SaveSeletion");
            Assert.Equal(0, PlayerPrefs.GetInt("seletionIndex"));
        }

        [Fact]
        public void BattleSlotsSwapWhenACatTakesTheOtherSlot()
        {
            PlayerPrefs.SetInt("CatPoint", 2);
            PlayerPrefs.SetInt("UnlockCat1", 1);
            PlayerPrefs.SetInt("UnlockCat2", 1);
            Run("scene Main");
            // Cat 1 takes slot 1 and cat 2 takes slot 2. Giving slot 1 to cat 2 swaps the two
            // cats, and giving slot 2 back to cat 2 swaps them again.
            Run("call Cats SelectNum1 1");
            Run("call Cats SelectNum2 2");
            Run("call Cats SelectNum1 2");
            Assert.Equal(2, PlayerPrefs.GetInt("BattlNum1"));
            Assert.Equal(1, PlayerPrefs.GetInt("BattlNum2"));
            Run("call Cats SelectNum2 2");
            Assert.Equal(1, PlayerPrefs.GetInt("BattlNum1"));
            Assert.Equal(2, PlayerPrefs.GetInt("BattlNum2"));
            Assert.True(Shown("Cat2/selectNum2"));
            Assert.True(Shown("Cat1/selectNum1"));
            // The lobby marks follow the final slots.
            Assert.True(Shown("lobbyselected1"));
            Assert.True(Shown("lobbyIdle0"));
        }

        [Fact]
        public void GoldUnlocksACatWithItsEffectTagAndMarks()
        {
            Run("scene Main");
            Assert.True(Shown("catLock2"));
            Assert.False(Shown("Cat2/selectButton1"));

            // The unlock costs 1000 of the 5000 gold. It raises CatPoint to 2, shows the select
            // tag and puts cat 2 in battle slot 2.
            Run("call Cat2 UnlockUseGold 1000");
            Assert.Equal("4000", Text("myGold"));
            Assert.Equal(1, PlayerPrefs.GetInt("UnlockCat2"));
            Assert.Equal(2, PlayerPrefs.GetInt("CatPoint"));
            Assert.True(Shown("tutoTagSelect"));
            Assert.True(Shown("Cat2/selectButton1"));
            Assert.False(Shown("Cat2/UnlockButton"));
            Assert.False(Shown("Cat2/lockcat"));
            Assert.False(Shown("catLock2"));
            Assert.Equal(2, PlayerPrefs.GetInt("BattlNum2"));
            // The unlock effect spawns under the cat and is gone within 0.6 s.
            Assert.True(Shown("Cat2/UnlockEffectPlace/UnlockEffect(Clone)"));
            Run("wait 0.6");
            Assert.False(Shown("Cat2/UnlockEffectPlace/UnlockEffect(Clone)"));

            // After a reload the cat stays unlocked: its unlock button stays hidden.
            Run("scene Main");
            Assert.False(Shown("Cat2/UnlockButton"));
            Assert.True(Shown("Cat2/selectButton2"));
        }

        [Fact]
        public void UnlocksAreRefusedWithTooFewGoodsOrABelowFiveLab()
        {
            Run("scene Main");
            // Each refusal shows its own notice and changes nothing: 11 stones when 10 are held,
            // 5001 gold when 5000 are held, and lab level 4.
            Run("call Cat1 UnlockUseStone 11");
            Assert.True(Shown("notStone"));
            Run("call Cat1 UnlockUseGold 5001");
            Assert.True(Shown("notGold"));
            PlayerPrefs.SetInt("LabLevel", 4);
            Run("call Cat1 UnlockUseLab");
            Assert.True(Shown("notLab"));
            Assert.Equal(0, PlayerPrefs.GetInt("UnlockCat1"));
            Assert.False(Shown("tutoTagSelect"));
            Assert.Equal("5000", Text("myGold"));

            // Exactly the 10 stones held are enough, which leaves 0.
            Run("call Cat1 UnlockUseStone 10");
            Assert.Equal("0", Text("myCatStone"));
            Assert.Equal(1, PlayerPrefs.GetInt("UnlockCat1"));
            // At lab level 5 UnlockUseLab unlocks cat 3 without spending gold.
            PlayerPrefs.SetInt("LabLevel", 5);
            Run("call Cat3 UnlockUseLab");
            Assert.Equal(1, PlayerPrefs.GetInt("UnlockCat3"));
            Assert.False(Shown("catLock3"));
            Assert.Equal("5000", Text("myGold"));
        }

        [Fact]
        public void PetSelectionSavesWithItsEffectAndCountsPoints()
        {
            // Pet 1 is unlocked and saved before the load, so the lobby opens on pet 1 with its
            // marker in petPlace1.
            PlayerPrefs.SetInt("UnlockPet1", 1);
            PlayerPrefs.SetInt("seletionIndexPet", 1);
            Run("scene Main");
            Assert.True(Shown("Pets/pet1"));
            Assert.False(Shown("petLock1"));
            Assert.True(Shown("petLock0"));
            Assert.Equal("petPlace1", Get<Transform>("PetBoard/petPlace1/selectPlace").parent.name);

            // Select 2 moves the pet marker. SaveSeletion stores index 2 and plays the unlock
            // effect, which is gone within 0.6 s.
            Run("call Pets Select 2");
            Assert.True(Shown("Pets/pet2"));
            Assert.False(Shown("Pets/pet1"));
            Assert.True(Shown("PetBoard/petPlace2/selectPlace"));
            Run("call Pets SaveSeletion");
            Assert.Equal(2, PlayerPrefs.GetInt("seletionIndexPet"));
            Assert.True(Shown("PetBoard/UnlockEffectPlace/UnlockEffect(Clone)"));
            Run("wait 0.6");
            Assert.False(Shown("PetBoard/UnlockEffectPlace/UnlockEffect(Clone)"));

            // One AddPetPoint before the reload and one after it total 2, so PetPoint survives the
            // reload.
            Run("call Pets AddPetPoint");
            Run("scene Main");
            Run("call Pets AddPetPoint");
            Assert.Equal(2, PlayerPrefs.GetInt("PetPoint"));
            Assert.True(Shown("Pets/pet2"));
        }

        [Fact]
        public void LobbyAdsShowEveryFifthTimeAndPayTheRewardInGold()
        {
            Run("scene Main");
            // The first five aset calls print nothing and the sixth shows an interstitial. After
            // that, four silent calls come before the next one.
            for (int i = 0; i < 5; i++)
            {
                Assert.Equal("", Said("call LobbyAdsManager aset"));
            }
            Assert.Contains("showing interstitial", Said("call LobbyAdsManager aset"));
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal("", Said("call LobbyAdsManager aset"));
            }
            Assert.Contains("showing interstitial", Said("call LobbyAdsManager aset"));

            Run("call AdMobManager CanshowAD");
            Assert.True(Shown("adLoaded"));
            // With the reward amount set to 70, ShowVI raises the gold from 5000 to 5070.
            // GiveToYou then adds 100, making 5170.
            GoogleMobileAds.Api.RewardBasedVideoAd.Instance.reward.Amount = 70;
            Assert.Contains("showing rewarded video", Said("call LobbyAdsManager ShowVI"));
            Assert.Equal("5070", Text("myGold"));
            Run("call AdMobManager GiveToYou");
            Assert.Equal("5170", Text("myGold"));

            // After a reload ShowVI still pays 70 (5170 to 5240), so the gold was kept.
            Run("scene Main");
            Run("call LobbyAdsManager ShowVI");
            Assert.Equal("5240", Text("myGold"));
        }

        [Fact]
        public void NoLobbyAdsAfterLobbyAdsTrue()
        {
            // With LobbyAdsTrue set, both ad buttons are hidden and aset prints nothing even
            // though LobbyAds is 5. The LobbyAds count is reset to 0.
            PlayerPrefs.SetInt("LobbyAdsTrue", 1);
            PlayerPrefs.SetInt("LobbyAds", 5);
            Run("scene Main");
            Assert.False(Shown("adsButton0"));
            Assert.False(Shown("adsButton1"));
            Assert.Equal("", Said("call LobbyAdsManager aset"));
            Assert.Equal(0, PlayerPrefs.GetInt("LobbyAds"));
        }

        [Fact]
        public void EscapeShowsTheExitDialogOfTheLanguageAndPauses()
        {
            Chosen("Japanese");
            Run("scene MainJ");
            // Escape shows only the Japanese dialog and sets timeScale to 0. Cancelling brings it
            // back to 1, and quitting sets Engine.quitRequested.
            Run("key Escape");
            Assert.True(Shown("ExitJ"));
            Assert.False(Shown("ExitE"));
            Assert.Equal(0f, Time.timeScale);
            Run("call AndroidExit ApplicationQuitCancle");
            Assert.False(Shown("ExitJ"));
            Assert.Equal(1f, Time.timeScale);
            Run("call AndroidExit ApplicationQuit");
            Assert.True(Engine.quitRequested);
        }

        [Fact]
        public void MusicPlaysTheLobbyTuneAndTheChosenSounds()
        {
            // The lobby starts with music0 playing. Remember switches to music1, and LobbyPlay
            // switches back to music0.
            Run("scene Main");
            var music = Get<AudioSource>("musics");
            Assert.Equal("music0", music.clip.name);
            Assert.True(music.isPlaying);
            Run("call MusicPlay Remember");
            Assert.Equal("music1", music.clip.name);
            Run("call MusicPlay LobbyPlay");
            Assert.Equal("music0", music.clip.name);
            Run("call MusicPlay PlayMusic 2");
            Assert.Equal("music2", music.clip.name);
            Assert.True(music.loop);

            // UI sound 11 goes to Uisound2 and leaves Uisound without a clip, while sound 3 goes
            // to Uisound.
            Run("call MusicPlay PlayUIMusic 11");
            Assert.Equal("uiSound11", Get<AudioSource>("Uisound2").clip.name);
            Assert.Null(Get<AudioSource>("Uisound").clip);
            Run("call MusicPlay PlayUIMusic 3");
            Assert.Equal("uiSound3", Get<AudioSource>("Uisound").clip.name);
            Assert.True(Get<AudioSource>("Uisound").isPlaying);

            // PlayRandom turns looping off. Only the clip's name prefix is checked.
            Run("call MusicPlay PlayRandom");
            Assert.False(music.loop);
            Assert.StartsWith("music", music.clip.name);
            Run("call MusicPlay StopMusic");
            Assert.False(music.isPlaying);
        }
    }
}
