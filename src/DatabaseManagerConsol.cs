/*
 * Posts the gold amount typed into an input field to a remote PHP endpoint as form data, together
 * with the server connection fields that stablishedServer builds. It shows a progress message and
 * then replaces it with the server's reply text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class DatabaseManagerConsol : MonoBehaviour
{
    [Header("GIFT FIELD")]
    public InputField set_userGold;
    public Text set_result;
    private string serverMainName = "gamedb.example";
    private string serverUsername = "DB_USERNAME";
    private string serverPassword = "DB_PASSWORD";
    private string serverDatabase = "gamedatabase";
    private string url_setGift = "http://203.0.113.10/SaveGift.php";

    WWWForm stablishedServer()
    {
        WWWForm form = new WWWForm();
        form.AddField("serverMainName", serverMainName);
        form.AddField("serverUsername", serverUsername);
        form.AddField("serverPassword", serverPassword);
        form.AddField("serverDatabase", serverDatabase);
        return form;
    }

    public void User_Gift()
    {
        StartCoroutine(Gift());
    }

    IEnumerator Gift()
    {
        set_result.text = "Acessing Database";
        WWWForm giftForm = stablishedServer();
        giftForm.AddField("set_userGold", set_userGold.text);
        WWW database = new WWW(url_setGift, giftForm);
        // Yielding the WWW object suspends the coroutine until the request completes, so the reply
        // is read only after the response arrives.
        yield return database;
        set_result.text = database.text;
    }


}
