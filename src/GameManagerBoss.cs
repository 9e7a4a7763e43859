/*
 * Runs one boss fight: the hero works through counts of red and blue monster hits, then each
 * further hit lowers the boss's life to zero. Start reads saved progress from PlayerPrefs and runs
 * a four-second countdown. Update then drives the shared state each frame: it drains the turn
 * timer, clamps the counts and decides loss or win through the life field. Attacks fill the skill
 * gauge and, when it is full, switch to fever attacks that hit both colors. side gates the timer,
 * with 4 holding it full and 5 freezing time, and life 5 marks a finished round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManagerBoss : MonoBehaviour {
    private SpawnPlayers spawnPlayers;
    private UnityAdsManager unityAdsManager;
    private DatabaseManager DBM;
    private Animator m_Anim;
    private Animator boss;
    private HeroSound heroSound;
    private int bossKill;

    public AudioClip backMusic;
    public AudioSource bM;
    public AudioClip[] monstersDamage;
    public AudioClip bossDamage;
    public AudioSource mD;

    public Text bossKillCount;

    public GameObject[] bossWeapons;

    public GameObject gameClearBoard;
    public GameObject warnig;

    public Image timer;
    public Image skillGage;
    public Image feverGage;

    public GameObject skillGageEffect;

    public int life;

    public int side;//0. hero 행동중 1. 빨간몬스터 공격 2. 파란몬스터 공격 3.보스 공격 4.게임 준비 중 5. 승리

    public Button[] actionButton;
    public Button pauseButton;
    public GameObject[] feverButton;

    public GameObject gameOver;
    public GameObject gameOverSecond;
    public GameObject pauseCanvas;
    public GameObject defenceScreen;
    public GameObject feverScreen;
    public GameObject[] feverCutIn;
    public GameObject count;

    public bool dual;
    public bool single;

    private bool summon;
    private bool fever;

    private int redCount;
    private int blueCount;

    private int bossLife;

    public Text red;
    public Text blue;

    public Image bossEnergy;

    private float timerNum = 1;
    /// <summary>
    /// Scales each frame's drain of the timer bar; Timer shows the worked rate.
    /// </summary>
    private float speedUp = 0.02f;
    // Use this for initialization
    void Start () {
        bM.clip = backMusic;
        bM.Play();

        DBM = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();
        spawnPlayers = GameObject.Find("SpawnPlayers").GetComponent<SpawnPlayers>();
        unityAdsManager = GameObject.Find("UnityAdsManager").GetComponent<UnityAdsManager>();
        heroSound = GameObject.FindGameObjectWithTag("Hero").GetComponent<HeroSound>();
        m_Anim = GameObject.FindGameObjectWithTag("Hero").GetComponent<Animator>();
        boss = GameObject.FindGameObjectWithTag("Boss").GetComponent<Animator>();
        // Random.Range on ints excludes the upper bound, so the boss takes 9 to 14 hits; at 14 the
        // energy bar, fed bossLife * 0.1, stays clamped full until fewer than 10 remain.
        bossLife = Random.Range(9, 15);
        bossKill = PlayerPrefs.GetInt("BossKilled");
        PlayerPrefs.SetInt("Onion", 1);

        count.SetActive(true);
        pauseButton.interactable = false;
        // Time.timeScale is global and survives scene loads, so a reload after a pause or a
        // finished round (both leave it at 0) would stay frozen without this.
        Time.timeScale = 1;

        // SecondPlay 1 marks a continued run: the monster counts saved by SingleContinue are
        // restored instead of rolled anew.
        if(PlayerPrefs.GetInt("SecondPlay") == 1)
        {
            redCount = PlayerPrefs.GetInt("RedCount");
            blueCount = PlayerPrefs.GetInt("BlueCount");
        }

        if(PlayerPrefs.GetInt("SecondPlay") == 0)
        {
            // Gives 160 to 209 hits per color, since the upper bound is excluded.
            redCount = Random.Range(160, 210);
            blueCount = Random.Range(160, 210);
        }

        StartCoroutine(GameReady());

        m_Anim.Play("HeroStart");

        // dual gives two lives and arms the one-time character swap in Update; single gives one
        // life and no swap. With both flags off, life keeps its serialized value.
        if (dual)
        {
            summon = true;
            life = 2;
        }

        if (single)
        {
            summon = false;
            life = 1;
        }
    }
	
	// Update is called once per frame
	void Update () {
        InputKeboard();
        bossEnergy.fillAmount = bossLife * 0.1f;

        red.text = redCount.ToString();
        blue.text = blueCount.ToString();

        if (fever)
        {
            // At 0.4 per second a full gauge drains in 2.5 seconds; Image.fillAmount clamps at 0,
            // which is the exact value FeverOn checks to end fever.
            feverGage.fillAmount -= Time.deltaTime * 0.4f;
            skillGage.fillAmount -= Time.deltaTime * 0.4f;
        }

        // Fires once when the first life is lost: side 4 holds the timer full, and ChangeCutIn
        // later sets side to 1 so play resumes.
        if (life == 1 && summon == true)
        {
            side = 4;
            ChangePlayer();
            StartCoroutine(ChangeCutIn());
            summon = false;
        }

        // Once Gone or Win has destroyed the timer Image, Timer must not run again, and life 5
        // ensures it doesn't.
        if(life != 5)
        {
            Timer();
        }

        // FeverAttack subtracts 2 at a time and can push a count below zero; this clamp restores 0
        // for the display and for the exact-0 test in CheckMonster.
        if(redCount <= 0)
        {
            redCount = 0;
        }

        if (blueCount <= 0)
        {
            blueCount = 0;
        }


        // Setting life to 5 in the same frame keeps this branch and Timer from running again, so
        // Gone starts once.
        if(life <= 0)
        {
            Destroy(timer);
            Destroy(feverGage);
            Destroy(skillGage);
            life = 5;
            StartCoroutine(Gone());
        }

        // Only an exact 0 ends the fight; each hit lowers bossLife by one from a positive start.
        // life 5 marks the round as over, so Win starts once.
        if(bossLife == 0 && life != 5)
        {
            Destroy(timer);
            Destroy(feverGage);
            Destroy(skillGage);
            life = 5;
            StartCoroutine(Win());
        }

        // This is applied every frame while side is 5, so any other reset of timeScale to 1 is
        // overridden until side changes, as it does in ContinueScene.
        if(side == 5)
        {
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Plays the hero's death and waits 1.5 scaled seconds before the game-over board; the loop
    /// expects feverButton to have at least as many entries as actionButton.
    /// </summary>
    IEnumerator Gone()
    {
        fever = false;
        heroSound = GameObject.FindGameObjectWithTag("Hero").GetComponent<HeroSound>();
        heroSound.att.Stop();
        heroSound.Wea.Stop();

        for (int i = 0; i < actionButton.Length; i++)
        {
            feverButton[i].SetActive(false);
            actionButton[i].interactable = false;
        }

        m_Anim = GameObject.FindGameObjectWithTag("Hero").GetComponent<Animator>();
        m_Anim.Play("HeroDeath");
        yield return new WaitForSeconds(1.5f);
        GameOver();
        yield return new WaitForSeconds(0);
    }


    /// <summary>
    /// Shuts down input the same way as Gone, but plays the boss death and stops the music before
    /// GameClear.
    /// </summary>
    IEnumerator Win()
    {
        fever = false;
        for (int i = 0; i < actionButton.Length; i++)
        {
            feverButton[i].SetActive(false);
            actionButton[i].interactable = false;
        }

        boss.Play("Boss_Dead");
        bM.Stop();
        yield return new WaitForSeconds(1.5f);
        GameClear();
        yield return new WaitForSeconds(0);
    }

    /// <summary>
    /// Runs under the countdown shown by Start: side 4 keeps the timer full and the buttons stay
    /// off for 4 seconds, then play begins at side 1.
    /// </summary>
    IEnumerator GameReady()
    {
        for (int i = 0; i < actionButton.Length; i++)
        {     
            actionButton[i].interactable = false;

        }

        side = 4;
        yield return new WaitForSeconds(4f);
        count.SetActive(false);

        for (int i = 0; i < actionButton.Length; i++)
        {
            actionButton[i].interactable = true;
        }
        Time.timeScale = 1f;
        side = 1;
        pauseButton.interactable = true;
    }

    public void Timer()
    {
        if(side == 0 || side == 1 || side == 2 || side == 3)
        {
            // timerNum follows elapsed time: a frame of 1/60 s drains (0.1 + deltaTime) * 0.02,
            // about 0.0023, so a full bar empties in about 7.2 seconds at any frame rate.
            timerNum = 6f * Time.deltaTime;
            timerNum += Time.deltaTime;
            timer.fillAmount -= timerNum * speedUp;
            
            // fillAmount is clamped to 0..1, so a frame that drains past the end lands on exactly
            // 0; a life is spent and ++ refills the bar to 1. With two lives, the first empty bar
            // drops life to 1 and Update then swaps the character.
            if (timer.fillAmount == 0 && life > 0)
            {
                life--;
                timer.fillAmount++;
            }

            if(timer.fillAmount == 0 && life == 0)
            {
                timer.fillAmount = 0;
            }

            // The warning shows for the last quarter of the bar, about 1.8 seconds at the drain
            // rate worked out above.
            if (timer.fillAmount <= 0.25)
            {
                warnig.SetActive(true);
            }

            if (timer.fillAmount > 0.25)
            {
                warnig.SetActive(false);
            }
        }

        if (side == 4)
        {
            timer.fillAmount = 1f;
        }

        if (side == 5)
        {
            timer.fillAmount = timer.fillAmount;
        }
    }

    /// <summary>
    /// Called after attacks. A full gauge (about ten normal hits of 0.1) turns fever on and swaps
    /// the action buttons for the fever buttons; an empty gauge turns it off and refills feverGage.
    /// Update only drains the gauges, so the end of fever is noticed at the next call here, not
    /// when the gauge reaches 0.
    /// </summary>
    void FeverOn()
    {
        if (skillGage.fillAmount >= 1)
        {        
            fever = true;
            heroSound = GameObject.FindGameObjectWithTag("Hero").GetComponent<HeroSound>();
            heroSound.skillVoice.SetActive(true);
            skillGageEffect.SetActive(true);

            for (int i = 0; i < actionButton.Length; i++)
            {
                actionButton[i].interactable = false;
            }
            
            for (int i = 0; i < feverButton.Length; i++)
            {
                feverButton[i].SetActive(true);
            }

            feverScreen.SetActive(true);
            defenceScreen.SetActive(false);
        }

        if(skillGage.fillAmount == 0)
        {
            heroSound = GameObject.FindGameObjectWithTag("Hero").GetComponent<HeroSound>();
            heroSound.skillVoice.SetActive(false);
            fever = false;
            skillGageEffect.SetActive(false);
            feverGage.fillAmount = 1;

            for (int i = 0; i < feverButton.Length; i++)
            {
                feverButton[i].SetActive(false);
            }

            for (int i = 0; i < actionButton.Length; i++)
            {
                actionButton[i].interactable = true;
            }

            feverScreen.SetActive(false);
            defenceScreen.SetActive(true);
        }
    }

    IEnumerator feverStart()
    {
        yield return new WaitForSeconds(1f);
    }

    IEnumerator feverEnd()
    {
        yield return new WaitForSeconds(1f);
    }

    IEnumerator ChangeCutIn()
    {
        yield return new WaitForSeconds(1f);
        side = 1;
    }

    /// <summary>
    /// Marks phase 1 and calls SpawnPlayers.SelectedCharacter. It then treats child 1 of parant as
    /// the new hero and destroys child 0, so the new hero must be child 1 when that call returns.
    /// </summary>
    void ChangePlayer()
    {
        PlayerPrefs.SetInt("phase", 1);
        spawnPlayers.SelectedCharacter();
        m_Anim = spawnPlayers.parant.GetChild(1).gameObject.GetComponent<Animator>();
        m_Anim.Play("HeroCutIn");
        Destroy(spawnPlayers.parant.GetChild(0).gameObject);
    }

    /// <summary>
    /// On a continued run the loss also triggers a rewarded ad and uses the second board; either
    /// way side 5 then freezes time through Update.
    /// </summary>
    void GameOver()
    {
        if(PlayerPrefs.GetInt("SecondPlay") == 0)
        {
            gameOver.SetActive(true);
            side = 5;
        }

        if(PlayerPrefs.GetInt("SecondPlay") == 1)
        {
            unityAdsManager.ShowRewardedAd();
            gameOverSecond.SetActive(true);
            side = 5;
        }
    }

    void GameClear()
    {
        if (PlayerPrefs.GetInt("SecondPlay") == 0)
        {
            gameClearBoard.SetActive(true);
            // Shows the count including this win; the stored count only grows when
            // AddBossKillCount is called.
            bossKillCount.text = (bossKill + 1).ToString();
            side = 5;
        }

        if (PlayerPrefs.GetInt("SecondPlay") == 1)
        {
            unityAdsManager.ShowRewardedAd();
            gameClearBoard.SetActive(true);
            bossKillCount.text = (bossKill + 1).ToString();
            side = 5;
        }
    }

    /// <summary>
    /// A normal attack on color num (1 red, 2 blue). It sets side, plays sounds, adds 0.1 to the
    /// skill gauge and takes one hit off that color while any remain. Once both counts are 0, each
    /// call here hits the boss instead: after 160 red and 170 blue hits, the next 9 to 14 attacks
    /// empty bossLife.
    /// </summary>
    public void CheckMonster(int num)
    {
        heroSound = GameObject.FindGameObjectWithTag("Hero").GetComponent<HeroSound>();
        m_Anim = GameObject.FindGameObjectWithTag("Hero").GetComponent<Animator>();
        heroSound.att.clip = heroSound.attackSound[Random.Range(0, heroSound.attackSound.Length)];
        heroSound.att.Play();

        heroSound.Wea.clip = heroSound.weaponSound;
        heroSound.Wea.Play();
        skillGage.fillAmount += 0.1f;
        side = num;

        if(num == 1)
        {    
            m_Anim.Play("HeroAttack02");

            if (redCount > 0)
            {
                mD.clip = monstersDamage[0];
                mD.Play();
                redCount--;
                bossWeapons[0].GetComponent<Animator>().Play("Boss_Weapon02_Damage"); //빨간 몬스터 무기
                bossWeapons[1].GetComponent<Animator>().Play("Boss_Weapon02_Damage");
                bossWeapons[2].GetComponent<Animator>().Play("Boss_Weapon02_Damage");
            }
        }

        if(num == 2)
        {
            m_Anim.Play("HeroAttack01");
 
            if (blueCount > 0)
            {
                mD.clip = monstersDamage[1];
                mD.Play();
                blueCount--;
                bossWeapons[3].GetComponent<Animator>().Play("Boss_Weapon01_Damage"); //파란 몬스터 무기
                bossWeapons[4].GetComponent<Animator>().Play("Boss_Weapon01_Damage");
                bossWeapons[5].GetComponent<Animator>().Play("Boss_Weapon01_Damage");
            }
        }

        FeverOn();

        BossWeaponForce();

        if (redCount == 0 & blueCount == 0)//보스 공격 해야함
        {
            bossLife--;
            boss.Play("Boss_Damage");
            mD.clip = bossDamage;
            mD.Play();
        }
    }

    /// <summary>
    /// Each color loses its three weapons in steps: the first at 25 or fewer hits left, the second
    /// at 10, the third at 0. It runs after every attack, so weapons already disabled are replayed
    /// and disabled again.
    /// </summary>
    void BossWeaponForce()//보스무기 힘 제어
    {
        if (redCount <= 25)
        {
            bossWeapons[0].GetComponent<Animator>().Play("Boss_Weapon_Dead");
            bossWeapons[0].SetActive(false);
        }
        if (redCount <= 10)
        {
            bossWeapons[1].GetComponent<Animator>().Play("Boss_Weapon_Dead");
            bossWeapons[1].SetActive(false);
        }
        if (redCount <= 0)
        {
            bossWeapons[2].GetComponent<Animator>().Play("Boss_Weapon_Dead");
            bossWeapons[2].SetActive(false);
        }
        if (blueCount <= 25)
        {
            bossWeapons[3].GetComponent<Animator>().Play("Boss_Weapon_Dead");
            bossWeapons[3].SetActive(false);
        }
        if (blueCount <= 10)
        {
            bossWeapons[4].GetComponent<Animator>().Play("Boss_Weapon_Dead");
            bossWeapons[4].SetActive(false);
        }
        if (blueCount <= 0)
        {
            bossWeapons[5].GetComponent<Animator>().Play("Boss_Weapon_Dead");
            bossWeapons[5].SetActive(false);
        }
    }

    /// <summary>
    /// A fever attack hits both colors for 2 each and animates all six weapons. The boss is hit
    /// once both counts are at or below 0, because this can overshoot: from 1 red and 0 blue, one
    /// attack gives -1 and -2.
    /// </summary>
    public void FeverAttack(int num)
    {
        heroSound = GameObject.FindGameObjectWithTag("Hero").GetComponent<HeroSound>();
        m_Anim = GameObject.FindGameObjectWithTag("Hero").GetComponent<Animator>();
        heroSound.Wea.clip = heroSound.skillSound;
        heroSound.Wea.Play();

        side = num;

        m_Anim.Play("HeroSkill");
        mD.clip = monstersDamage[Random.Range(0, monstersDamage.Length)];
        mD.Play();
        redCount -= 2;
        blueCount -= 2;
        bossWeapons[0].GetComponent<Animator>().Play("Boss_Weapon02_Damage");
        bossWeapons[1].GetComponent<Animator>().Play("Boss_Weapon02_Damage");
        bossWeapons[2].GetComponent<Animator>().Play("Boss_Weapon02_Damage");
        bossWeapons[3].GetComponent<Animator>().Play("Boss_Weapon01_Damage");
        bossWeapons[4].GetComponent<Animator>().Play("Boss_Weapon01_Damage");
        bossWeapons[5].GetComponent<Animator>().Play("Boss_Weapon01_Damage");

        // Called before FeverOn so the weapon states use the lowered counts; FeverOn then ends
        // fever if the gauge has drained to 0.
        BossWeaponForce();

        FeverOn();

        if (redCount <= 0 & blueCount <= 0)//보스 공격 해야함
        {
            bossLife--;
            boss.Play("Boss_Damage");
            mD.clip = bossDamage;
            mD.Play();
        }
    }

    /// <summary>
    /// Clears the continue and phase flags, so the reloaded scene rolls fresh counts and starts at
    /// phase 0.
    /// </summary>
    public void ReStartScene()
    {
        PlayerPrefs.SetInt("phase", 0);
        PlayerPrefs.SetInt("SecondPlay",0);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Picks the loading scene from the language flags; if none is 1, no scene is loaded.
    /// </summary>
    public void ClosedGameMode()
    {
        PlayerPrefs.SetInt("SecondPlay", 0);
        PlayerPrefs.SetInt("phase", 0);

        if(PlayerPrefs.GetInt("SeletedEnglish") == 1)
        {
            SceneManager.LoadScene("LoadingE");
        }

        if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
        {
            SceneManager.LoadScene("LoadingJ");
        }

        if (PlayerPrefs.GetInt("SeletedKorean") == 1)
        {
            SceneManager.LoadScene("Loading");
        }
    }

    public void ClosedGameModeMoney()
    {
        unityAdsManager.ShowRewardedAdMoney();
        PlayerPrefs.SetInt("SecondPlay", 0);
        PlayerPrefs.SetInt("phase", 0);
    }

    /// <summary>
    /// side 5 stops Timer from draining, and Update keeps timeScale at 0 while the pause canvas is
    /// up.
    /// </summary>
    public void PauseScene()
    {
        side = 5;
        Time.timeScale = 0;
        pauseCanvas.SetActive(true);

        for(int i = 0; i < actionButton.Length; i++)
        {
            actionButton[i].interactable = false;
        }
    }

    public void ContinueScene()
    {
        side = 1;
        Time.timeScale = 1;
        pauseCanvas.SetActive(false);

        // The attack buttons stay off during fever and once the round has ended (life 5).
        for (int i = 0; i < actionButton.Length; i++)
        {
            actionButton[i].interactable = !fever && life != 5;
        }
    }

    /// <summary>
    /// Saves the remaining counts and SecondPlay 1, then reloads; Start reads them back, so the
    /// retry begins with the hits already landed taken off.
    /// </summary>
    public void SingleContinue()
    {
        PlayerPrefs.SetInt("SecondPlay", 1);
        PlayerPrefs.SetInt("phase", 0);
        PlayerPrefs.SetInt("BlueCount", blueCount);
        PlayerPrefs.SetInt("RedCount", redCount);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void AddBossKillCount()
    {
        // Adds 100 gold and persists both the kill count and the gold; bossKill was read in Start,
        // so repeated calls keep adding.
        bossKill++;
        DBM.maxGold += 100;
        DBM.User_SaveGoods();
        PlayerPrefs.SetInt("BossKilled", bossKill);
    }

    /// <summary>
    /// Both arrows follow the same order: a normal hit if not in fever, then FeverOn, then a fever
    /// hit if fever is on. The press that fills the gauge therefore gives a normal hit and a fever
    /// hit in the same frame.
    /// </summary>
    public void InputKeboard()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            if (!fever)
            {
                CheckMonster(1);
            }

            FeverOn();

            if (fever)
            {
                FeverAttack(1);
            }   
        }       

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            if (!fever)
            {
                CheckMonster(2);
            }

            FeverOn();

            if (fever)
            {
                FeverAttack(2);
            }
        }
    }
}
