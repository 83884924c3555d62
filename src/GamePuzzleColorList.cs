/*
 * Holds the four puzzle colors for the current coloring page, along with the default palette they
 * came from. SetColorFunc must run before anything else. It finds the NurieManager and DataManager
 * scene objects and converts a 4×3 array of 0–255 RGB values into Unity colors. It keeps two
 * arrays: the working colors, which are replaced by saved edit-mode colors when the data manager
 * reports edit mode for the current page number, and the unedited originals.
 * SetColorFromColorEditModeFunc later overwrites single working slots, and the getters return the
 * arrays themselves. GetOldColorArrFunc stands apart and returns a page's palette from a fixed
 * 40-row table.
 */
using UnityEngine;

public class GamePuzzleColorList : MonoBehaviour
{
    /// <summary>
    /// SetColorFunc reassigns both fields with GameObject.Find, so anything set in the Inspector is
    /// replaced. If no active object with that exact name exists, Find returns null and the
    /// GetComponent call throws NullReferenceException.
    /// </summary>
    [SerializeField] NurieManager _nurieManager;
    [SerializeField] DataManager _dataManager;

    private int _totalStageNum = 0;

    /// <summary>
    /// Both arrays stay null until SetColorFunc runs. Before that, the getters return null and
    /// SetColorFromColorEditModeFunc throws NullReferenceException.
    /// </summary>
    private Color[] _colorArr = null;
    private Color[] _originalColorArr = null;


    void Start()
    {

    }


    void Update()
    {

    }




    //ナンプレの色をセット
    public void SetColorFunc(float[][] color)
    {
        //マネージャーの取得
        _nurieManager = GameObject.Find("NurieManager").GetComponent<NurieManager>();
        _dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();

        //色をセット
        _colorArr = new Color[4];
        // There are always exactly four slots, so the color argument needs at least four rows of
        // at least three values each, or an IndexOutOfRangeException is thrown. Each value is
        // divided by 255f, so a row of 255, 51, 0 becomes (1, 0.2, 0). The three-argument Color
        // constructor sets alpha to 1.
        _originalColorArr = new Color[4];

        //色編集モード使用中
        if (_dataManager.GetIsEditColorFunc(_nurieManager.NurieNum) == true)
        {
            // In edit mode, the saved color for each slot 0–3 of the current page number comes
            // from DataManager and becomes the working color. Only its r, g and b are kept, and
            // alpha is forced to 1, so any saved transparency is dropped.
            _colorArr[0] = new Color(color[0][0] / 255f, color[0][1] / 255f, color[0][2] / 255f);
            _colorArr[1] = new Color(color[1][0] / 255f, color[1][1] / 255f, color[1][2] / 255f);
            _colorArr[2] = new Color(color[2][0] / 255f, color[2][1] / 255f, color[2][2] / 255f);
            _colorArr[3] = new Color(color[3][0] / 255f, color[3][1] / 255f, color[3][2] / 255f);

            //色編集モードの色を読み込む
            for (int i = 0; i < _colorArr.Length; i++)
            {
                //色情報の読み込み
                Color getColor = _dataManager.GetColorEditModeColorStr(_nurieManager.NurieNum, i);

                //色を指定
                _colorArr[i] = new Color(getColor.r, getColor.g, getColor.b, 1);
            }
        }
        else
        {
            // Without edit mode, the working colors are simply the converted input defaults.
            _colorArr[0] = new Color(color[0][0] / 255f, color[0][1] / 255f, color[0][2] / 255f);
            _colorArr[1] = new Color(color[1][0] / 255f, color[1][1] / 255f, color[1][2] / 255f);
            _colorArr[2] = new Color(color[2][0] / 255f, color[2][1] / 255f, color[2][2] / 255f);
            _colorArr[3] = new Color(color[3][0] / 255f, color[3][1] / 255f, color[3][2] / 255f);
        }

        // The originals are built from the input in both branches, so GetOriginalColorArr returns
        // the defaults even when edit-mode colors are active. They are separate Color values from
        // _colorArr, so later slot edits never touch them.
        _originalColorArr[0] = new Color(color[0][0] / 255f, color[0][1] / 255f, color[0][2] / 255f);
        _originalColorArr[1] = new Color(color[1][0] / 255f, color[1][1] / 255f, color[1][2] / 255f);
        _originalColorArr[2] = new Color(color[2][0] / 255f, color[2][1] / 255f, color[2][2] / 255f);
        _originalColorArr[3] = new Color(color[3][0] / 255f, color[3][1] / 255f, color[3][2] / 255f);

    }

