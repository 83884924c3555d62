/*
 * Holds the display names of every nurie entry as parallel Japanese and English string arrays,
 * split into seven groups, and answers name and count lookups from other components. Awake fills
 * every array through SetNurieNameListArr, so each lookup depends on Awake having run first.
 * GetNurieNameFunc turns one numeric entry id into a group and a zero-based index by testing
 * thresholds from 60000 down to 10000. It then picks the Japanese or English array by comparing
 * StatusManager.LanguageStr with the name of SystemLanguage.Japanese. The count getters and
 * GetNurieNameListFunc read the same arrays directly, and nothing in this class changes the arrays
 * after Awake.
 */
using UnityEngine;

public class NurieNameList : MonoBehaviour
{
    // ================
    // 普通
    private string[] _nurieNameJPArr;
    /// <summary>
    /// Normal group: index i of the JP and EN arrays names the same entry, and both hold 170 names;
    /// GetNurieNameFunc maps ids 1 to 170 onto indexes 0 to 169.
    /// </summary>
    private string[] _nurieNameENArr;

    // スペシャル
    private string[] _nurieSpecialNameJPArr;
    /// <summary>
    /// Special group, 83 names in each language, reached through ids 10001 to 10083 and also
    /// returned whole by GetNurieNameListFunc(true).
    /// </summary>
    private string[] _nurieSpecialNameENArr;

    // プレミアム
    private string[] _nuriePremiumNameJPArr;
    /// <summary>
    /// Premium group, 90 names in each language, reached through ids 20001 to 20090.
    /// </summary>
    private string[] _nuriePremiumNameENArr;

    // コラボ
    private string[] _nurieCollaboNameJPArr;
    /// <summary>
    /// Single-entry group: only id 30001 maps to a valid index, since each array holds one name.
    /// </summary>
    private string[] _nurieCollaboNameENArr;

    // スヌーピーコラボ
    private string[] _nurieCaldevanNameJPArr;
    /// <summary>
    /// Single-entry group; GetNurieNameFunc forces every id from 40001 to 50000 to index 0, so each
    /// such id returns this one name.
    /// </summary>
    private string[] _nurieCaldevanNameENArr;

    // トレーニング
    private string[] _nurieTrainingNameJPArr;
    /// <summary>
    /// Training group, 10 names in each language, reached through ids 50001 to 50010.
    /// </summary>
    private string[] _nurieTrainingNameENArr;

    // ================
    // すみっココラボ
    private string[] _nurieBelledexNameJPArr;
    /// <summary>
    /// Group reached through ids above 60000, 10 names each; the JP and EN arrays hold identical
    /// strings, so the language setting does not change what this group returns.
    /// </summary>
    private string[] _nurieBelledexNameENArr;

    /// <summary>
    /// 普通ぬりぃの総数取得
    /// </summary>
    /// <returns></returns>
    public int GetTotalNormalNurieNumFunc()
    {
        // Counts the Japanese normal array; both normal arrays hold 170 names, so the result is
        // 170. Like every getter here, it throws NullReferenceException if called before Awake has
        // filled the arrays.
        return _nurieNameJPArr.Length;
    }

    /// <summary>
    /// スペシャルぬりぃの総数取得
    /// </summary>
    /// <returns></returns>
    public int GetTotalSpNurieNumFunc()
    {
        // Counts the Japanese special array, giving 83 once Awake has run.
        return _nurieSpecialNameJPArr.Length;
    }

    /// <summary>
    /// プレミアムぬりぃの総数取得
    /// </summary>
    /// <returns></returns>
    public int GetTotalPremiumNurieNumFunc()
    {
        // Reads the English array, unlike the two getters above; both premium arrays hold 90
        // names, so the count is 90 either way.
        return _nuriePremiumNameENArr.Length;
    }

    /// <summary>
    /// Fills all name arrays once when Unity loads the component; Update does no work, so the
    /// arrays keep these values for the component's lifetime unless a caller writes into an array
    /// returned by GetNurieNameListFunc.
    /// </summary>
    void Awake ()
    {
        // A call from another component that reaches this one before this line has run finds null
        // arrays and throws NullReferenceException.
        SetNurieNameListArr();
    }

    // Update is called once per frame
    void Update ()
    {
		
	}

