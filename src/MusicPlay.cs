using UnityEngine;

public class MusicPlay : MonoBehaviour
{
    //사운드 선언 0. 배경음 1. 목소리
    public AudioSource musics;
    public AudioSource Uisound;
    public AudioSource Uisound2;

    // 음악 선언
    public AudioClip[] AudioClips;
    
    //UI 음악
    public AudioClip[] UiAudioClips;

    /// <summary>
    /// Lobby makes Start play AudioClips[0]; otherwise nothing plays until a method below is
    /// called.
    /// </summary>
    public bool Lobby;
    // Start is called before the first frame update
    void Start()
    {
        if (Lobby == true)
        {
            musics.clip = AudioClips[0];
            musics.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void Remember()
    {
        //리멤버가 나올 때 로비 멤버 선언
        // 배경음악 리모트
        musics.clip = AudioClips[1];
        musics.Play();

    }

    public void LobbyPlay()
    {
        //로비 멤버 선언
        // 배경음악 로비
        musics.clip = AudioClips[0];
        musics.Play();
    }

    public void PlayMusic(int num)
    {
        // Looping is switched on even when num is out of range and nothing new plays.
        musics.loop = true;
        // 배경음악 선언

        for (int i = 0; i < AudioClips.Length; i++)
        {
            if (i == num)
            {
                musics.clip = AudioClips[num];
                musics.Play();
            }
        }

    }
    public void PlayUIMusic(int num)
    {
        //총알 발견, 폭탄 던지기
        if (num == 11)
        {
            Uisound2.clip = UiAudioClips[11];
            Uisound2.Play();
        }
        //UI 사운드 선언
        for(int i = 0; i < UiAudioClips.Length; i++)
        {
            if (i == num && num != 11)
            {
                Uisound.clip = UiAudioClips[num];
                Uisound.Play();
            }
        }
    }

    public void PlayRandom()
    {
        // A random pick plays once without looping.
        musics.loop = false;

        int plays = Random.Range(0, AudioClips.Length);
        musics.clip = AudioClips[plays];
        musics.Play();

    }

    public void StopMusic()
    {
        musics.Stop();
    }
}
