/*
 * Runs one round of a timing game in which each hit refills a draining timer bar, and an emptied
 * bar costs a life. The integer side holds the round's state: 0 to 3 let Timer drain the bar and
 * count timeScore, 4 holds the bar full, 5 freezes it and is set on pause and game over, and 6
 * marks a dead hero. Start restores a continued run from PlayerPrefs and launches the GameReady
 * countdown. Update then polls the keys, drains the fever gauges, swaps heroes in dual mode and
 * starts Gone at zero life. Hits feed savingCat and savingGold into SaveCat, and the restart,
 * close and continue handlers write its rewards to PlayerPrefs and DatabaseManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using System;

using UnityEngine.Advertisements;


public class GameManager : MonoBehaviour
{
    SpawnPlayers spawnPlayers;
    UnityAdsManager unityAdsManager;
    DatabaseManager DBM;
    /// <summary>
    /// Most handlers fetch this again by the Hero tag, because ChangePlayer replaces the hero
    /// object partway through a round.
    /// </summary>
    Animator m_Anim;
    HeroSound heroSound;

    /// <summary>
    /// Hit counters for the current scene load only; Start zeroes them, so SaveCat's milestones
    /// count again from zero after a continue.
    /// </summary>
    int savingCat = 0;
    int savingGold = 0;

    /// <summary>
    /// Rewards for the run; SingleContinue carries them across the reload through PlayerPrefs, and
    /// the restart and close handlers add them to the stored totals.
    /// </summary>
    int getSave = 0;
    int getGold = 0;
    /// <summary>
    /// Gold per milestone step in SaveCat: 1 normally, 3 once UnlockCat3 is set.
    /// </summary>
    int plusGold = 0;

    public Text getGoldText;
    public Text getSaveText;

    public AudioClip backMusic;
    public AudioSource bM;

    public Image timer;
    public Image skillGage;
    public Image feverGage;

    public GameObject skillGageEffect;
    public float timeScore = 0f;
    public Text timeText = null;

    /// <summary>
    /// Start sets 1 for single and 2 for dual; 5 marks a round that has ended, which stops Timer
    /// and keeps the death branch in Update from running again.
    /// </summary>
    public int life = 0;
    public GameObject warnig;

    /// <summary>
    /// CheckMonster and FeverAttack also set this to the lane number they are given (1 or 2), which
    /// is still a draining state.
    /// </summary>
    public int side;
    public GameObject[] monsters;
    public Transform monsterSpwanPoint;

    public Button[] actionButton;
    public Button pauseButton;
    public GameObject[] feverButton;
    public GameObject gameOver;
    public GameObject gameOverSecond;
    public GameObject pauseCanvas;

    public GameObject defenceScreen;
    public GameObject feverScreen;
    public GameObject[] feverCutIn;

    /// <summary>
    /// Drain factor per frame, chosen from the timeScore band in Timer.
    /// </summary>
    float speedUp = 0f;    
    float timerNum = 1f;
    public GameObject count;

    public bool dual = false;
    public bool single = false;
    bool summon = false;

    bool fever = false;
    /// <summary>
    /// Built by LimitStatus from the unlocks; each unlock lowers the drain rate of the bar or the
    /// fever gauges by 0.01.
    /// </summary>
    float limitFever = 0f;

    float limitTimer = 0f;
    public GameObject firstMasage;

    // Start is called before the first frame update
    void Start()
    {
        // LimitStatus adds to its fields, so it must run once per scene and before Timer first
        // reads limitTimer.
        LimitStatus();
        savingCat = 0;
        savingGold = 0;

        bM.clip = backMusic;
        bM.Play();

        count.SetActive(true);
        pauseButton.interactable = false;

        Time.timeScale = 1f;

        // SecondPlay 1 means SingleContinue reloaded the scene; restoring its saved values keeps
        // the run's score and rewards going.
        if (PlayerPrefs.GetInt("SecondPlay") == 1)
        {
            getSave = PlayerPrefs.GetInt("GetSaveCat");
            getGold =PlayerPrefs.GetInt("GetGold");
            timeScore = PlayerPrefs.GetFloat("TimeScore");
        }

        if (PlayerPrefs.GetInt("SecondPlay") == 0)
        {
            timeScore = 0f;
        }

        //게임 준비 
        StartCoroutine(GameReady()); 

        // GameReady has already run up to its first wait here, touching only the buttons and side,
        // so these lookups are in place before anything in it uses them.
        DBM = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();        
        unityAdsManager = GameObject.Find("UnityAdsManager").GetComponent<UnityAdsManager>();
        spawnPlayers = GameObject.Find("SpawnPlayers").GetComponent<SpawnPlayers>();

        
        m_Anim = GameObject.FindGameObjectWithTag("Hero").GetComponent<Animator>();
        heroSound = GameObject.FindGameObjectWithTag("Hero").GetComponent<HeroSound>();

        m_Anim.Play("HeroStart");


        // If both flags are set, the single block runs last, and its values win.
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

        // GameReady stores FirstMasage as 1 after the first countdown, so the message is hidden on
        // every later load.
        if(PlayerPrefs.GetInt("FirstMasage") == 1)
        {
            firstMasage.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        InputKeboard();
        getGoldText.text = getGold.ToString();
        getSaveText.text = getSave.ToString();


        if (fever)
        {
            // Image.fillAmount is clamped to 0..1, so the skill gauge ends at exactly 0, which
            // FeverOn tests for. With no unlock the rate is 0.2 per second and fever lasts 5 s;
            // with limitFever 0.02 it is 0.18 per second, about 5.6 s.
            feverGage.fillAmount -= Time.deltaTime * (0.2f - limitFever);
            skillGage.fillAmount -= Time.deltaTime * (0.2f - limitFever);
        }

        // In dual mode losing the first life swaps in the second hero once: side 4 holds the timer
        // full during the cut-in, and ChangeCutIn later sets side to 1 to resume play.
        if (life == 1 && summon)
        {
            side = 4;
            ChangePlayer();
            StartCoroutine(ChangeCutIn());            
            summon= false;
        }

        // After death life is 5, so the bar and the score stop updating.
        if(life != 5)
            Timer();

        if(side == 4)
        {            
            timeScore = timeScore;
        }

        if (side == 6)
        {
            timeScore = timeScore;
        }

        // ToString("n2") gives two decimals with group separators in the current culture, so
        // 75.456 shows as 75.46.
        timeText.text = string.Format("{0:#.##}", timeScore.ToString("n2"));


        // Setting life to 5 makes this branch run once; the destroyed images are never touched
        // again, because Timer is skipped from then on.
        if (life <= 0)
        {
            side = 6;
            Destroy(timer);
            Destroy(feverGage);
            Destroy(skillGage);
            life = 5;

            StartCoroutine(Gone());
        }

        // Scaled time stops here, so WaitForSeconds coroutines such as ChangeCutIn do not advance
        // while the game is paused or over.
        if(side == 5)
        {
            timeScore = timeScore;
            //일시정지
            Time.timeScale = 0f;
        }
    }

    IEnumerator Gone()
    {
        fever = false;
        heroSound = GameObject.FindGameObjectWithTag("Hero").GetComponent<HeroSound>();
        heroSound.att.Stop();
        heroSound.Wea.Stop();
        // This loop indexes feverButton with actionButton's length, so feverButton needs at least
        // as many entries.
        for (int i = 0; i < actionButton.Length; i++)
        {
            feverButton[i].SetActive(false);
            actionButton[i].interactable = false;
        }
        
        m_Anim = GameObject.FindGameObjectWithTag("Hero").GetComponent<Animator>();
        m_Anim.Play("HeroDeath");

        // A dual round ends through its own block below, so it never shows the first attempt's
        // gameOver board beside gameOverSecond.
        if (PlayerPrefs.GetInt("SecondPlay") == 1)
        {
            RecordTime();
            DBM.User_SaveScore();
            yield return new WaitForSeconds(1.5f);
            GameOver();
        }

        // A first single attempt keeps no record or score save here; that waits for the restart or
        // close handler.
        if (PlayerPrefs.GetInt("SecondPlay") == 0 && !dual)
        {
            yield return new WaitForSeconds(1.5f);
            GameOver();            
        }   

        if(dual)
        {
            RecordTime();
            DBM.User_SaveScore();
            yield return new WaitForSeconds(1.5f);
            GameOver();
        }

        yield return new WaitForSeconds(0f);
    }

    /// <summary>
    /// The gameOver board appears only on a first single attempt; a continued run and dual mode
    /// show gameOverSecond. Each branch sets side to 5, and Update then freezes time.
    /// </summary>
    void GameOver()
    {
        if (PlayerPrefs.GetInt("SecondPlay") == 0 && !dual)
        {
            gameOver.SetActive(true);
            bM.Stop();
            side = 5;
            
        }

        if (PlayerPrefs.GetInt("SecondPlay") == 1)
        {
            // The ad is shown only when a continued run ends.
            unityAdsManager.ShowRewardedAd();
            gameOverSecond.SetActive(true);            
            bM.Stop();
            side = 5;
            
        }

        if(dual)
        {
            DBM.User_SaveScore();
            gameOverSecond.SetActive(true);
            bM.Stop();
            side = 5;
        }

    }

    /// <summary>
    /// Holds side at 4, so Timer keeps the bar full during the 4-second countdown. It then enables
    /// the buttons and the pause button and sets side to 1 to start the drain.
    /// </summary>
    IEnumerator GameReady() // << 코루틴 함수
    {
        for (int i = 0; i < actionButton.Length; i++)
        {
            actionButton[i].interactable = false;
        }
        side = 4;
        //카운트 시간;
        yield return new WaitForSeconds(4f);
        count.SetActive(false);
        for (int i = 0; i < actionButton.Length; i++)
        {
            actionButton[i].interactable = true;
        }
        Time.timeScale = 1f;
        side = 1;
        pauseButton.interactable = true;
        PlayerPrefs.SetInt("FirstMasage", 1);
    }

    /// <summary>
    /// Each frame of a draining state adds the frame time to timeScore and takes speedUp times the
    /// frame factor off the bar. When the bar empties, one life is lost and the bar refills.
    /// </summary>
    void Timer()
    {
        if (side == 0 || side == 1 || side == 2 || side == 3)
        {
            // timerNum follows elapsed time: a frame of 1/60 s drains speedUp * (1 + deltaTime),
            // about 0.0203 with speedUp 0.02, and a longer frame drains in proportion.
            timerNum = 60f * Time.deltaTime;
            timerNum += Time.deltaTime;
            timeScore += Time.deltaTime;
            // The bands are checked in rising order, so the highest one reached wins. From 10 up
            // to 21 none matches, and speedUp keeps its last value. At timeScore 100 with
            // limitTimer 0.01, speedUp is 0.045 - 0.01 = 0.035, which drains about 0.0356 per 1/60
            // s frame, so a full bar empties in about 28 frames.
            if(timeScore < 10f)
            {
                speedUp = 0.01f;
            }
            if(timeScore >= 21f)
            {
                speedUp = 0.02f;
            }
            if (timeScore >= 70f)
            {
                speedUp = 0.04f- limitTimer;
            }
            if (timeScore >= 90f)
            {
                speedUp = 0.045f- limitTimer;
            }
            if (timeScore >= 130f)
            {
                speedUp = 0.05f- limitTimer;
            }
            if (timeScore >= 150f)
            {
                speedUp = 0.07f- limitTimer;
            }
            if (timeScore >= 200f)
            {
                speedUp = 0.08f- limitTimer;
            }
            if (timeScore >= 250f)
            {
                speedUp = 0.09f- limitTimer;
            }

            timer.fillAmount -= (timerNum * speedUp);

            // The clamp at 0 lets this equality catch an emptied bar. A life is taken, and Update
            // handles life reaching 0 on its next pass.
            if(timer.fillAmount == 0 && life > 0)
            {
                life--;
                timer.fillAmount = timer.fillAmount + 1;
            }
            else if(timer.fillAmount == 0 && life == 0)
            {
                timer.fillAmount = 0f;
            }

            // The warning shows while a quarter of the bar or less remains.
            if(timer.fillAmount <= 0.25)
            {
                warnig.SetActive(true);
            }
            else if (timer.fillAmount > 0.25)
            {
                warnig.SetActive(false);
            }
        }
        else
        if(side == 4)
        {
            timer.fillAmount = 1f;
        }
        else if(side == 5)
        {
            timer.fillAmount = timer.fillAmount;
        }
        if(side == 6)
        {
            timeScore = timeScore;
        }

    }

    /// <summary>
    /// Called after every hit. Ten CheckMonster hits of 0.1 fill the skill gauge, and the clamp
    /// makes the &gt;= 1 test pass. That swaps the attack buttons for the fever buttons. Fever ends
    /// only on a call made after Update's drain has brought the gauge to exactly 0.
    /// </summary>
    void FeverOn()
    {
        if(skillGage.fillAmount >= 1)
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

        if(skillGage.fillAmount == 0f)
        {
            fever = false;            
            heroSound = GameObject.FindGameObjectWithTag("Hero").GetComponent<HeroSound>();
            heroSound.skillVoice.SetActive(false);
            skillGageEffect.SetActive(false);

            // Refills the fever gauge so the next fever starts full.
            feverGage.fillAmount = 1f;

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

    IEnumerator ChangeCutIn()
    {
        yield return new WaitForSeconds(2f);
        // Play resumes at side 1, also when a hit during the cut-in has set side to its lane.
        side = 1;
    }

    /// <summary>
    /// Stores phase 1 before SelectedCharacter. It then expects the old hero at child 0 of parant
    /// and the new one at child 1: it plays the new hero's cut-in and destroys the old one.
    /// </summary>
    void ChangePlayer()
    {
        PlayerPrefs.SetInt("phase", 1);
        spawnPlayers.SelectedCharacter();        
        m_Anim = spawnPlayers.parant.GetChild(1).gameObject.GetComponent<Animator>();
        m_Anim.Play("HeroCutIn");
        Destroy(spawnPlayers.parant.GetChild(0).gameObject);
    }

    IEnumerator feverStart()
    {
        yield return new WaitForSeconds(1f);
    }

    IEnumerator feverEnd()
    {
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// The repeats fire at 0, 0.3 s and so on up to 2.1 s, so eight monsters are spawned and moved
    /// before both are cancelled at 2.2 s.
    /// </summary>
    IEnumerator SkillAttakSystem()
    {
        InvokeRepeating("SpwanMonsters", 0f, 0.3f);
        InvokeRepeating("MoveMonsters", 0f, 0.3f);
        yield return new WaitForSeconds(2.2f);
        CancelInvoke("SpwanMonsters");
        CancelInvoke("MoveMonsters");
        m_Anim.Play("HeroSkillEnd");
        side = 1;
        // A hero who died during the skill (life 5) gets no attack buttons back.
        for (int i = 0; i < actionButton.Length; i++)
        {
            actionButton[i].interactable = life != 5;
        }
    }
    /// <summary>
    /// Side 0 keeps the bar draining while the buttons are off for the skill. Emptying the skill
    /// gauge here means the skill and fever both cost a full gauge.
    /// </summary>
    public void SkillAttack()
    {        
        for (int i = 0; i < actionButton.Length; i++)
        {
            actionButton[i].interactable = false;
        }
        side = 0;
        m_Anim.Play("HeroSkill");
        skillGage.fillAmount = 0f;
        skillGageEffect.SetActive(false);
        StartCoroutine(SkillAttakSystem());


    }

    /// <summary>
    /// Moves every Monster-tagged object 100 units against this object's up axis; with an unrotated
    /// manager that is straight down in local space.
    /// </summary>
    public void MoveMonsters()
    {
        GameObject[] moster;
        moster = GameObject.FindGameObjectsWithTag("Monster");

        for (int i = 0; i < moster.Length; i++)
        {
            moster[i].transform.localPosition -= transform.up * 100f;
        }
    }

    public void SpwanMonsters()
    {
        int t = UnityEngine.Random.Range(0, monsters.Length);
        // Random.Range with int bounds excludes the upper one, so every prefab index can be
        // chosen.
        GameObject instance = Instantiate(monsters[t], monsterSpwanPoint.position, monsterSpwanPoint.rotation);
        instance.transform.SetParent(monsterSpwanPoint);
        // Sibling index 0 puts the new monster first among the spawn point's children, so in a UI
        // hierarchy it draws behind the older ones.
        instance.transform.SetSiblingIndex(0);
        // SetParent keeps the world scale by default, so the local scale is reset to the prefab's
        // size under the spawn point.
        instance.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void CheckMonster(int num)
    {
        savingCat += 1;
        SaveCat();
        heroSound = GameObject.FindGameObjectWithTag("Hero").GetComponent<HeroSound>();
        m_Anim = GameObject.FindGameObjectWithTag("Hero").GetComponent<Animator>();        
        heroSound.att.clip = heroSound.attackSound[UnityEngine.Random.Range(0, heroSound.attackSound.Length)];
        heroSound.att.Play();
        heroSound.Wea.clip = heroSound.weaponSound;
        heroSound.Wea.Play();        
        timer.fillAmount = 1f;
        // With the clamp, ten normal hits fill the gauge from empty.
        skillGage.fillAmount += 0.1f;
        side = num;
        if (num == 1)
        {
            m_Anim.Play("HeroAttack02");
        }
        if (num == 2)
        {
            m_Anim.Play("HeroAttack01");
        }
        FeverOn();
    }

    /// <summary>
    /// A fever hit counts toward gold as well as cats. It refills the bar but adds nothing to the
    /// skill gauge, which keeps draining in Update.
    /// </summary>
    public void FeverAttack(int num)
    {
        savingCat += 1;
        savingGold += 1;
        SaveCat();
        heroSound = GameObject.FindGameObjectWithTag("Hero").GetComponent<HeroSound>();
        m_Anim = GameObject.FindGameObjectWithTag("Hero").GetComponent<Animator>();
        heroSound.att.clip = heroSound.attackSound[UnityEngine.Random.Range(0, heroSound.attackSound.Length)];
        heroSound.att.Play();
        heroSound.Wea.clip = heroSound.skillSound;
        heroSound.Wea.Play();

        side = num;
        timer.fillAmount = 1f;
        m_Anim.Play("HeroSkill");


        FeverOn();
    }

    /// <summary>
    /// Commits the run's gold and cats to the stored totals. It then clears SecondPlay and phase so
    /// the reloaded scene starts a fresh run.
    /// </summary>
    public void ReStartScene()
    {
        RecordTime();
        DBM.maxGold += getGold;
        DBM.User_SaveScore();
        PlayerPrefs.SetInt("SaveCat", PlayerPrefs.GetInt("SaveCat") + getSave);
        PlayerPrefs.SetInt("MaxSaveCat", PlayerPrefs.GetInt("MaxSaveCat") + getSave);
        PlayerPrefs.SetInt("phase", 0);
        PlayerPrefs.SetInt("SecondPlay", 0);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void ClosedGameMode()
    {
        RecordTime();
        DBM.maxGold += getGold;
        DBM.User_SaveScore();
        PlayerPrefs.SetInt("SaveCat", PlayerPrefs.GetInt("SaveCat") + getSave);
        PlayerPrefs.SetInt("MaxSaveCat", PlayerPrefs.GetInt("MaxSaveCat") + getSave);
        PlayerPrefs.SetInt("SecondPlay", 0);
        PlayerPrefs.SetInt("phase", 0);

        // The loading scene is picked by the stored language flag; with none set, this call loads
        // no scene.
        if (PlayerPrefs.GetInt("SeletedEnglish") == 1)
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

    /// <summary>
    /// Shows the money ad and commits the rewards like ClosedGameMode, but loads no scene itself.
    /// </summary>
    public void ClosedGameModeMoney()
    {
        unityAdsManager.ShowRewardedAdMoney();
        RecordTime();
        DBM.maxGold += getGold;
        DBM.User_SaveScore();
        PlayerPrefs.SetInt("SaveCat", PlayerPrefs.GetInt("SaveCat") + getSave);
        PlayerPrefs.SetInt("MaxSaveCat", PlayerPrefs.GetInt("MaxSaveCat") + getSave);
        PlayerPrefs.SetInt("SecondPlay", 0);
        PlayerPrefs.SetInt("phase", 0);
    }


    public void PauseScene()
    {
        side = 5;
        //일시정지
        Time.timeScale = 0f;
        pauseCanvas.SetActive(true);

        for (int i = 0; i < actionButton.Length; i++)
        {
            actionButton[i].interactable = false;
        }
    }

    public void ContinueScene()
    {
        side = 1;
        Time.timeScale = 1f;
        pauseCanvas.SetActive(false);

        // The attack buttons stay off during fever and once the round has ended (life 5).
        for (int i = 0; i < actionButton.Length; i++)
        {
            actionButton[i].interactable = !fever && life != 5;
        }
    }
    /// <summary>
    /// Saves the run's score and rewards with SecondPlay 1 before reloading, so Start restores
    /// them. They are added to the stored totals only when that continued run is later restarted or
    /// closed.
    /// </summary>
    public void SingleContinue()
    {
        PlayerPrefs.SetInt("GetSaveCat", getSave);
        PlayerPrefs.SetInt("SecondPlay", 1);
        PlayerPrefs.SetInt("phase", 0);
        PlayerPrefs.SetInt("GetGold", getGold);
        PlayerPrefs.SetFloat("TimeScore", timeScore);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void RecordTime()
    {

        // Keeps the largest timeScore ever recorded as BestMyScore.
        if (timeScore > PlayerPrefs.GetFloat("BestMyScore"))
        {
            PlayerPrefs.SetFloat("BestMyScore", timeScore);
        }
    }

    public void SaveCat()
    {
        // savingCat rises by one before each call, so each cat milestone is hit exactly once per
        // scene load, which gives at most four cats.
        if (savingCat == 50)
        {
            getSave += 1;
        }
        if (savingCat == 150)
        {
            getSave += 1;
        }
        if (savingCat == 200)
        {
            getSave += 1;
        }
        if (savingCat == 300)
        {
            getSave += 1;
        }

        if (PlayerPrefs.GetInt("UnlockCat3") == 0)
        {
            plusGold = 1;
        }
        if (PlayerPrefs.GetInt("UnlockCat3") == 1)
        {
            plusGold = 3;
        }
        // Gold milestones test exact savingGold values and scale with plusGold; with UnlockCat3,
        // reaching 40 adds 4 * 3 = 12 gold.
        if (savingGold == 10)
        {
            getGold += plusGold;
        }
        if (savingGold == 20)
        {
            getGold += plusGold;
        }
        if (savingGold == 30)
        {
            getGold += 2 * (plusGold);
        }
        if (savingGold == 40)
        {
            getGold += 4 * (plusGold);
        }
        if (savingGold == 50)
        {
            getGold += 4 * (plusGold);
        }
        if (savingGold == 60)
        {
            getGold += 6 * (plusGold);
        }
        if (savingGold == 70)
        {
            getGold += 6 * (plusGold);
        }
        if (savingGold == 80)
        {
            getGold += 8 * (plusGold);
        }
        if (savingGold == 90)
        {
            getGold += 8 * (plusGold);
        }
    }

    /// <summary>
    /// Each unlock adds 0.01. With all three set, limitTimer is 0.03 and limitFever is 0.02, so the
    /// top timer band drains at 0.09 - 0.03 = 0.06.
    /// </summary>
    void LimitStatus()
    {
        if(PlayerPrefs.GetInt("UnlockCat1") == 1)
        {
            limitTimer += 0.01f;
        }
        if (PlayerPrefs.GetInt("UnlockCat2") == 1)
        {
            limitTimer += 0.01f;
            limitFever += 0.01f;
        }
        if (PlayerPrefs.GetInt("UnlockCat4") == 1)
        {
            limitTimer += 0.01f;
            limitFever += 0.01f;
        }
    }

    /// <summary>
    /// An arrow key spawns and advances a monster, then scores a normal hit on lane 1 or 2. While
    /// fever is on, it also scores a FeverAttack in the same frame, so savingCat rises twice for
    /// one press.
    /// </summary>
    public void InputKeboard()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            SpwanMonsters();
            MoveMonsters();
            CheckMonster(1);

            FeverOn();

            if (fever)
            {
                FeverAttack(1);
            }
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            SpwanMonsters();
            MoveMonsters();
            CheckMonster(2);

            FeverOn();

            if (fever)
            {
                FeverAttack(2);
            }
        }


    }
}
