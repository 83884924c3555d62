/*
 * Runs the palette editor: a row of color buttons edited through an AdvancedColorPicker, with
 * reset to the picture's original colors, cancel back to the colors held when editing began, and
 * decide to save. GamePuzzleColorList holds the working colors; every change is written there and
 * then pushed to the picture by NuriePutColorManager.AttachColorFromColorEditModeFunc. Init must
 * run on each entry to edit mode, since it takes the snapshot that cancel restores and selects
 * button 0. Only the selected button's PreviewGraphic components are enabled, which is how the
 * picker's live color reaches just that button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorEditModeManager : MonoBehaviour
{
    [SerializeField]
    private NurieManager _nurieManager;

    [SerializeField]
    private Button _btnResetColor;
    [SerializeField]
    private Button _btnCancelColor;
    [SerializeField]
    private Button _btnDecideColor;
    [SerializeField]
    private Button _btnChangeBgColor;

    [SerializeField]
    private ToolManager _toolManager;
    [SerializeField]
    private NuriePutColorManager _nuriePutColorManager;

    [SerializeField]
    private GamePuzzleColorList _gamePuzzleColorList;
    [SerializeField]
    private GameObject[] _btnEditColorGOArr;
    [SerializeField]
    private AdvancedColorPicker.ColorPicker _targetColorPickerComp;

    [SerializeField]
    private DataManager _dataManager;

    [SerializeField]
    private int _selectBtnNum;
    /// <summary>
    /// Snapshot of the working colors taken by Init; cancel copies it back, so it stays null until
    /// Init has run.
    /// </summary>
    private Color[] _beforeChangeColorArr;

    // Use this for initialization
    void Start()
    {
        _btnResetColor.onClick.AddListener(() =>
        {
            ResetColoreModeFunc();
        });
        _btnDecideColor.onClick.AddListener(() =>
        {
            DeciedColoreModeFunc();
        });
        _btnCancelColor.onClick.AddListener(() =>
        {
            CancelColoreModeFunc();
        });
        _btnChangeBgColor.onClick.AddListener(() =>
        {
            ChangeBGColorFunc();
        });

        _selectBtnNum = 0;
        for (int i = 0; i < _btnEditColorGOArr.Length; i++)
        {
            // Copies the loop index so each listener keeps its own button number; capturing i
            // directly would give every listener the final value of i.
            int btnNum = i;
            _btnEditColorGOArr[i].GetComponent<Button>().onClick.AddListener(() =>
            {
                ChangeBtnColorFunc(btnNum);
            });
        }
    }

    public void Init()
    {
        Color[] colorArr = _gamePuzzleColorList.GetColorArrFunc();
        // A new array filled element by element, with Color being a struct, so later edits to the
        // list's colors leave the snapshot unchanged.
        _beforeChangeColorArr = new Color[colorArr.Length];
        for (int i = 0; i < _beforeChangeColorArr.Length; i++)
        {
            _beforeChangeColorArr[i] = colorArr[i];
        }

        ChangeBtnColorFunc(0);
    }

    void Update()
    {
        if (_toolManager.IsColorEditMode)
        {
            // Color changes are committed only when the mouse or touch is released, not while the
            // picker is being dragged.
            if (Input.GetMouseButtonUp(0))
            {
                UpdateNurieColorFunc();

                _nuriePutColorManager.AttachColorFromColorEditModeFunc();
            }
        }
    }

    private void UpdateNurieColorFunc()
    {
        var frontIm = _btnEditColorGOArr[_selectBtnNum].transform.Find("front").GetComponent<Image>();
        var previewGraphicComp = frontIm.GetComponent<AdvancedColorPicker.PreviewGraphic>();
        previewGraphicComp.Picker = _targetColorPickerComp;
        // Only the selected button has an enabled preview, so this check keeps a color from being
        // committed from a button the picker isn't driving.
        if (previewGraphicComp.enabled)
        {
            _gamePuzzleColorList.SetColorFromColorEditModeFunc(_selectBtnNum, frontIm.color);
        }
    }

    private void ResetColoreModeFunc()
    {
        Debug.LogWarning("ResetColoreModeFunc");

        var colorArr = _gamePuzzleColorList.GetOriginalColorArr();
        for (int i = 0; i < _btnEditColorGOArr.Length; i++)
        {
            Image defEditColorIm = _btnEditColorGOArr[i].transform.Find("front").GetComponent<Image>();
            Image defEditColorBackIm = _btnEditColorGOArr[i].transform.Find("back").GetComponent<Image>();

            defEditColorIm.color = colorArr[i];
            defEditColorBackIm.color = colorArr[i];

            _gamePuzzleColorList.SetColorFromColorEditModeFunc(i, colorArr[i]);

            AdvancedColorPicker.PreviewGraphic pgFrontComp = defEditColorIm.GetComponent<AdvancedColorPicker.PreviewGraphic>();
            AdvancedColorPicker.PreviewGraphic pgBackComp = defEditColorBackIm.GetComponent<AdvancedColorPicker.PreviewGraphic>();
            pgFrontComp.Picker = _targetColorPickerComp;
            pgBackComp.Picker = _targetColorPickerComp;

            // For the selected slot the picker is moved to the original color, so the live preview
            // keeps showing it.
            if (i == _selectBtnNum)
            {
                pgFrontComp.enabled = true;
                pgBackComp.enabled = true;

                _targetColorPickerComp.CurrentColor = colorArr[i];
            }
            else
            {
                pgFrontComp.enabled = false;
                pgBackComp.enabled = false;

                defEditColorIm.color = colorArr[i];
                defEditColorBackIm.color = colorArr[i];
            }
        }

        // Reset pushes the restored colors to the picture at once but stays in edit mode.
        _nuriePutColorManager.AttachColorFromColorEditModeFunc();
    }

    private void ChangeBtnColorFunc(int btnNum)
    {
        _selectBtnNum = btnNum;

        // Non-selected buttons are repainted from the working list, so a color dragged into a
        // previously selected button is replaced by its stored value unless it was committed on
        // mouse release.
        var colorArr = _gamePuzzleColorList.GetColorArrFunc();
        for (int i = 0; i < _btnEditColorGOArr.Length; i++)
        {
            Image defEditColorIm = _btnEditColorGOArr[i].transform.Find("front").GetComponent<Image>();
            Image defEditColorBackIm = _btnEditColorGOArr[i].transform.Find("back").GetComponent<Image>();

            AdvancedColorPicker.PreviewGraphic pgFrontComp = defEditColorIm.GetComponent<AdvancedColorPicker.PreviewGraphic>();
            AdvancedColorPicker.PreviewGraphic pgBackComp = defEditColorBackIm.GetComponent<AdvancedColorPicker.PreviewGraphic>();
            pgFrontComp.Picker = _targetColorPickerComp;
            pgBackComp.Picker = _targetColorPickerComp;

            GameObject selectBoxGO = _btnEditColorGOArr[i].transform.Find("selectBox").gameObject;
            if (i == btnNum)
            {
                pgFrontComp.enabled = true;
                pgBackComp.enabled = true;

                selectBoxGO.SetActive(true);

                _targetColorPickerComp.CurrentColor = colorArr[i];
            }
            else
            {
                pgFrontComp.enabled = false;
                pgBackComp.enabled = false;
                selectBoxGO.SetActive(false);

                defEditColorIm.color = colorArr[i];
                defEditColorBackIm.color = colorArr[i];
            }
        }
    }

    private void DeciedColoreModeFunc()
    {
        _dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
        // Marks this picture's colors as edited (value 1) before saving them, then leaves edit
        // mode through ToolManager.
        _dataManager.SetIsEditColorFunc(_nurieManager.NurieNum, 1);
        SaveColorFunc();
        _toolManager.ChangeColorModeFunc();
    }

    private void CancelColoreModeFunc()
    {
        for (int i = 0; i < _btnEditColorGOArr.Length; i++)
        {
            Image defEditColorIm = _btnEditColorGOArr[i].transform.Find("front").GetComponent<Image>();
            // Only the front image is restored here; every slot in the list goes back to the Init
            // snapshot, and the picture is updated before leaving edit mode.
            defEditColorIm.color = _beforeChangeColorArr[i];
            _gamePuzzleColorList.SetColorFromColorEditModeFunc(i, _beforeChangeColorArr[i]);
        }

        _nuriePutColorManager.AttachColorFromColorEditModeFunc();
        _toolManager.ChangeColorModeFunc();
    }

    private void ChangeBGColorFunc()
    {
        _nuriePutColorManager.ChangeBGColorFunc();
    }

    public void SaveColorFunc()
    {
        _dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
        Color[] colorArr = _gamePuzzleColorList.GetColorArrFunc();
        // Loops over the button count, so the working list must hold at least as many colors; each
        // slot is stored by picture number and slot index. E.g. a slot of exactly (1,1,1,1) is
        // stored as about (0.996,0.996,0.996,1).
        for (int i = 0; i < _btnEditColorGOArr.Length; i++)
        {
            //完全な白は色指定がなく未編集と判断されるため、#fefefe相当にする。
            if (colorArr[i] == Color.white)
            {
                float grayScale = 254f / 255f;
                colorArr[i] = new Color(grayScale, grayScale, grayScale, 1f);
            }

            _dataManager.SetColorEditModeColorStr(_nurieManager.NurieNum, i, colorArr[i]);
        }
    }

}
