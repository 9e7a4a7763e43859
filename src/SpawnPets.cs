using UnityEngine;

/// <summary>
/// Turns on the pet chosen under seletionIndexPet. A missing key reads 0, which turns on the first pet.
/// </summary>
public class SpawnPets : MonoBehaviour
{
    private DatabaseManager databaseManager;
    public GameObject[] pet;
    void OnEnable()
    {
        databaseManager = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();
        pet[PlayerPrefs.GetInt("seletionIndexPet")].SetActive(true);
    }

    void Update()
    {

    }
}