    //色編集モードによる色の変更があった際のセットプログラム
    public void SetColorFromColorEditModeFunc(int btnNum, Color color)
    {
        // btnNum must be 0–3, or an IndexOutOfRangeException is thrown. The color is stored
        // exactly as given, alpha included, unlike the load path, which forces alpha to 1.
        _colorArr[btnNum] = color;
    }




    //ナンプレ色の変数を戻す
    public Color[] GetColorArrFunc()
    {
        // This returns the live array, not a copy. Writing to its elements changes this
        // component's working colors. A later SetColorFunc builds a new array, so references
        // fetched earlier keep the old colors.
        return _colorArr;
    }

    //各ナンプレのオリジナルな色の配列
    public Color[] GetOriginalColorArr()
    {
        // Like the working colors, this is the live array, and it is replaced by a new one on each
        // SetColorFunc call.
        return _originalColorArr;
    }

    /// <summary>
    /// nurieNum is a zero-based row index from 0 to 39, while the numbered comments in the table
    /// count from 1, so page comment 1 is index 0. Any other value throws IndexOutOfRangeException.
    /// The method ignores both stored arrays and DataManager.
    /// </summary>
    public Color[] GetOldColorArrFunc(int nurieNum)
    {
        // The whole table is rebuilt on every call. Each entry keeps raw 0–255 values in its r, g
        // and b fields, since Unity's Color constructor does not clamp. Leading zeros such as 092
        // are ordinary decimal literals in C#, not octal.
        Color[][] d_color = new Color[40][];
        for (int i = 0; i < d_color.Length; i++)
        {
            d_color[i] = new Color[4];
        }

        //1
        d_color[0] = new Color[4] { new Color(255, 219, 092), new Color(247, 165, 095), new Color(183, 235, 126), new Color(187, 146, 101) };

        //2
        d_color[1] = new Color[4] { new Color(255, 198, 000), new Color(255, 246, 000), new Color(112, 216, 102), new Color(090, 191, 255) };

        //3
        d_color[2] = new Color[4] { new Color(148, 193, 255), new Color(255, 164, 201), new Color(065, 174, 125), new Color(255, 237, 187) };

        //4
        d_color[3] = new Color[4] { new Color(255, 219, 092), new Color(247, 165, 095), new Color(183, 235, 126), new Color(187, 146, 101) };

        //5
        d_color[4] = new Color[4] { new Color(255, 219, 092), new Color(247, 165, 095), new Color(183, 235, 126), new Color(187, 146, 101) };

        //6
        d_color[5] = new Color[4] { new Color(218, 203, 125), new Color(255, 239, 210), new Color(054, 145, 195), new Color(225, 167, 029) };

        //7
        d_color[6] = new Color[4] { new Color(107, 148, 142), new Color(196, 219, 208), new Color(208, 097, 093), new Color(211, 201, 180) };

        //8
        d_color[7] = new Color[4] { new Color(210, 058, 061), new Color(255, 196, 052), new Color(255, 239, 169), new Color(051, 060, 090) };

        //9
        d_color[8] = new Color[4] { new Color(255, 237, 204), new Color(076, 077, 104), new Color(255, 119, 079), new Color(255, 222, 000) };

        //10
        d_color[9] = new Color[4] { new Color(153, 156, 171), new Color(093, 083, 094), new Color(236, 150, 163), new Color(223, 224, 104) };

        //11
        d_color[10] = new Color[4] { new Color(162, 107, 222), new Color(222, 107, 110), new Color(86, 130, 255), new Color(255, 232, 143) };

        //12
        d_color[11] = new Color[4] { new Color(255, 250, 218), new Color(70, 090, 073), new Color(244, 154, 64), new Color(207, 194, 176) };

        //13
        d_color[12] = new Color[4] { new Color(235, 223, 000), new Color(126, 123, 021), new Color(85, 061, 033), new Color(219, 174, 88) };

        //14
        d_color[13] = new Color[4] { new Color(72, 151, 216), new Color(255, 219, 92), new Color(250, 110, 89), new Color(248, 160, 85) };

        //15
        d_color[14] = new Color[4] { new Color(41, 136, 188), new Color(47, 73, 110), new Color(244, 234, 222), new Color(237, 140, 114) };

        //16
        d_color[15] = new Color[4] { new Color(41, 136, 188), new Color(47, 73, 110), new Color(244, 234, 222), new Color(237, 140, 114) };

        //17
        d_color[16] = new Color[4] { new Color(120, 88, 158), new Color(33, 39, 67), new Color(204, 204, 207), new Color(70, 99, 165) };

        //18
        d_color[17] = new Color[4] { new Color(247, 206, 190), new Color(126, 179, 190), new Color(45, 107, 129), new Color(227, 232, 228) };

        //19
        d_color[18] = new Color[4] { new Color(44, 55, 97), new Color(213, 214, 205), new Color(169, 203, 225), new Color(215, 218, 25) };

        //20
        d_color[19] = new Color[4] { new Color(188, 47, 71), new Color(188, 117, 47), new Color(35, 31, 60), new Color(215, 218, 25) };

        //21
        d_color[20] = new Color[4] { new Color(000, 132, 255), new Color(255, 156, 000), new Color(255, 234, 79), new Color(124, 18, 33) };

        //22
        d_color[21] = new Color[4] { new Color(255, 165, 183), new Color(179, 222, 130), new Color(71, 154, 180), new Color(255, 243, 165) };

        //23
        d_color[22] = new Color[4] { new Color(195, 51, 97), new Color(255, 189, 000), new Color(49, 135, 188), new Color(24, 37, 94) };

        //24
        d_color[23] = new Color[4] { new Color(44, 97, 25), new Color(233, 199, 123), new Color(255, 175, 45), new Color(255, 250, 207) };

        //25
        d_color[24] = new Color[4] { new Color(79, 187, 255), new Color(92, 114, 128), new Color(25, 30, 60), new Color(181, 62, 24) };

        //26
        d_color[25] = new Color[4] { new Color(252, 109, 55), new Color(92, 114, 128), new Color(169, 40, 27), new Color(240, 202, 88) };

        //27
        d_color[26] = new Color[4] { new Color(158, 205, 210), new Color(255, 143, 176), new Color(225, 180, 106), new Color(94, 45, 48) };

        //28
        d_color[27] = new Color[4] { new Color(135, 165, 48), new Color(188, 214, 179), new Color(255, 115, 75), new Color(70, 176, 156) };

        //29
        d_color[28] = new Color[4] { new Color(192, 39, 47), new Color(255, 131, 168), new Color(255, 243, 222), new Color(154, 79, 70) };

        //30
        d_color[29] = new Color[4] { new Color(192, 39, 47), new Color(19, 101, 0), new Color(255, 184, 90), new Color(128, 176, 52) };

        //31
        d_color[30] = new Color[4] { new Color(252, 200, 117), new Color(186, 168, 150), new Color(230, 204, 181), new Color(227, 139, 117) };

        //32
        d_color[31] = new Color[4] { new Color(52, 77, 144), new Color(92, 197, 239), new Color(255, 183, 69), new Color(231, 85, 44) };

        //33
        d_color[32] = new Color[4] { new Color(40, 40, 141), new Color(149, 71, 190), new Color(227, 46, 72), new Color(233, 177, 41) };

        //34
        d_color[33] = new Color[4] { new Color(66, 36, 82), new Color(150, 46, 42), new Color(237, 176, 62), new Color(255, 242, 124) };

        //35
        d_color[34] = new Color[4] { new Color(255, 201, 41), new Color(189, 195, 214), new Color(82, 115, 214), new Color(104, 202, 222) };

        //36
        d_color[35] = new Color[4] { new Color(169, 34, 39), new Color(255, 161, 164), new Color(93, 97, 154), new Color(125, 173, 218) };

        //37
        d_color[36] = new Color[4] { new Color(46, 99, 30), new Color(215, 217, 23), new Color(135, 202, 40), new Color(175, 99, 78) };

        //38
        d_color[37] = new Color[4] { new Color(255, 110, 110), new Color(255, 204, 82), new Color(41, 47, 87), new Color(115, 187, 224) };

        //39
        d_color[38] = new Color[4] { new Color(232, 42, 113), new Color(172, 0, 0), new Color(238, 139, 32), new Color(232, 224, 87) };

        //40
        d_color[39] = new Color[4] { new Color(188, 193, 40), new Color(43, 47, 73), new Color(121, 128, 179), new Color(115, 48, 81) };



        //色をセット
        Color[] _color = new Color[4];
        // Each raw component is divided by 255f to bring it into Unity's 0–1 range. For example, a
        // stored 51 becomes 0.2 and 255 becomes 1. The new Color gets alpha 1, regardless of the
        // table's alpha.
        _color[0] = new Color(d_color[nurieNum][0].r / 255f, d_color[nurieNum][0].g / 255f, d_color[nurieNum][0].b / 255f);
        _color[1] = new Color(d_color[nurieNum][1].r / 255f, d_color[nurieNum][1].g / 255f, d_color[nurieNum][1].b / 255f);
        _color[2] = new Color(d_color[nurieNum][2].r / 255f, d_color[nurieNum][2].g / 255f, d_color[nurieNum][2].b / 255f);
        _color[3] = new Color(d_color[nurieNum][3].r / 255f, d_color[nurieNum][3].g / 255f, d_color[nurieNum][3].b / 255f);

        // A fresh array is returned on each call, so callers can change it without affecting the
        // table or this component's state.
        return _color;
    }
}
