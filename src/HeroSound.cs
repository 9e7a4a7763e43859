using UnityEngine;

/// <summary>
/// Only holds the hero's clips and audio sources; nothing in this class plays them.
/// </summary>
public class HeroSound : MonoBehaviour
{
    //사운드 선언 0. 공격 1. 무기 2.피격 3.스킬
    public AudioClip[] attackSound;
    public AudioClip weaponSound;
    public AudioClip damageSound;
    public AudioClip skillSound;

    public GameObject skillVoice;

    public AudioSource att;
    public AudioSource Wea;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
