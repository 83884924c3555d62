/*
 * On click, builds a Japanese inquiry template followed by the app version and SystemInfo device
 * details, then opens a mailto link that carries this text as its subject and body. The text is
 * built inside the click handler, so device data is read again on every click.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// お問い合わせボタン
/// </summary>
public class BtnInquiry : MonoBehaviour
{

    void Start()
    {
        this.gameObject.GetComponent<Button>().onClick.AddListener(()=>
        {

            Debug.Log("BtnInquiry");

            // The blank lines added below leave room in the template for the user to type.
            string addSpace="\n";//改行
            string sendBody="◆不具合報告の方は以下を記入してください。"+addSpace;
            sendBody+="1.不具合の内容"+addSpace;
            sendBody+=addSpace;
            sendBody+="2.不具合が起きた手順"+addSpace;
            sendBody+=addSpace;

            sendBody+="◆その他のお問い合わせの方は問い合わせ内容をお書きください。"+addSpace;
            sendBody+=addSpace;
            sendBody+=addSpace;
            sendBody+=addSpace;
            sendBody+=addSpace;

            sendBody+="※ご返信までにはお時間をいただく場合がございます。"+addSpace;
            sendBody+="※全てのお問い合わせへのご返信をお約束するものではございません。"+addSpace;
            sendBody+="あらかじめご了承いただけますようお願いいたします。"+addSpace;
            sendBody+=addSpace;

            sendBody+="※メモリ情報やアプリの情報を送信します。"+addSpace;
            sendBody+="ここより下の自動で挿入された情報は削除しないでください。"+addSpace;
            // Everything from here on is filled in automatically, and the template asks users to
            // leave it in place when sending.
            sendBody+=addSpace + " Application.version : "+ Application.version;//とりあえずバージョン情報
            sendBody+=addSpace + " deviceModel : "+ SystemInfo.deviceModel;
            sendBody+=addSpace + " deviceType : "+ SystemInfo.deviceType;
            sendBody+=addSpace + " graphicsDeviceName : "+ SystemInfo.graphicsDeviceName;
            sendBody+=addSpace + " graphicsDeviceType : "+ SystemInfo.graphicsDeviceType;
            sendBody+=addSpace + " graphicsDeviceVendor : "+ SystemInfo.graphicsDeviceVendor;
            sendBody+=addSpace + " graphicsDeviceVersion : "+ SystemInfo.graphicsDeviceVersion;
            sendBody+=addSpace + " graphicsMemorySize : "+ SystemInfo.graphicsMemorySize;
            sendBody+=addSpace + " graphicsShaderLevel : "+ SystemInfo.graphicsShaderLevel;
            sendBody+=addSpace + " maxTextureSize : "+ SystemInfo.maxTextureSize;
            sendBody+=addSpace + " operatingSystem : "+ SystemInfo.operatingSystem;
            sendBody+=addSpace + " systemMemorySize : "+ SystemInfo.systemMemorySize;
            sendBody+=addSpace + " usesReversedZBuffer : "+ SystemInfo.usesReversedZBuffer;

            string sendSubjectStr="【お問い合わせ】塗り絵パズル";

            // Both values are percent-encoded so line breaks, spaces and Japanese text survive
            // inside the mailto query; the ? and & separators are added unencoded afterwards so
            // they still split the query.
            sendBody=System.Uri.EscapeDataString(sendBody);
            sendSubjectStr=System.Uri.EscapeDataString(sendSubjectStr);

            Application.OpenURL("mailto:support@example.com"+ '?' + "subject="+  sendSubjectStr  + '&' + "body=" + sendBody);
        });
    }
}