    /// <summary>
    /// ぬりぃのName取得
    /// </summary>
    /// <param name="nurieNum"></param>
    /// <returns></returns>
    public string GetNurieNameFunc(int nurieNum)
    {
        // The id is a group offset plus a one-based position. The branches below are tested from
        // the highest threshold down, so for example 20005 fails the 60000, 50000, 40000 and 30000
        // tests and lands in the premium branch as index 4.
        Debug.Log("nurieNum : " + nurieNum);

        // すみっココラボ
        if (nurieNum > 60000)
        {
            // Ids above 60000 use a base of 60001, so 60001 becomes index 0 and 60010 index 9;
            // anything from 60011 upward passes the test but throws IndexOutOfRangeException on
            // the ten-entry arrays.
            nurieNum -= 60001;
            // Logs the resolved name; the same lookup runs again on the next line, so a bad index
            // throws here before reaching the return.
            Debug.Log(StatusManager.LanguageStr == SystemLanguage.Japanese.ToString() ? _nurieBelledexNameJPArr[nurieNum] : _nurieBelledexNameENArr[nurieNum]);
            // Japanese is chosen only when LanguageStr equals "Japanese", the text of
            // SystemLanguage.Japanese; any other language name, or a null LanguageStr, selects the
            // EN array.
            return StatusManager.LanguageStr == SystemLanguage.Japanese.ToString() ? _nurieBelledexNameJPArr[nurieNum] : _nurieBelledexNameENArr[nurieNum];
        }

        // トレーニング
        if (nurieNum > 50000)
        {
            // Ids 50001 to 50010 become indexes 0 to 9; for example 50004 minus 50001 gives index
            // 3, the fourth training name.
            nurieNum -= 50001;
            Debug.Log(StatusManager.LanguageStr == SystemLanguage.Japanese.ToString() ? _nurieTrainingNameJPArr[nurieNum] : _nurieTrainingNameENArr[nurieNum]);
            // As in every branch, nurieNum is a local copy of the argument, so reducing it leaves
            // the caller's value unchanged.
            return StatusManager.LanguageStr == SystemLanguage.Japanese.ToString() ? _nurieTrainingNameJPArr[nurieNum] : _nurieTrainingNameENArr[nurieNum];
        }

        // スヌーピーコラボ
        if (nurieNum > 40000)
        {
            // No offset is subtracted here: the index is forced to 0, so 40001, 45000 and 50000
            // all return the same single name.
            nurieNum = 0;
            Debug.Log(StatusManager.LanguageStr == SystemLanguage.Japanese.ToString() ? _nurieCaldevanNameJPArr[nurieNum] : _nurieCaldevanNameENArr[nurieNum]);
            return StatusManager.LanguageStr == SystemLanguage.Japanese.ToString() ? _nurieCaldevanNameJPArr[nurieNum] : _nurieCaldevanNameENArr[nurieNum];
        }
       
        // コラボぬりぃ
        if (nurieNum > 30000)
        {
            // Only 30001 gives a valid index, 0; ids 30002 to 40000 pass the test but index past
            // the one-entry arrays and throw IndexOutOfRangeException.
            nurieNum -= 30001;
            Debug.Log(StatusManager.LanguageStr == SystemLanguage.Japanese.ToString() ? _nurieCollaboNameJPArr[nurieNum] : _nurieCollaboNameENArr[nurieNum]);
            return StatusManager.LanguageStr == SystemLanguage.Japanese.ToString() ? _nurieCollaboNameJPArr[nurieNum] : _nurieCollaboNameENArr[nurieNum];
        }

        // プレミアムぬりぃ
        if (nurieNum > 20000)
        {
            // Ids 20001 to 20090 become indexes 0 to 89; 20091 to 30000 pass the test but throw
            // IndexOutOfRangeException.
            nurieNum -= 20001;

            Debug.Log(StatusManager.LanguageStr == SystemLanguage.Japanese.ToString() ? _nuriePremiumNameJPArr[nurieNum] : _nuriePremiumNameENArr[nurieNum]);
            return StatusManager.LanguageStr == SystemLanguage.Japanese.ToString() ? _nuriePremiumNameJPArr[nurieNum] : _nuriePremiumNameENArr[nurieNum];
        }

        // スペシャルぬりぃ
        if (nurieNum > 10000)
        {
            // Ids 10001 to 10083 become indexes 0 to 82, for example 10083 gives index 82, the
            // last special name; this branch and the normal one below return without logging the
            // name.
            nurieNum -= 10001;

            return StatusManager.LanguageStr == SystemLanguage.Japanese.ToString() ? _nurieSpecialNameJPArr[nurieNum] : _nurieSpecialNameENArr[nurieNum];
        }

        // 普通ぬりぃ
        nurieNum -= 1;
        // Every id not above 10000 falls through to here after being reduced by one, so 1 gives
        // index 0 and 170 gives index 169; 0 or a negative id gives a negative index, and 171 to
        // 10000 run past the end, all of which throw IndexOutOfRangeException.
        return StatusManager.LanguageStr == SystemLanguage.Japanese.ToString() ? _nurieNameJPArr[nurieNum] : _nurieNameENArr[nurieNum];
    }

    /// <summary>
    /// ぬりぃ名前リスト取得
    /// </summary>
    /// <returns></returns>
    public string[] GetNurieNameListFunc(bool isSpecial = false)
    {
        // Returns the stored array itself rather than a copy, so writes into the result change
        // what GetNurieNameFunc returns later; with isSpecial false the normal group is returned,
        // and the other groups cannot be reached through this method.
        if(isSpecial)
            return StatusManager.LanguageStr == SystemLanguage.Japanese.ToString() ? _nurieSpecialNameJPArr : _nurieSpecialNameENArr;

        // Language choice follows the same rule as GetNurieNameFunc, so any non-Japanese setting
        // returns the English normal list of 170 names.
        return StatusManager.LanguageStr == SystemLanguage.Japanese.ToString() ? _nurieNameJPArr : _nurieNameENArr;
    }

