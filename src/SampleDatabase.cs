/*
 * Posts registration, login and listing requests as WWW forms to PHP endpoints and shows each raw
 * reply in a Text field. Every form starts from stablishedServer. A successful authentication
 * chains into GetData. ListValue rebuilds a scrolling list of user rows from a line- and
 * colon-separated reply.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class SampleDatabase : MonoBehaviour
{
    [Header("REGISTRATION FIELD")]
    public InputField set_username;
    public InputField set_password;
    public InputField set_email;
    public InputField set_firstname;
    public InputField set_lastname;
    public Dropdown set_gender;
    public InputField set_age;
    public Text set_result;

    [Header("AUTHENTICATION FIELD")]
    public InputField check_username;
    public InputField check_password;
    public Text check_result;

    [Header("GET DATA FIELD")]
    public Text get_username;
    public Text get_result;

    int age;

    [Header("LIST CONTENT DISPLAY")]
    public Transform userLister;
    public Text list_result;

    [Header("DATABASE SETTING")]
    public string serverMainName = "db.example";
    public string serverUsername = "<DB_USERNAME>";
    public string serverPassword = "<DB_PASSWORD>";
    public string serverDatabase = "GameDatabase";
    public string serverKeycode = "<SERVER_KEYCODE>";

    [Header("DATABASE SQL LINKS")]
    string url_listValue = "http://203.0.113.10/UserDatabase_ListValue.php";
    string url_getValue = "http://203.0.113.10/UserDatabase_GetValue.php";
    string url_checkValue = "http://203.0.113.10/UserDatabase_CheckValue.php";
    string url_setValue = "http://203.0.113.10/UserDatabase_SetValue.php";
    string url_updateValue = "http://203.0.113.10/UserDatabase_UpdateValue.php";

    /// <summary>
    /// Every request is built on this form, so the five server setting fields go with each post;
    /// callers add their own fields on top.
    /// </summary>
    private WWWForm stablishedServer()
    {
        WWWForm form = new WWWForm();
        form.AddField("serverMainName", serverMainName);
        form.AddField("serverUsername", serverUsername);
        form.AddField("serverPassword", serverPassword);
        form.AddField("serverDatabase", serverDatabase);
        form.AddField("serverKeycode", serverKeycode);

        return form;
    }

    public void User_Register()
    {
        StartCoroutine(Registration());
    }

    IEnumerator Registration()
    {
        set_result.text = "Acessing Database";
        WWWForm setform = stablishedServer();
        setform.AddField("set_username", set_username.text);
        setform.AddField("set_password", set_password.text);
        setform.AddField("set_email", set_email.text);
        setform.AddField("set_firstname", set_firstname.text);
        setform.AddField("set_lastname", set_lastname.text);
        // Sends the visible label of the chosen dropdown option, not its index.
        setform.AddField("set_gender", set_gender.options[set_gender.value].text);
        setform.AddField("set_age", set_age.text);

        WWW database = new WWW(url_setValue, setform);
        // Yielding the WWW object suspends the coroutine until the request finishes; the reply
        // text is then shown verbatim.
        yield return database;

        set_result.text = database.text;

        Debug.Log(database.text);
    }

    public void User_Authenticate()
    {
        StartCoroutine(Authentication());
    }

    IEnumerator Authentication()
    {
        // Both fields must be non-empty; otherwise no request is made and only the message is
        // shown.
        if (!check_username.text.Equals(string.Empty) && !check_password.text.Equals(string.Empty))
        {
            check_result.text = "Checking database";
            WWWForm chekForm = stablishedServer();
            chekForm.AddField("check_username", check_username.text);
            chekForm.AddField("check_password", check_password.text);
            WWW database = new WWW(url_checkValue, chekForm);
            yield return database;
            // The reply counts as success when there is no transport error and the body is not
            // exactly "failed"; only then is GetData started. The raw reply is shown either way.
            if (string.IsNullOrEmpty(database.error) && !database.text.Equals("failed"))
            {
                StartCoroutine(GetData());
            }
            check_result.text = database.text;
        }
        else
        {
            check_result.text = "Insuff Icient Inputs";
        }
    }

    IEnumerator GetData()
    {
        WWWForm getForm = stablishedServer();
        // This form carries no field from the login inputs, only the server settings.
        WWW database = new WWW(url_getValue, getForm);
        yield return database;
        get_result.text = database.text;
    }

    public void User_ListValue()
    {
        StartCoroutine(ListValue());
    }

    public IEnumerator ListValue()
    {
        list_result.text = "Fetching All Database";
        WWWForm listForm = stablishedServer();
        WWW database = new WWW(url_listValue, listForm);
        yield return database;
        if (!string.IsNullOrEmpty(database.error))
        {
            list_result.text = database.error;
            yield break;
        }
        string[] userList = database.text.Split('\n');
        int totalList = userList.Length - 1;
        float height = 30 * totalList;
        userLister.GetComponent<RectTransform>().sizeDelta = new Vector2(752, height);

        // Child 0 is the hidden row template. Destroy takes effect at frame end, so child indices
        // stay stable while this loop runs.
        for (int u = 1; u < userLister.childCount; u++)
        {
            Destroy(userLister.GetChild(u).gameObject);
        }

        for (int i = 1; i < userList.Length; i++)
        {
            Transform userInstance = Instantiate(userLister.GetChild(0), userLister);
            userInstance.gameObject.SetActive(true);
            userInstance.name = "Item" + i;
            // Fields are colon-separated with field 0 skipped. Field j fills child j-1 of the row,
            // so field 1 goes to child 0.
            string[] userDetail = userList[i].Split(':');
            for (int j = 1; j < userDetail.Length; j++)
            {

                // Field 6 drives a Dropdown: Male selects 0 and Female selects 1. Any other value
                // leaves the template's value; all other fields go into InputFields.
                if (j == 6)
                {

                    if (userDetail[6].Equals("Male"))
                    {
                        userInstance.GetChild(j - 1).GetComponent<Dropdown>().value = 0;
                    }
                    else if (userDetail[6].Equals("Female"))
                    {
                        userInstance.GetChild(j - 1).GetComponent<Dropdown>().value = 1;
                    }
                }
                else
                {
                    userInstance.GetChild(j - 1).GetComponent<InputField>().text = userDetail[j];
                }
            }

            Debug.Log(userDetail[1]);
        }

        // Only a whole reply equal to one of these three words is shown as the status; rows have
        // already been built from it either way.
        if (database.text.Equals("Unknown") || database.text.Equals("failed") || database.text.Equals("Error"))
        {
            list_result.text = database.text;
        }
        else
        {
            list_result.text = "Successfully fetch All Database";
        }

        Debug.Log(database.text);
        yield break;
    }

}
