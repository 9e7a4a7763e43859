/*
 * Keeps the player's gold and cat-stone counts in PlayerPrefs and shows them in UI text outside
 * gameplay and the tutorial. Awake grants starting goods on a first run and then reloads the saved
 * values. Button handlers store a user name, save goods, or redeem a coupon worth 4000 gold. Each
 * coroutine finishes its work before its zero-second wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class DatabaseManager : MonoBehaviour
{
    public Text myGold;
    public Text myCatStone;
    public int catStone;
    public int maxGold;
    public bool ingame;
    public bool tutorial;

    [Header("REGISTRATION FIELD")]
    public InputField set_username;
    public Text set_result;
    [Header("CouPon FIELD")]
    public InputField set_userCoupon;
    public Text couponText;
    public Button couponbutton;
    public GameObject couponWindow;


    public void User_Register()
    {
        StartCoroutine(Registration());
    }

    IEnumerator Registration()
    {
        yield return new WaitForSeconds(0f);

        PlayerPrefs.SetString("UserName", set_username.text);
        PlayerPrefs.SetInt("SavedName", 1);
        PlayerPrefs.SetInt("ForTuto", 1);
    }

    public void User_SaveGoods()
    {
        StartCoroutine(SaveGoods());
    }

    IEnumerator SaveGoods()
    {
        PlayerPrefs.SetInt("set_userGold", maxGold);
        PlayerPrefs.SetInt("set_userCatstone", catStone);
        GoodsText();
        yield return new WaitForSeconds(0f);
    }

    public void User_SaveScore()
    {
        StartCoroutine(SaveScore());
    }

    IEnumerator SaveScore()
    {
        PlayerPrefs.SetInt("set_userGold", maxGold);
        PlayerPrefs.SetInt("set_userCatstone", catStone);
        yield return new WaitForSeconds(0f);

    }

    private void Awake()
    {
        // GetInt returns 0 when "Reboot" was never saved, so this grant runs once. It adds to the
        // inspector values, so 0 gold and 0 stones become 5000 and 10.
        if (PlayerPrefs.GetInt("Reboot") == 0)
        {
            maxGold += 5000;
            catStone += 10;
            User_SaveGoods();
            GoodsText();
            PlayerPrefs.SetInt("Reboot", 1);
        }

        // This is not an else, so on the first run it also runs right after the flag is set and
        // reloads the values just saved.
        if (PlayerPrefs.GetInt("Reboot") == 1)
        {
            maxGold = PlayerPrefs.GetInt("set_userGold");
            catStone = PlayerPrefs.GetInt("set_userCatstone");
            GoodsText();
        }
    }

    void GoodsText()
    {
        // Shows the stored values rather than the fields, so the text reflects the last save.
        if (!ingame && !tutorial)
        {
            myGold.text = PlayerPrefs.GetInt("set_userGold").ToString();
            myCatStone.text = PlayerPrefs.GetInt("set_userCatstone").ToString();
        }
    }

    public void ToMain()
    {
        SceneManager.LoadScene("Main");
    }

    public void User_CouponRegister()
    {
        StartCoroutine(CouponRegistration());
    }

    IEnumerator CouponRegistration()
    {
        PlayerPrefs.SetInt("CouponUse", 1);
        // Adds to the in-memory total and then saves it, so 1000 gold becomes 4000 + 1000 = 5000
        // stored.
        maxGold += 4000;
        User_SaveGoods();
        couponWindow.SetActive(false);
        couponbutton.interactable = false;
        yield return new WaitForSeconds(0f);
    }

}
