/*
 * On start, compares StatusManager.LanguageStr with Japanese; the non-Japanese branch takes no
 * action.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// ステージセレクトのローカライズ
/// </summary>
public class StageSelectLocalization : MonoBehaviour
{
    [SerializeField]
    private Image _txtSoundSetting;
    
    void Start()
    {
        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())//言語が日本語じゃなかったら
        {
  
        }
    }
}
