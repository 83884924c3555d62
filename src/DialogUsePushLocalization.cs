/*
 * Localizes the push dialog. Awake keeps the Japanese texts authored in the scene. Each OnEnable
 * then picks English strings or those saved texts, based on StatusManager.LanguageStr.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// リッチでに新規追加
/// プッシュ通知のダイアログのローカライズ
/// </summary>
public class DialogUsePushLocalization : MonoBehaviour
{
    [SerializeField]
    private Text _textExplain;

    [SerializeField]
    private Text _textBtnYes;

    [SerializeField]
    private Text _textBtnNo;

    private string _strExplainJP;
    private string _strBtnYesJP;
    private string _strBtnNoJP;
    
    void Awake()
    {
        // Awake runs before the first OnEnable, so the originals are saved before any English text
        // replaces them, and switching back to Japanese can restore them.
        _strExplainJP = _textExplain.text;
        _strBtnYesJP = _textBtnYes.text;
        _strBtnNoJP = _textBtnNo.text;
    }

    private void OnEnable()
    {
        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
        {
            _textExplain.text = "Would you like to be notified when the application is updated, such as adding a gallery?";
            _textBtnYes.text = "Yes";
            _textBtnNo.text = "No";
        }
        else //日本語だったら
        {
            _textExplain.text = _strExplainJP;
            _textBtnYes.text = _strBtnYesJP;
            _textBtnNo.text = _strBtnNoJP;
        }
    }




}
