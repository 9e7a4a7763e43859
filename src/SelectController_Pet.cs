/*
 * Shows one pet model out of this object's children and keeps the chosen index in PlayerPrefs
 * under "seletionIndexPet". It also moves a selection marker onto the matching slot. OnEnable
 * loads the saved index, hides every child but that one, refreshes lock overlays from the
 * "UnlockPet" keys and places the marker. Select switches models while browsing, and SaveSeletion
 * stores the choice and plays an effect.
 */
using UnityEngine;
using System.Collections;
using Singleton;
using System.Collections.Generic;

public class SelectController_Pet : MonoBehaviour
{

    private DatabaseManager databaseManager;
    public GameObject UnlockEffect;
    public Transform UnlockEffectPlace;
	private List<GameObject> models;
    public GameObject selectPlace;
    public GameObject[] NotSelect;    
    public int petPoint;

	public Transform[] selectParant;
	public int seletionIndexPet;
    void OnEnable()
    {
        petPoint = PlayerPrefs.GetInt("PetPoint");
        databaseManager = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();
        seletionIndexPet = PlayerPrefs.GetInt("seletionIndexPet");
        // seletionIndexPet was just read from the same key, so Select returns at its first check
        // and changes nothing here.
        Select(PlayerPrefs.GetInt("seletionIndexPet"));
        models = new List<GameObject>();

        // Every direct child counts as a model, so child order must match selectParant and the
        // saved indices.
        foreach (Transform model in transform)
        {
            models.Add(model.gameObject);
            model.gameObject.SetActive(false);
        }

        models[seletionIndexPet].SetActive(true);
        UnlockCheck();
        LoadSeletion();
    }

    void Update()
    {

    }

    public void UnlockCheck()
    {
        // A missing "UnlockPet" key reads 0, which shows the lock overlay; values other than 0 or
        // 1 leave the overlay as it is.
        for (int i = 0; i < NotSelect.Length; i++)
        {
            if (PlayerPrefs.GetInt("UnlockPet" + i) == 1)
            {
                NotSelect[i].SetActive(false);
            }
            if (PlayerPrefs.GetInt("UnlockPet" + i) == 0)
            {
                NotSelect[i].SetActive(true);
            }
        }
    }

    public void Select(int index)
    {
        // Passing the current index does nothing, and an index outside models is ignored, so the
        // shown model and the marker stay where they are.
        if (index == seletionIndexPet)
        {
            return;
        }

        if (index < 0 || index >= models.Count)
        {
            return;
        }

        models[seletionIndexPet].SetActive(false);
        seletionIndexPet = index;
        models[seletionIndexPet].SetActive(true);
        SelectPlace();
    }

	public void LoadSeletion()
	{
        // Uses the stored index rather than the one set by Select, so a choice that was never
        // saved is dropped here.
        seletionIndexPet = PlayerPrefs.GetInt("seletionIndexPet");

        selectPlace.transform.SetParent(selectParant[seletionIndexPet].transform);
        selectPlace.transform.localPosition = Vector3.zero;
        selectPlace.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}

	public void SaveSeletion()
	{
		PlayerPrefs.SetInt("seletionIndexPet", seletionIndexPet);
        StartCoroutine(WhiteAction());
    }
    public void SelectPlace()
    {
        selectPlace.transform.SetParent(selectParant[seletionIndexPet].transform);
        selectPlace.transform.position = Vector3.MoveTowards(selectParant[seletionIndexPet].transform.position, selectPlace.transform.position, 1.0f);
        // The marker ends exactly on the slot's world position, at unit local scale.
        selectPlace.transform.position = selectParant[seletionIndexPet].transform.position;
        selectPlace.transform.localScale = new Vector3(1, 1, 1);
    }

    public void AddPetPoint()
    {
        petPoint++;
        PlayerPrefs.SetInt("PetPoint",petPoint);
    }
    
    IEnumerator WhiteAction()
    {
        GameObject ueffect = Instantiate(UnlockEffect, UnlockEffectPlace.transform.position, UnlockEffectPlace.transform.rotation);
        ueffect.transform.SetParent(UnlockEffectPlace);
        ueffect.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        // The effect copy is scaled 1.2 by 1.2 under UnlockEffectPlace and lives 1.2 seconds.
        yield return new WaitForSeconds(1.2f);
        Destroy(ueffect);
    }  
}