    /// <summary>
    /// ぬりぃ名前リストセット
    /// </summary>
    private void SetNurieNameListArr()
    {
        // Positions matter: each string's index is its one-based number minus one, which is the
        // index GetNurieNameFunc computes, so inserting or reordering entries shifts every later
        // id; the EN array must keep the same order and length.
        _nurieNameJPArr = new string[]
        {
        "No.1 「双子のクマ」",
        "No.2 「ひよこ」",
        "No.3 「朝顔」",
        "No.4 「パンダ」",

        "No.5 「かわいい模様」",
        "No.6 「麦わら帽子の少年」",
        "No.7 「かえると葉っぱ」",
        "No.8 「キッチン用品と小人」",

        "No.9 「目覚まし時計」",
        "No.10 「靴」",
        "No.11 「ラジオと猫」",
        "No.12 「おにぎり」",

        "No.13 「ふくろう」",
        "No.14 「ピエロ」",
        "No.15 「エンゼルフィッシュ」",
        "No.16 「花と少女」",

        "No.17 「魔女」",
        "No.18 「飛行船」",
        "No.19 「宇宙飛行士」",
        "No.20 「花の模様」",

        "No.21 「車」",
        "No.22 「侍」",
        "No.23 「うさぎのきぐるみ」",
        "No.24 「パンケーキ」",

        "No.25 「コックピット」",
        "No.26 「おちばちゃん」",
        "No.27 「バイク」",
        "No.28 「河童の相撲」",

        "No.29 「バイオリニスト」",
        "No.30 「狸」",
        "No.31 「お昼寝」",
        "No.32 「強風」",

        "No.33 「覆面レスラー」",
        "No.34 「カレーライス」",
        "No.35 「背くらべ」",
        "No.36 「あまぐも」",

        "No.37 「オオサンショウウオ」",
        "No.38 「あひるくん」",
        "No.39 「金魚椿」",
        "No.40 「男爵」",

        "No.41 「なまけもの」",
        "No.42 「鍵」",
        "No.43 「ゆきだるまさん」",
        "No.44 「オレンジ」",

        "No.45 「さびれた公園」",
        "No.46 「ラッコ」",
        "No.47 「ケンカ中」",
        "No.48 「ロボ太」",

        "No.49 「フラミンゴ」",
        "No.50 「りんごジュース」",
        "No.51 「バースデイケーキ」",
        "No.52 「ぶどう畑」",

        "No.53 「キラキラ」",
        "No.54 「カメラ」",
        "No.55 「着物」",
        "No.56 「夜空」",

        "No.57 「くらげ」",
        "No.58 「フルーツパフェ」",
        "No.59 「雫」",
        "No.60 「２匹」",

        "No.61 「マスキングテープ」",
        "No.62 「シャボン玉」",
        "No.63 「波うち際」",
        "No.64 「パペット」",

        "No.65 「花模様」",
        "No.66 「仲良し」",
        "No.67 「羊コースター」",
        "No.68 「画材」",

        "No.69 「リース」",
        "No.70 「丸メガネ」",
        "No.71 「ふうせん」",
        "No.72 「レッサーパンダ」",

        "No.73 「めんだこ」",
        "No.74 「コスメ」",
        "No.75 「お掃除中」",
        "No.76 「蔦」",

        "No.77 「うさうさ」",
        "No.78 「飴玉」",
        "No.79 「ひだり」",
        "No.80 「みぎ」",

        "No.81 「キャンドル」",
        "No.82 「木漏れ日」",
        "No.83 「修理中」",
        "No.84 「うどん」",

        "No.85 「雪模様」",
        "No.86 「ドーナツ」",
        "No.87 「チンアナゴ」",
        "No.88 「一寸法師」",

        "No.89 「ブレーメンの音楽隊」",
        "No.90 「カラス天狗」",
        "No.91 「気球」",
        "No.92 「桜」",

        "No.93 「にらめっこ」",
        "No.94 「マンボウ」",
        "No.95 「カセットテープ」",
        "No.96 「スタジャン」",

        "No.97 「キリン」",
        "No.98 「悪夢」",
        "No.99 「蝶」",
        "No.100 「お散歩」",

        "No.101 「カメレオン」",
        "No.102 「お団子」",
        "No.103 「苺狩り」",
        "No.104 「ふわふわわーるど」",

        "No.105 「ひっつき虫」",
        "No.106 「ペロペロキャンディ」",
        "No.107 「ヤマアラシ」",
        "No.108 「タンバリン」",

        "No.109 「錦鯉」",
        "No.110 「蛇つかい」",
        "No.111 「ハリネズミ」",
        "No.112 「休憩」",

        "No.113 「歯車」",
        "No.114 「スイカ・マリン」",
        "No.115 「避暑地」",
        "No.116 「クレマチス」",

        "No.117 「ティータイム」",
        "No.118 「紳士」",
        "No.119 「かいじゅう」",
        "No.120 「レモン」",

        "No.121 「手乗り」",
        "No.122 「ぞうのおやこ」",
        "No.123 「近道」",
        "No.124 「おたまじゃくし」",

        "No.125 「ツリーハウス」",
        "No.126 「ラ・フランス」",
        "No.127 「トースト」",
        "No.128 「あっち」",

        "No.129 「やれやれ」",
        "No.130 「迷子兄弟」",
        "No.131 「シャチさん」",
        "No.132 「クリスマスツリー」",

        "No.133 「細かい模様」",
        "No.134 「マルチーズとキャバリア」",
        "No.135 「こたつみかん」",
        "No.136 「アリス」",

        "No.137 「人魚姫」",
        "No.138 「長靴をはいた猫」",
        "No.139 「白雪姫」",
        "No.140 「赤ずきんと狼」",

        "No.141 「文鳥」",
        "No.142 「キョンシー」",
        "No.143 「狐の嫁入り」",
        "No.144 「中華ガール」",

        "No.145 「仮面舞踏会」",
        "No.146 「傘」",
        "No.147 「お菓子の家のティータイム」",
        "No.148 「ピアノと少年」",

        "No.149 「多肉植物」",
        "No.150 「本と少年」",
        "No.151 「アイス」",
        "No.152 「大正1912」",

        "No.153 「海辺の貝殻」",
        "No.154 「かぐや姫」",
        "No.155 「宝石箱」",
        "No.156 「ユニコーン」",

        "No.157 「神社と猫」",
        "No.158 「ふたごのお昼寝」",
        "No.159 「天使」",
        "No.160 「悪魔」",

        "No.161 「月とうさぎ」",
        "No.162 「バスケ少年」",
        "No.163 「幾何学模様」",
        "No.164 「時計塔」",

        "No.165 「カップル」",
        "No.166 「バラ」",
        "No.167 「アンティークルーム」",
        "No.168 「二人組」",

        "No.169 「花魁」",
        "No.170 「スーツスーツ」"

        };
        // 83 special names; index i holds Sp.(i+1), matching the id 10001 + i.
        _nurieSpecialNameJPArr = new string[]
{
        "Sp.1 「カーテン」",
        "Sp.2 「しば」",
        "Sp.3 「ランプ」",
        "Sp.4 「絡まり」",
        "Sp.5 「タイガー」",
        "Sp.6 「うさぎ姫」",
        "Sp.7 「地下室」",
        "Sp.8 「プレゼント」",
        "Sp.9 「カメ」",
        "Sp.10 「大荷物」",


        "Sp.11 「星ひとで」",
        "Sp.12 「湿気」",
        "Sp.13 「電車」",
        "Sp.14 「書庫」",
        "Sp.15 「トマト」",
        "Sp.16 「花吹雪」",
        "Sp.17 「どこかの民族衣装」",
        "Sp.18 「ダリア」",
        "Sp.19 「キザ」",
        "Sp.20 「悪巧み」",

        "Sp.21 「ジンベエザメ」",
        "Sp.22 「露天風呂」",
        "Sp.23 「あじさい」",
        "Sp.24 「六角形」",
        "Sp.25 「バク」",
        "Sp.26 「木ノ実」",
        "Sp.27 「バレー部」",
        "Sp.28 「吹奏楽部」",
        "Sp.29 「雀」",
        "Sp.30 「お人形」",

        "Sp.31 「カピバラ」",
        "Sp.32 「ツンツン」",
        "Sp.33 「渦」",
        "Sp.34 「すいか」",
        "Sp.35 「コアラ」",
        "Sp.36 「小学生」",
        "Sp.37 「カウボーイ」",
        "Sp.38 「龍」",
        "Sp.39 「バラ摘み」",
        "Sp.40 「低空飛行生物」",


        "Sp.41 「洗濯物干し」",
        "Sp.42 「猛暑日」",
        "Sp.43 「ハラヘリ」",
        "Sp.44 「孔雀」",
        "Sp.45 「松ぼっくり」",
        "Sp.46 「アニマル」",
        "Sp.47 「土砂降り」",
        "Sp.48 「ごろーん」",
        "Sp.49 「バランス」",
        "Sp.50 「お手上げ」",

        "Sp.51 「尾長鶏」",
        "Sp.52 「磯友」",
        "Sp.53 「ごつん」",
        "Sp.54 「宇宙人K」",
        "Sp.55 「ナタデココの群」",
        "Sp.56 「フルーツドリンク」",
        "Sp.57 「かぱつむりん」",
        "Sp.58 「大漁」",
        "Sp.59 「お野菜」",
        "Sp.60 「ダンスダンス」",

        "Sp.61 「ドア」",
        "Sp.62 「てんとう虫」",
        "Sp.63 「セーター」",
        "Sp.64 「しゅーくりーむおばけ」",
        "Sp.65 「夜釣り」",
        "Sp.66 「収穫時！」",
        "Sp.67 「満員です」",
        "Sp.68 「花兎」",
        "Sp.69 「リュック」",
        "Sp.70 「ホットドッグ」",

        "Sp.71 「浮き輪とカモメ」",
        "Sp.72 「お手紙」",
        "Sp.73 「毛糸」",
        "Sp.74 「鬼灯」",
        "Sp.75 「つむり」",
        "Sp.76 「アスパラガス」",
        "Sp.77 「風鈴」",
        "Sp.78 「だるまおとし」",
        "Sp.79 「マンタ」",
        "Sp.80 「花だらけ」",

        "Sp.81 「スベスベマンジュウガニ」",
        "Sp.82 「カモノハシ」",
        "Sp.83 「蓮」"
};

        // 90 premium names; index i holds Pr.(i+1), matching the id 20001 + i.
        _nuriePremiumNameJPArr = new string[]
{
        "Pr.1 「かたぐるま」",
        "Pr.2 「チアガール」",
        "Pr.3 「金魚鉢」",
        "Pr.4 「小さなバス停」",
        "Pr.5 「日陰」",
        "Pr.6 「ぼくのお弁当」",
        "Pr.7 「花の道」",
        "Pr.8 「おもちゃの兵隊」",
        "Pr.9 「胡蝶蘭」",
        "Pr.10 「シャッターチャンス」",

        "Pr.11 「兄弟」",
        "Pr.12 「寝癖」",
        "Pr.13 「石の部屋」",
        "Pr.14 「カエルリボン」",
        "Pr.15 「アスレチック」",
        "Pr.16 「鞠」",
        "Pr.17 「フグ」",
        "Pr.18 「火の玉」",
        "Pr.19 「パイプ椅子」",
        "Pr.20 「帰宅」",

        "Pr.21 「火消」",
        "Pr.22 「朝顔売」",
        "Pr.23 「ぽっくり」",
        "Pr.24 「かざぐるま」",
        "Pr.25 「まんじゅう」",
        "Pr.26 「笠」",
        "Pr.27 「焼き魚」",
        "Pr.28 「帯」",
        "Pr.29 「飴細工」",
        "Pr.30 「舞妓さん」",


        "Pr.31 「ヴァンパイア」",
        "Pr.32 「私の部屋」",
        "Pr.33 「狼男」",
        "Pr.34 「パンプキン」",
        "Pr.35 「お菓子道」",
        "Pr.36 「包帯男」",
        "Pr.37 「おばけの大群」",
        "Pr.38 「かぼちゃ畑」",
        "Pr.39 「ティーカップ」",
        "Pr.40 「コウモリ少女」",

        "Pr.41 「かすり傷」",
        "Pr.42 「匣」",
        "Pr.43 「バチバチ」",
        "Pr.44 「冬の朝」",
        "Pr.45 「輪切り」",
        "Pr.46 「枝の道」",
        "Pr.47 「映画鑑賞」",
        "Pr.48 「もみじ」",
        "Pr.49 「小さい魚」",
        "Pr.50 「栗拾い」",

        "Pr.51 「ジャージ」",
        "Pr.52 「荷運び」",
        "Pr.53 「おやすみ」",
        "Pr.54 「きのこ」",
        "Pr.55 「足元」",
        "Pr.56 「両腕」",
        "Pr.57 「廃墟」",
        "Pr.58 「廊下の窓」",
        "Pr.59 「ドラゴン」",
        "Pr.60 「振り向き」",

        "Pr.61 「スカーフ」",
        "Pr.62 「おやすみ前」",
        "Pr.63 「散らかり」",
        "Pr.64 「おひとついかが」",
        "Pr.65 「コンコン」",
        "Pr.66 「背中合わせ」",
        "Pr.67 「のんびり」",
        "Pr.68 「小花」",
        "Pr.69 「ゾウ模様」",
        "Pr.70 「シロツメクサ」",

        "Pr.71 「ペンギン隊長」",
        "Pr.72 「ペンギンクッション」",
        "Pr.73 「ペンギンサバイバル」",
        "Pr.74 「ペンギン滑り台」",
        "Pr.75 「ペンギンわちゃわちゃ」",
        "Pr.76 「ペンギン花びら」",
        "Pr.77 「ペンギンコスモ」",
        "Pr.78 「ペンギンお面」",
        "Pr.79 「ペンギンかくれんぼ」",
        "Pr.80 「ペンギン流れ星」",

        "Pr.81 「兎」",
        "Pr.82 「牛」",
        "Pr.83 「蛇」",
        "Pr.84 「豹」",
        "Pr.85 「鼠」",
        "Pr.86 「狼」",
        "Pr.87 「熊」",
        "Pr.88 「鷹」",
        "Pr.89 「蛙」",
        "Pr.90 「犬」"
};
        // One entry, read only for id 30001.
        _nurieCollaboNameJPArr = new string[]
        {
     "「Applivコラボ」",
        };
        // One entry, returned for every id from 40001 to 50000.
        _nurieCaldevanNameJPArr = new string[]
        {
     "「スヌーピーコラボ」",
        };

        // 10 training names; index i holds Tr.(i+1), matching id 50001 + i.
        _nurieTrainingNameJPArr = new string[]
        {
     "Tr.1 「みかん」",
     "Tr.2 「りんご」",
     "Tr.3 「いちじく」",
     "Tr.4 「ミニカー」",
     "Tr.5 「すいすい」",
     "Tr.6 「ワニ」",
     "Tr.7 「黒電話」",
     "Tr.8 「アルパカ」",
     "Tr.9 「ハートの模様」",
     "Tr.10 「はーい」",
        };

        // 10 names for ids 60001 to 60010; the strings carry no number prefix, so their order
        // alone fixes which id each belongs to.
        _nurieBelledexNameJPArr = new string[]
{
    "「喫茶すみっコ」",
    "「だがし屋すみっコ」",
    "「しろくまべんとう」",
    "「みんなでおふろ」",
    "「おべんきょう」",
    "「みんなでお勉強」",
    "「旅のしたく」",
    "「ナイスコンビ」",
    "「ぺんぺんアイス」",
    "「アイスになりきり」",
};

        // ==============================================================
        // English
        // ==============================================================
        _nurieNameENArr = new string[]
        {
        "No.1 Twin bear",
        "No.2 Chick",
        "No.3 Morning glory",
        "No.4 Panda",

        "No.5 Cute pattern",
        "No.6 Straw hat boys",
        "No.7 Frog and leaves",
        "No.8 Kitchen's dwarf",

        "No.9 Alarm clock",
        "No.10 Shoes",
        "No.11 Radio and cat",
        "No.12 Rice ball",

        "No.13 Owl",
        "No.14 Clown",
        "No.15 Angelfish",
        "No.16 Flowers and girls",

        "No.17 Witch",
        "No.18 airship",
        "No.19 Astronaut",
        "No.20 Flower pattern",

        "No.21 Car",
        "No.22 Samurai",
        "No.23 Rabbit's Chestnut",
        "No.24 Pancake",

        "No.25 Cockpit",
        "No.26 Fallen leaves and girls",
        "No.27 Motorbike",
        "No.28 Kappa sumo",

        "No.29 Violinist",
        "No.30 Raccoon dog",
        "No.31 Afternoon nap",
        "No.32 A strong wind",

        "No.33 Wrestling mask",
        "No.34 Curry and rice",
        "No.35 Compare heights",
        "No.36 Rain cloud",

        "No.37 Giant salamander",
        "No.38 Ducks",
        "No.39 Goldfish camellia",
        "No.40 A baron",

        "No.41 Sloth",
        "No.42 key",
        "No.43 Snowman",
        "No.44 Orange",

        "No.45 Lonely park",
        "No.46 Sea otter",
        "No.47 Brothers quarrel",
        "No.48 Robota",

        "No.49 Flamingo",
        "No.50 Apple juice",
        "No.51 Birthday cake",
        "No.52 Grape field",

        "No.53 Glitter",
        "No.54 Camera",
        "No.55 Kimono",
        "No.56 Night sky",

        "No.57 Jellyfish",
        "No.58 Fruit parfait",
        "No.59 Drop",
        "No.60 2 animals",

        "No.61 Masking tape",
        "No.62 Soap bubble",
        "No.63 Storm wave",
        "No.64 Puppet",

        "No.65 Floral pattern",
        "No.66 A good friend",
        "No.67 Sheep coasters",
        "No.68 Painting tools",

        "No.69 Lease",
        "No.70 Round glasses",
        "No.71 Balloon",
        "No.72 Lesser panda",

        "No.73 Mendaco",
        "No.74 Cosmetics",
        "No.75 During cleaning",
        "No.76 Lvy",

        "No.77 Rabbit",
        "No.78 Candy",
        "No.79 Left",
        "No.80 Right",

        "No.81 Candle",
        "No.82 Komorebi",
        "No.83 Under repair",
        "No.84 Udon",

        "No.85 Snowflake pattern",
        "No.86 Donut",
        "No.87 Heteroconger hassi",
        "No.88 Issun-boshi",

        "No.89 Town Musicians of Bremen",
        "No.90 Karasutengu",
        "No.91 Balloon",
        "No.92 Cherry blossoms",

        "No.93 Staring contest",
        "No.94 Mola mola",
        "No.95 Cassette tape",
        "No.96 Varsity jacket",

        "No.97 Giraffe",
        "No.98 Nightmare",
        "No.99 Butterfly",
        "No.100 Take a walk",

        "No.101 Chameleon",
        "No.102 Dango",
        "No.103 Strawberry Picking",
        "No.104 Fluffy world",

        "No.105 Cling",
        "No.106 Lollipop",
        "No.107 Porcupine",
        "No.108 Tambourine",

        "No.109 Carp",
        "No.110 Snake charmer",
        "No.111 Hedgehog",
        "No.112 Break",

        "No.113 Gear",
        "No.114 Watermelon・marine",
        "No.115 Summer resort",
        "No.116 Clematis",

        "No.117 Teatime",
        "No.118 Gentleman",
        "No.119 Monster",
        "No.120 Lemon",

        "No.121 Hand ride",
        "No.122 Parent-child elephant",
        "No.123 Short cut",
        "No.124 Tadpoles",

        "No.125 Treehouse",
        "No.126 Pear",
        "No.127 Toast",
        "No.128 Over there",

        "No.129 Feel relieved",
        "No.130 Stray child",
        "No.131 Orcinus orca",
        "No.132 Christmas tree",

        "No.133 Fine pattern",
        "No.134 Maltese & Cavalier",
        "No.135 Kotatsu mandarin orange",
        "No.136 Alice",
        "No.137 Den lille Havfrue",
        "No.138 Puss in Boots",
        "No.139 Little Snow White",
        "No.140 Little Red Riding Hood",

        "No.141 Java sparrow",
        "No.142 Jiangshi",
        "No.143 Sun shower",
        "No.144 China girl",

        "No.145 Masquerade ball",
        "No.146 Umbrella",
        "No.147 Tea time of sweet home",
        "No.148 Piano and boy",

        "No.149 Succulent plants",
        "No.150 Books and boy",
        "No.151 Ice cream",
        "No.152 Taisho1912",

        "No.153 Seashell shell",
        "No.154 Kaguyahime",
        "No.155 Jewelry box",
        "No.156 Unicorn",

        "No.157 Shrine and cat",
        "No.158 A twin nap",
        "No.159 Angel",
        "No.160 Demon",

        "No.161 Moon and rabbit",
        "No.162 Basketball boys",
        "No.163 Geometric",
        "No.164 Clock tower",

        "No.165 A couple",
        "No.166 Rose",
        "No.167 Antique Room",
        "No.168 in pairs",

        "No.169 Oiran",
        "No.170 Suit suit",
        };
        // English special names in the same order as the Japanese array; GetTotalSpNurieNumFunc
        // counts only the Japanese one, so the two lengths need to stay equal for every counted
        // index to exist here too.
        _nurieSpecialNameENArr = new string[]
{
        "Sp.1 Curtain",
        "Sp.2 Shiba Inu",
        "Sp.3 Lamp",
        "Sp.4 Tangling",
        "Sp.5 Tiger",
        "Sp.6 Rabbit princess",
        "Sp.7 Basement",
        "Sp.8 Present",
        "Sp.9 Turtle",
        "Sp.10 Big luggage",

        "Sp.11 Sea star",
        "Sp.12 Moisture",
        "Sp.13 Train",
        "Sp.14 Library",
        "Sp.15 Tomato",
        "Sp.16 Flower drift",
        "Sp.17 National costume",
        "Sp.18 Dahlia",
        "Sp.19 Affected",
        "Sp.20 Sinister design",

        "Sp.21 Whale shark",
        "Sp.22 Open-air bath",
        "Sp.23 Hydrangea",
        "Sp.24 Hexagon",
        "Sp.25 Taipiridae",
        "Sp.26 Berry",
        "Sp.27 Volleyball club",
        "Sp.28 Brass band club",
        "Sp.29 Sparrow",
        "Sp.30 Doll",

        "Sp.31 Capybara",
        "Sp.32 Spiky",
        "Sp.33 Swirl",
        "Sp.34 Watermelon",
        "Sp.35 Koala",
        "Sp.36 Elementary school student",
        "Sp.37 Cowboy",
        "Sp.38 Dragon",
        "Sp.39 Rose picking",
        "Sp.40 Low-flying organisms",

        "Sp.41 Clotheshorse",
        "Sp.42 Extremely hot day",
        "Sp.43 Hungry",
        "Sp.44 Peahen",
        "Sp.45 Pinecone",
        "Sp.46 Animal",
        "Sp.47 Pouring",
        "Sp.48 Lie down",
        "Sp.49 Balance",
        "Sp.50 Given up hope",

        "Sp.51 Long-tailed cock",
        "Sp.52 Beach friends",
        "Sp.53 Thump",
        "Sp.54 Alien K",
        "Sp.55 Nata de coco",
        "Sp.56 Fruit drink",
        "Sp.57 Kapatsumurin",
        "Sp.58 Big catch",
        "Sp.59 Vegetables",
        "Sp.60 Dance dance",

        "Sp.61 Door",
        "Sp.62 Ladybug",
        "Sp.63 Sweater",
        "Sp.64 Cream puff ghost",
        "Sp.65 Night angling",
        "Sp.66 Harvest time!",
        "Sp.67 Full house",
        "Sp.68 Flower rabbit",
        "Sp.69 Ruck sack",
        "Sp.70 Hot dog",

        "Sp.71 Floating rings and seagulls",
        "Sp.72 Letters",
        "Sp.73 Wollen yarn",
        "Sp.74 Ogre",
        "Sp.75 Snail",
        "Sp.76 Asparagus",
        "Sp.77 Wind chimes",
        "Sp.78 Darumaotoshi",
        "Sp.79 Manta",
        "Sp.80 Full of flowers",

        "Sp.81 Atergatis floridus",
        "Sp.82 Platypus",
        "Sp.83 Lotus"
};

        // English premium names in the same order as the Japanese array;
        // GetTotalPremiumNurieNumFunc counts this array rather than the Japanese one, so the two
        // lengths need to stay equal.
        _nuriePremiumNameENArr = new string[]
{
"Pr.1 Piggyback",
 "Pr.2 Cheerleader",
 "Pr.3 Goldfish bowl",
 "Pr.4 Small bus stop",
 "Pr.5 Shade",
 "Pr.6 My lunch box",
 "Pr.7 Flower path",
 "Pr.8 Toy soldier",
 "Pr.9 Phalaenopsis aphrodite",
 "Pr.10 Photo opportunity",

 "Pr.11 Brothers",
 "Pr.12 Bed hair",
 "Pr.13 Stone room",
 "Pr.14 Frog ribbon",
 "Pr.15 Athletics",
 "Pr.16 Ball",
 "Pr.17 Blowfish",
 "Pr.18 Fireball",
 "Pr.19 Pipe chair",
 "Pr.20 Go home",

 "Pr.21 Fireman",
 "Pr.22 Morning glory sales",
 "Pr.23 Okobo",
 "Pr.24 Pinwheel",
 "Pr.25 Sweet bun",
 "Pr.26 Bamboo hat",
 "Pr.27 Grilled fish",
 "Pr.28 Obi",
 "Pr.29 Amezaiku",
 "Pr.30 Geisha",


 "Pr.31 Vampire",
 "Pr.32 My room",
 "Pr.33 Werewolf",
 "Pr.34 Pumpkin",
 "Pr.35 Sweets road",
 "Pr.36 Mummy",
 "Pr.37 Hordes of ghosts",
 "Pr.38 Pumpkin patch",
 "Pr.39 Tea cup",
 "Pr.40 Bat girl",

 "Pr.41 Scratch",
 "Pr.42 Box",
 "Pr.43 Spark",
 "Pr.44 Winter morning",
 "Pr.45 Round slices",
 "Pr.46 Branch road",
 "Pr.47 Movie appreciation",
 "Pr.48 Maple",
 "Pr.49 Small fish",
 "Pr.50 Picking chestnuts",

 "Pr.51 Jersey",
 "Pr.52 Load carrying",
 "Pr.53 Good night",
 "Pr.54 Mushroom",
 "Pr.55 Foot",
 "Pr.56 Both arms",
 "Pr.57 Ruins",
 "Pr.58 A corridor window",
 "Pr.59 Dragon",
 "Pr.60 Turn around",

 "Pr.61 Scarf",
 "Pr.62 Before bedtime",
 "Pr.63 Messy",
 "Pr.64 Would you like one?",
 "Pr.65 Knock",
 "Pr.66 Back to back",
 "Pr.67 Feel easy",
 "Pr.68 Floret",
 "Pr.69 Elephants patterns",
 "Pr.70 White clover",

 "Pr.71 Captain Penguin",
 "Pr.72 Penguin cushion",
 "Pr.73 Penguin Survival",
 "Pr.74 Penguin slide",
 "Pr.75 A group of penguins",
 "Pr.76 Penguin petals",
 "Pr.77 Penguin Cosmo",
 "Pr.78 Penguin face",
 "Pr.79 Penguin hide and seek",
 "Pr.80 Penguin shooting star",

 "Pr.81 Rabbit",
 "Pr.82 Cow",
 "Pr.83 Snake",
 "Pr.84 Leopard",
 "Pr.85 Mouse",
 "Pr.86 Wolf",
 "Pr.87 Bear",
 "Pr.88 Hawk",
 "Pr.89 Frog",
 "Pr.90 Dog"
};
        // One entry, the English counterpart read for id 30001.
        _nurieCollaboNameENArr = new string[]
       {
             "Appliv collaboration",
       };
        // One entry, the English counterpart returned for every id from 40001 to 50000.
        _nurieCaldevanNameENArr = new string[]
        {
     "Caldevan collaboration",
        };

        // English training names, index for index with the Japanese array, so Tr.1 sits at index 0
        // for id 50001.
        _nurieTrainingNameENArr = new string[]
        {
     "Tr.1 Mandarin orange",
     "Tr.2 Apple",
     "Tr.3 Fig tree",
     "Tr.4 Minicar",
     "Tr.5 Swim",
     "Tr.6 Crocodile",
     "Tr.7 Rotary dial phone",
     "Tr.8 Alpaca",
     "Tr.9 Pattern of Heart",
     "Tr.10 Hi",
        };

        // Holds the same strings as the Japanese array in the same order, so this group returns
        // the same text whatever LanguageStr holds.
        _nurieBelledexNameENArr = new string[]
{
    "「喫茶すみっコ」",
    "「だがし屋すみっコ」",
    "「しろくまべんとう」",
    "「みんなでおふろ」",
    "「おべんきょう」",
    "「みんなでお勉強」",
    "「旅のしたく」",
    "「ナイスコンビ」",
    "「ぺんぺんアイス」",
    "「アイスになりきり」",
};

    }
}
