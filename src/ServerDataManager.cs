using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manager for server related processing
/// 
/// Used to send data to the database
/// </summary>
public class ServerDataManager : MonoBehaviour
{
    // For debugging
    [SerializeField] Text _debugLogText;

    //// Twitter API

    ////コンシューマキーを入力してください
    const string TWITTER_KEY = "YOUR_TWITTER_CONSUMER_KEY";
    //////コンシューマシークレットを入力してください
    const string TWITTER_SECRET = "YOUR_TWITTER_CONSUMER_SECRET";

    bool _isServerSaveDataEnd;

    void Awake(){
        if(GameObject.Find("DEBUGTwitterLogIn/btn/Text")){
            _debugLogText = GameObject.Find("DEBUGTwitterLogIn/btn/Text").GetComponent<Text>();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        _isServerSaveDataEnd = false;
    }

    #region Start at load

    public void SaveStartFunc() {
        DebugLog("1 Twitter login サーバー開始", false);

        TestLogIn();

        _isServerSaveDataEnd = false;
        StopAllCoroutines();
        StartCoroutine(WaitSeverConnectCorutineFunc());
    }

    IEnumerator WaitSeverConnectCorutineFunc() {

        int deltaTime = 0;

        while (!_isServerSaveDataEnd) {

            if (deltaTime > 10) {

                DebugLog("999 Twitter login サーバー タイムアウト", true);
                yield break;
            }
            yield return null;
        }

        // Acquire Twitter authentication info
        NCMB.NCMBUser user2 = NCMB.NCMBUser.CurrentUser;

        DebugLog("\n5b Twitter login success user2 : " + user2, true);
    }

    void TestLogIn() {
        NCMB.NCMBUser.LogInAsync("test", "test", (NCMB.NCMBException e) => {
            _isServerSaveDataEnd = true;

            int score = Random.Range(0, 100);

            NCMBPlayerPrefs.SetInt("Score", score);
            NCMBPlayerPrefs.Save();
        });
    }

    public void LogOutFunc() {

        // Attempting logout
        try {
            NCMB.NCMBUser.LogOutAsync();
        }
        catch (NCMB.NCMBException e) {
            // Error handling

            Debug.Log("エラー: " + e.ErrorMessage);

            DebugLog("\n5c Twitter logout e.ErrorMessage : " + e.ErrorMessage, true);
        }
    }

    #endregion Start at load

    #region Debug display in game

    /// <summary>
    /// Verification function to display execution results, error, information, etc. on the device screen
    /// </summary>
    /// <param name="str">Message</param>
    /// <param name="isAppend">true-Append process, false-New process</param>
    void DebugLog(string str, bool isAppend = false) {

        if (!StatusManager.IsDevServerTimeUrl) {
            return;
        }

        if (!_debugLogText) {
            return;
        }

        if (isAppend) {
            _debugLogText.text += str;
        } else {
            _debugLogText.text = str;
        }
    }
    #endregion Debug display in game
}
