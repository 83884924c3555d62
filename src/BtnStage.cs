/*
 * Sets up one stage tile on the stage-select screen and starts play when it is tapped. Init takes
 * the stage number, the DataManager and an object that carries StageSelectManager,
 * NetWorkStateManager and StageUnlockAdMovie. It reskins the tile for the premium gallery and for
 * request illustrations, shows the in-progress markers, and wires the play and color-edit buttons.
 * A tap routes through PlayGameFunc, which shows an intro or purchase dialog, or sets the scene
 * flags and loads the Game scene. Start is empty, so the tile is unusable until Init has run.
 */
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class BtnStage : MonoBehaviour
{
    [SerializeField]
    private Button _button;
    private Button _btnColorEdit;



    [SerializeField]
    private int _stageNum;

    /// <summary>
    /// Color takes components from 0 to 1, so dividing the byte values by 255 converts them; 72
    /// becomes about 0.28 and alpha 255 becomes 1.
    /// </summary>
    private Color _normalColor = new Color(72,52,44,255) / 255;
    private Color _premiumColor = new Color(195, 192, 63, 255) / 255;
    
    private GameObject _brushImgGO;
    private GameObject _txtChallengeImgGO;
    
    private DataManager _dataManager;
    private StageSelectManager _stageSelectManager;
    private NetWorkStateManager _netWorkStateManager;
    
    
    private StageUnlockAdMovie _stageUnlockAdMovie;

    // Use this for initialization
    void Start()
    {

    }
    
    /// <summary>
    /// ステージセレクト画面で使用。
    /// </summary>
    /// <param name="num"></param>
    /// <param name="dataManager"></param>
    public void Init(int num, DataManager dataManager, GameObject go, bool isPlay = true )
    {

        _stageNum = num;
        // The object is renamed from the number, so stage 12 becomes "stage12".
        gameObject.name = "stage" + _stageNum;
        _dataManager = dataManager;
        
        _stageSelectManager = go.GetComponent<StageSelectManager>();
        _netWorkStateManager = go.GetComponent<NetWorkStateManager>();
        _stageUnlockAdMovie = go.GetComponent<StageUnlockAdMovie>();
        
        Debug.Log("btnColorEdit : " + this.transform.Find("btnColorEdit"));
        Debug.Log("_stageNum : " + _stageNum);

        
        // Children are looked up by name, so the tile prefab must contain btnColorEdit, stageBG,
        // brushImg, txtChallengeImg, stageImg and btnRecoveryClearImage.
        _btnColorEdit = transform.Find("btnColorEdit").GetComponent<Button>();
        

        //プレミアムギャラリーだったら
        //ステージBGを差し替え
        if (StatusManager.IsPremiumGallery)
        {
            //プレミアムの背景差し替え
            Transform stageBG = transform.Find("stageBG");
            stageBG.GetComponent<Image>().sprite = Resources.Load<Sprite>("stageSelect/common/premiumStageBG");
            Transform stageBG2 = transform.Find("stageBG2");
            stageBG2.GetComponent<Image>().sprite = Resources.Load<Sprite>("stageSelect/common/premiumStageBG2");
            stageBG2.GetComponent<Image>().SetNativeSize();


            //タグ画像差し替え
            Transform tagImg = transform.Find("stageBG2/tagImg");
            Image tagImgImg = tagImg.GetComponent<Image>();
            tagImgImg.sprite = Resources.Load<Sprite>("stageSelect/common/premiumTagNice");


            //名前の背景差し替え
            Transform nameBG = transform.Find("nameBG");
            Image nameBGImg = nameBG.GetComponent<Image>();
            nameBGImg.sprite = Resources.Load<Sprite>("stageSelect/common/premiumStageSelectNameBox");

            //スポイトボタン差し替え
            Transform btnColorEdit = transform.Find("btnColorEdit");
            Image btnColorEditImage = btnColorEdit.GetComponent<Image>();
            btnColorEditImage.sprite = Resources.Load<Sprite>("stageSelect/btnColorEdit");

            //クリアタイムの文字色を変更
            var bestTimeText = transform.Find("bestTimeText");
            var bestTimeTextText = bestTimeText.GetComponent<Text>();
            bestTimeTextText.color = _premiumColor;

            //プレミアムの背景の下にこの背景をおく
            GameObject whiteBGGO = new GameObject("whiteBG");
            whiteBGGO.transform.SetParent(this.transform);
            whiteBGGO.transform.localPosition = Vector3.zero;

            Image image = whiteBGGO.AddComponent<Image>();
            image.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 400);
            whiteBGGO.transform.localScale = Vector3.one;
            image.sprite = Resources.Load<Sprite>("common/white10px");

            //位置を合わせて下においておく
            image.transform.localPosition = stageBG.transform.localPosition;
            image.transform.SetAsFirstSibling();

            //アンロックされてなかったら名前を隠す
            if (_dataManager.GetUnLockPremiumGalleryNum(_stageSelectManager.GetGalleryLevelNumFunc() + 1) == 0)
            {
                this.transform.Find("stageName").gameObject.SetActive(false);
                this.transform.Find("nameBG").gameObject.SetActive(false);
            }
            else
            {
                this.transform.Find("stageName").gameObject.SetActive(true);
                this.transform.Find("nameBG").gameObject.SetActive(true);
            }

        }
        

        
        //リクエストイラストだったら差し替え
        if (_stageSelectManager.GetIsRequestNurieFunc(num))
        {
            Transform stageBGTransform = transform.Find("stageBG");
            Image stageBGImage = stageBGTransform.GetComponent<Image>();
            stageBGImage.sprite = Resources.Load<Sprite>("stageSelect/common/stageBGRequest");

            var txtRequestGO = new GameObject("txtRequest");
            txtRequestGO.transform.SetParent(this.transform);
            txtRequestGO.transform.localScale = Vector3.one;
            txtRequestGO.transform.localPosition = new Vector3(152, -152, 0f);

            var img = txtRequestGO.AddComponent<Image>();
            img.sprite = Resources.Load<Sprite>("stageSelect/common/txtRequest");
            img.SetNativeSize();

        }

        _brushImgGO = transform.Find("brushImg").gameObject;
        _txtChallengeImgGO = transform.Find("txtChallengeImg").gameObject;
        // Both markers start hidden and show only when the playing status is 1 and the clear flag
        // is 0.
        _brushImgGO.SetActive(false);
        _txtChallengeImgGO.SetActive(false);

        //挑戦中だったら
        if (_dataManager.GetNuriePlayingStatusFunc(_stageNum) == 1)
        {
            if (_dataManager.GetIsStageClearFunc(_stageNum) == 0)//かつ、ステージクリアしていなかったら
            {
                _brushImgGO.SetActive(true);
                _txtChallengeImgGO.SetActive(true);
            }

        }

        // With isPlay false, stageImg gets no Button, so only the recovery button can start the
        // stage.
        if (isPlay)
        {
            _button = transform.Find("stageImg").gameObject.AddComponent<Button>();
            
            
            // The ad-or-play choice is fixed when Init runs. For ad-movie stages, a tap opens the
            // ad dialog instead of starting play.
            if(_stageSelectManager.IsAdMovieNurieFunc(_stageNum))
            {
                _button.onClick.AddListener(() =>
                {
                   _stageSelectManager.ShowDialogAdMovieNurieFunc(_stageNum);
                });
            }
            else
            {
                _button.onClick.AddListener(() =>
                {
                    PlayGameFunc();    
                });
            }
            
        }

        Transform btnRecoveryClearImage = transform.Find("btnRecoveryClearImage");//プレミアムは挑戦中でないとき
        // This button calls PlayGameFunc directly, with no ad-movie check.
        btnRecoveryClearImage.GetComponent<Button>().onClick.AddListener(() =>
        {

            PlayGameFunc();
        });


        // The color-edit button shows only when the mode can be displayed. If it is still locked,
        // it gets a gray sprite and opens the unlock flow. If it is unlocked, it loses its click
        // handling.
        if (dataManager.GetIsDspColorEditModeFunc(_stageNum))
        {

            _btnColorEdit.gameObject.SetActive(true);

            Debug.Log("_stageNum: " + _stageNum);

            Debug.Log("dataManager.GetUnLockColorEditNurieNum(_stageNum) : " +
                      dataManager.GetUnLockColorEditNurieNum(_stageNum));

            if (dataManager.GetUnLockColorEditNurieNum(_stageNum) == false)
            {
                
                //リッチに追加 2018/05/02
                //プレミアムギャラリーだったら違う画像に
                if (StatusManager.IsPremiumGallery)
                {
                    // The premium gallery loads its gray sprite from Resources; the normal gallery
                    // takes the sprite held by StageSelectManager.
                    _btnColorEdit.GetComponent<Image>().sprite = Resources.Load<Sprite>("stageSelect/btnColorEditGray");;
                }
                else
                {
                    _btnColorEdit.GetComponent<Image>().sprite = _stageSelectManager.BtnColorEditGray;
                }
                 
                _btnColorEdit.onClick.AddListener(() =>
                {
                    Debug.Log("btnColorEdit");
                    ClickBtnColorEditFunc();
                });
            }
            else
            {
                // Only the Button component is destroyed; the object and its Image stay visible.
                Destroy(_btnColorEdit);
            }



        }
        else
        {
            _btnColorEdit.gameObject.SetActive(false);
        }
    }

    
    
    /// <summary>
    /// ステージセレクト画面でカラー塗りボタン押下
    /// ダイアログの表示
    /// </summary>
    private void ClickBtnColorEditFunc()
    {
        InkManager inkManager = GameObject.Find("inkManager").GetComponent<InkManager>();
        int inkNum = inkManager.GetInkNumFunc();
        
        // The stage number is stored on StageSelectManager before any dialog opens, so the dialog
        // can tell which stage it acts on.
        _stageSelectManager.SelectStageNum = _stageNum;
        
        // With 0 ink, the shortage dialog opens instead of the unlock dialog.
        if (inkNum > 0)
        {
            _stageSelectManager.ShowDialogUnLockColorEditFunc();
        }
        else
        {
            Debug.Log("ink shortage");
            _stageSelectManager.ShowDialogShortageInkFunc();
        }
        
        
        
        
    }



    
    /// <summary>
    /// ボタンを押してゲームシーンへ遷移
    /// </summary>
    private void PlayGameFunc()
    {


        Debug.Log("PlayGameFunc");

        //ニューゲーム時にスミッコを出す
        if (_stageNum >= 60001 && _dataManager.GetBelledexUnlockGalleryFunc2() == false)
        {
            //もしspecialギャラリーだったら スミッコギャラリーであることを明示するためにIntroを出す
            var belledexIntroManagerGO = GameObject.Find("BelledexIntroManager");

            if (belledexIntroManagerGO)
            {

                var belledexIntroManager = belledexIntroManagerGO.GetComponent<BelledexIntroManager>();
                belledexIntroManager.ShowDialogIntroBelledexFunc();
                
            }

            return;
        }

        if (StatusManager.IsPremiumGallery)
        {


            // The unlock value is nonzero once the gallery is unlocked. While it is 0, the
            // purchase dialog opens, and PremiumGalleryManager positions its buttons for this
            // gallery number.
            int galleryNum = _stageSelectManager.GetGalleryLevelNumFunc() + 1;//スタートが1からなので、+1している

            int unlockPremium = _dataManager.GetUnLockPremiumGalleryNum(galleryNum);//1が解放済

            Debug.Log("PlayGameFunc galleryNum : " + galleryNum + " ,isUnLockPremiumGallery : " + unlockPremium);
            if (unlockPremium != 0)
            {

                _dataManager.SetLastPlayStageNum(_stageNum);

                StatusManager.OldScene = "SelectStage";
                StatusManager.NowScene = "Game";
                SceneManager.LoadScene("Game");
                // LoadScene takes effect at the end of the frame, so the SoundManager lookup still
                // finds the object in the current scene.
                GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(gameObject);

            }
            else
            {
                _stageSelectManager.ShowDialogPurchasePremiumGalleryFunc();

                //購入説明ダイアログを出す
                GameObject purchaseManagerGO = GameObject.Find("PurchaseManager");
                if (purchaseManagerGO)
                {

                    PremiumGalleryManager premiumGalleryManager = purchaseManagerGO.GetComponent<PremiumGalleryManager>();
                    premiumGalleryManager.SetBtnPositionFunc(galleryNum);

                }
            }
        }
        else
        {


            //ニューゲーム以外で、スペシャルギャラリーだったら
            //ペアの数字を記録しておく
            if (_stageNum > 10000)
            {

                //特別ギャラリーフラグ
                if (_stageNum < 40000)
                {
                    StatusManager.IsSpecialGallery = true;
                }
                
                //スヌーピーギャラリーフラグ
                StatusManager.IsCaldevanGallery = false;
                if (_stageNum > 40000 && _stageNum < 50000)
                {
                    StatusManager.IsCaldevanGallery = true;
                }

                //ルルギャラリー・新コラボギャラリー・スミッコギャラリーだったら
                if (_stageNum > 30000 && _stageNum < 60000)
                {

                    CollaborationManager collaborationManager = GameObject.Find("CollaborationManager").GetComponent<CollaborationManager>();

                    // Contains is the Linq extension over the collaboration number array; a match
                    // records the stage as a played collaboration with value 1.
                    if (collaborationManager.CollaborationNurieNumArr.Contains(_stageNum))
                    {

                        Debug.Log("collaboration nurie num : " + _stageNum);
                        _dataManager.SetPlayCollaborationFunc(_stageNum, 1);

                    }

                }
                
                


            }

            // The last played stage is saved before the scene change, so the Game scene can read
            // it.
            _dataManager.SetLastPlayStageNum(_stageNum);

            StatusManager.OldScene = "SelectStage";
            StatusManager.NowScene = "Game";
            SceneManager.LoadScene("Game");
            GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(gameObject);

        }







    }


}
