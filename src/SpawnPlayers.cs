/*
 * Spawns one character prefab under parant on Awake and picks it by the saved "phase". Phase 0
 * uses the index in "BattlNum1", phase 1 or above uses "BattlNum2", and a negative phase spawns
 * nothing. PhaseChage only writes "phase", so it takes effect at the next Awake.
 */
using UnityEngine;

public class SpawnPlayers : MonoBehaviour
{
    GameObject target;

    public int characterSelected = 0;

    public Transform parant;
    public GameObject[] character;

    int phase = 0;

    private void Awake()
    {
        SelectedCharacter();
    }

    public void SelectedCharacter()
    {
        if(PlayerPrefs.GetInt("phase") == 0)
        { 
            GameObject p = Instantiate(character[PlayerPrefs.GetInt("BattlNum1")], parant.transform.position, parant.transform.rotation);
            p.transform.SetParent(parant);
            p.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }

        if (PlayerPrefs.GetInt("phase") >= 1)
        {
            GameObject p = Instantiate(character[PlayerPrefs.GetInt("BattlNum2")], parant.transform.position, parant.transform.rotation);
            p.transform.SetParent(parant);
            p.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
    }

    public void PhaseChage(int num)
    {        
        PlayerPrefs.SetInt("phase", num);
    }
}
