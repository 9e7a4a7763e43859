using UnityEngine;

/// <summary>
/// A monster is white or blue. When it touches the Hero it always dies after 0.2 seconds.
/// gameManager.side decides whether the hero also loses a life: white at side 2, blue at side 1.
/// </summary>
public class Enemy : MonoBehaviour
{

    Animator m_Anim;
    Animator h_Anim;

    private GameManager gameManager;

    public AudioClip damageSound;
    public AudioSource dam;
    public bool white;
    public bool blue;


    // Use this for initialization
    void Start()
    {
        // These lookups throw if no object named "GameManager" or tagged "Hero" exists.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        // 몬스터 애니메이션 기초 설정
        m_Anim = GetComponent<Animator>();
        h_Anim = GameObject.FindGameObjectWithTag("Hero").GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        dam.clip = damageSound;
        // Looked up again on each trigger, so a Hero that replaced the one found in Start is still
        // found.
        h_Anim = GameObject.FindGameObjectWithTag("Hero").GetComponent<Animator>();

        //카테고리 별 흰색 몹 닿을 때
        if (col.gameObject.tag == "Hero" && gameManager.side == 0 && white)
        {
            dam.Play();

            //몬스터 사망 조건 설정 
            m_Anim.Play("Monster_White_Death");
            Destroy(gameObject, 0.2f);
        }

        if (col.gameObject.tag == "Hero" && gameManager.side == 1 && white)
        {
            dam.Play();

            //몬스터 사망 조건 설정 
            m_Anim.Play("Monster_White_Death");
            Destroy(gameObject, 0.2f);
        }

        if (col.gameObject.tag == "Hero" && gameManager.side == 2 && white)
        {

            dam.Play();

            //몬스터 사망  + 주인공 사망 조건 설정 
            m_Anim.Play("Monster_White_Death");
            h_Anim.Play("HeroDamage");
            gameManager.life -= 1;
            Destroy(gameObject, 0.2f);
        }



        //카테고릭 별 파랑색 몹 닿을 때
        if (col.gameObject.tag == "Hero" && gameManager.side == 1 && blue)
        {

            dam.Play();

            //몬스터 사망  + 주인공 사망 조건 설정 
            m_Anim.Play("Monster_Blue_Death");
            h_Anim.Play("HeroDamage");
            gameManager.life -= 1;
            Destroy(gameObject, 0.2f);
        }

        if (col.gameObject.tag == "Hero" && gameManager.side == 2 && blue)
        {

            dam.Play();

            //몬스터 사망 조건 설정 
            m_Anim.Play("Monster_Blue_Death");
            Destroy(gameObject, 0.2f);
        }

        if (col.gameObject.tag == "Hero" && gameManager.side == 0 && blue)
        {

            dam.Play();

            //몬스터 사망 조건 설정 
            m_Anim.Play("Monster_Blue_Death");
            Destroy(gameObject, 0.2f);
        }
    }
}
