/*
 * Stores the app's settings, progress flags, counters, dates and coloring progress in local files
 * through ES2 calls. Each value sits under a path-like key, often a per-stage folder such as
 * nurie/nurie3/. Public Set/Get pairs build the key and pass it to private helpers for int, float,
 * string and Color values. Each loader checks the ES2 store first; if the entry is missing, it
 * falls back to the PlayerPrefs value or the given default, and all but the tagged-int loader
 * write that result into ES2. Per-part coloring progress also has an array form:
 * ConvertPlayerPrefasToES2Func builds whole arrays from the per-part entries, and
 * ReadColorNumArrFunc starts that conversion whenever the array file is absent or lacks its tag.
 */
using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// Holds no fields, so every getter reads storage on each call and a value set by one caller is
/// seen by the next read without any cache to refresh.
/// </summary>
public class DataManager : MonoBehaviour {

	void Start () {
		// Marks this GameObject to survive scene loads; a scene change before Start has run would
		// still destroy it.
		DontDestroyOnLoad   (gameObject);
	}

	//------------------------------------------------------------------------
	//	ES2フォルダで保存：Int_SAVE_STATE.txt
	//------------------------------------------------------------------------
	void SaveES2IntFunc (string fileName, int saveNum){
		// Each int saved here gets its own file named by the key plus .es, so a key like
		// nurie/nurie3/nuriePlayingStatus3 becomes nurie/nurie3/nuriePlayingStatus3.es.
		ES2.Save(saveNum, fileName + ".es");
	}
	/// <summary>
	/// Returns the ES2 value if its file exists; otherwise it takes the value from PlayerPrefs or
	/// defNum and stores it in ES2, so every later call takes the first branch.
	/// </summary>
	int LoadES2IntFunc (string fileName, int defNum){
		if (ES2.Exists(fileName + ".es")) {
			return ES2.Load<int>(fileName + ".es");
		} else {
			//☆21.01.12版 ES2化以前に保存したデータは PlayerPrefsにしかないため、一度だけ読み込んでデータ移行する
			int prefsNum = PlayerPrefs.GetInt (fileName, defNum);
			//onlineNuriePlayingStatus4_6 のように時間が入るものは、スラッシュで分割
			string[] keyParts = fileName.Split ('/');
			if (keyParts.Length != 0) {
				prefsNum = PlayerPrefs.GetInt (keyParts [keyParts.Length - 1], defNum);
			}
			// Writing back here also persists defNum when PlayerPrefs had nothing, so after the
			// first read the default has become a stored value.
			SaveES2IntFunc (fileName, prefsNum);
			return prefsNum;
		}
	}
	//------------------------------------------------------------------------
	//	ES2フォルダで保存：Int_SAVE_STATE.txt
	//------------------------------------------------------------------------
	void SaveES2IntOfTagFunc (string fileName, string partsNumStr, int saveNum){
		// The ?tag= suffix puts several values in one file, one entry per tag; here the tag is the
		// part number string, so all parts of one key share a file.
		ES2.Save(saveNum, fileName + ".es?tag=" + partsNumStr);
	}
	/// <summary>
	/// Returns the tagged ES2 value if it exists; otherwise it returns the PlayerPrefs value or
	/// defNum without writing anything back, so the fallback is looked up again on every call until
	/// a setter saves the tag.
	/// </summary>
	int LoadES2IntOfTagFunc (string fileName, string partsNumStr, int defNum){
		if (ES2.Exists (fileName + ".es?tag=" + partsNumStr)) {
			return ES2.Load<int> (fileName + ".es?tag=" + partsNumStr);
		}
		int prefsNum = PlayerPrefs.GetInt (fileName + partsNumStr, defNum); //下のストリングが見つからないままデフォルトデータが帰ってくるため
		string[] keyParts = fileName.Split ('/');
		if (keyParts.Length != 0) {
			// The PlayerPrefs key is the last path segment plus the tag, e.g.
			// progressNurieColorNum3Parts with tag 7 becomes progressNurieColorNum3Parts7.
			prefsNum = PlayerPrefs.GetInt (keyParts[keyParts.Length-1] + partsNumStr, defNum);
		}
		return prefsNum;
	}
	//------------------------------------------------------------------------
	//	パーツ毎にカラーを保存
	//------------------------------------------------------------------------
	void SaveES2ColorOfPartsFunc (string fileName, string partsNumStr, Color color){
		ES2.Save(color, fileName + ".es?tag=" + partsNumStr);
	}
	/// <summary>
	/// Returns the stored Color for this tag; otherwise it parses the PlayerPrefs string or
	/// defColorStr and saves the result under the tag before returning it.
	/// </summary>
	Color LoadES2ColorOfPartsFunc (string fileName, string partsNumStr, string defColorStr){
		if (ES2.Exists (fileName + ".es?tag=" + partsNumStr)) {
			return ES2.Load<Color> (fileName + ".es?tag=" + partsNumStr);
		} else {
			string str = PlayerPrefs.GetString (fileName + partsNumStr, defColorStr);
			string[] keyParts = fileName.Split ('/');
			if (keyParts.Length != 0) {
				str = PlayerPrefs.GetString (keyParts [keyParts.Length - 1] + partsNumStr, defColorStr);
			}
			// Stored strings must hold at least three comma-separated numbers (r,g,b); a fourth,
			// if present, is alpha.
			string[] s = str.Split (',');
			float a = 0;
			// With exactly four parts the alpha is parsed, e.g. "1,1,1,1" gives opaque white;
			// "0.5,0,0" has three parts and yields alpha 0. Any other count leaves alpha at 0.
			if (s.Length == 4) {
				a = float.Parse (s [3]);
			}
			Color color = new Color (float.Parse (s [0]), float.Parse (s [1]), float.Parse (s [2]), a);

			SaveES2ColorOfPartsFunc (fileName, partsNumStr, color);
			return color;
		}
	}
	//------------------------------------------------------------------------
	//	ES2フォルダで保存：String_SAVE_STATE.txt
	//------------------------------------------------------------------------
	void SaveES2StringFunc (string fileName, string saveStr){
		ES2.Save(saveStr, fileName + ".es");
	}
	/// <summary>
	/// Same migrate-once pattern as the int loader: an absent file means the PlayerPrefs string or
	/// defStr is stored and returned.
	/// </summary>
	string LoadES2StringFunc (string fileName, string defStr){
		if (ES2.Exists (fileName + ".es")) {
			return ES2.Load<string> (fileName + ".es");
		} else {
			//☆21.01.12版 ES2化以前に保存したデータはPlayerPrefsにしかないため、一度だけ読み込んでデータ移行する
			string prefsStr = PlayerPrefs.GetString (fileName, defStr);
			string[] keyParts = fileName.Split ('/');
			if (keyParts.Length != 0) {
				prefsStr = PlayerPrefs.GetString (keyParts [keyParts.Length - 1], defStr);
			}
			SaveES2StringFunc (fileName, prefsStr);
			return prefsStr;
		}
	}
	//------------------------------------------------------------------------
	//	ES2フォルダで保存：Float_SAVE_STATE.txt
	//------------------------------------------------------------------------
	void SaveES2FloatFunc (string fileName, float saveFloat){
		ES2.Save(saveFloat, fileName + ".es");
	}
	/// <summary>
	/// Same migrate-once pattern for floats, using PlayerPrefs.GetFloat.
	/// </summary>
	float LoadES2FloatFunc (string fileName, float defFloat){
		if (ES2.Exists(fileName + ".es")) {
			return ES2.Load<float>(fileName + ".es");
		} else {
			//☆21.01.12版 ES2化以前に保存したデータはPlayerPrefsにしかないため、一度だけ読み込んでデータ移行する
			float prefsFloat = PlayerPrefs.GetFloat (fileName, defFloat);
			string[] keyParts = fileName.Split ('/');
			if (keyParts.Length != 0) {
				prefsFloat = PlayerPrefs.GetFloat (keyParts [keyParts.Length - 1], defFloat);
			}
			SaveES2FloatFunc (fileName, prefsFloat);
			return prefsFloat;
		}
	}

	//------------------------------------------------------------------------
	//	ぬりえの常設ギャラリータイプで進捗があるかどうかを判定：SET_GET_IS_PLAYING_STATUS
	//------------------------------------------------------------------------
	public void SetNuriePlayingStatusFunc(int nurieNum, int isPlayingNum){
		// Status per stage, stored in that stage's folder; the stage number appears in both the
		// folder and the file name.
		SaveES2IntFunc ("nurie/nurie" + nurieNum + "/nuriePlayingStatus"+nurieNum, isPlayingNum);
	}
	public int GetNuriePlayingStatusFunc(int nurieNum){
		// A stage with nothing stored reads as 0.
		return LoadES2IntFunc ("nurie/nurie" + nurieNum + "/nuriePlayingStatus"+nurieNum, 0);
	}

	//------------------------------------------------------------------------
	//	ぬりえ保存用のステージNo.と、ぬりパーツNo.から、色を保存：nurieStageClearColorNミNd
	//------------------------------------------------------------------------
	public void SetNurieNrieProgressColorFunc(int nurieNum, int partsNum, Color color){
		SaveES2ColorOfPartsFunc ("nurie/nurie" + nurieNum + "/progressNurie"+nurieNum+"Parts", partsNum.ToString(), color);
	}
	public Color GetNurieNrieProgressColorFunc(int nurieNum, int partsNum){
		// Parts with no stored color read as opaque white, "1,1,1,1", and that white is then saved
		// for the part.
		return LoadES2ColorOfPartsFunc ("nurie/nurie" + nurieNum + "/progressNurie" + nurieNum + "Parts", partsNum.ToString(), "1,1,1,1");
	}
	//ぬりえ保存用のステージNo.と、ぬりパーツNo.から、色NOを保存
	public void SetNurieNrieProgressColorNumFunc(int nurieNum, int partsNum, int colorNum){
		SaveES2IntOfTagFunc ("nurie/nurie" + nurieNum + "/progressNurieColorNum"+nurieNum+"Parts", partsNum.ToString(), colorNum);
	}
	public int GetNurieNrieProgressColorNumFunc(int nurieNum, int partsNum){
		// -1 marks a part with no color number; ConvertPlayerPrefasToES2Func relies on this to
		// choose between the stored color and its defaultColor.
		return LoadES2IntOfTagFunc ("nurie/nurie" + nurieNum + "/progressNurieColorNum"+nurieNum+"Parts", partsNum.ToString(), -1);
	}
	//一括で色変換が済んでいるかの判定フラグ
	public void SetIsConvertColoToColorNumEndFunc(int nurieNum, int endNum){
		SaveES2IntFunc ("nurie/nurie" + nurieNum + "/isConvertColoToColorNumEndFunc"+nurieNum, endNum);
	}
	public bool GetIsConvertColoToColorNumEndFunc(int nurieNum){
		// Any nonzero stored value counts as true.
		int isEnd = LoadES2IntFunc ("nurie/nurie" + nurieNum + "/isConvertColoToColorNumEndFunc"+nurieNum, 0);
		return isEnd==0?(false):(true);
	}




	//デイリーボーナス　６日のシールシート
	public void SetDailyBonusSheetNumFunc(int activeSheetNum){
		// Sheet index shared by the whole app, not per stage.
		SaveES2IntFunc ("dailyBonusSheet", activeSheetNum);
	}
	public int GetDailyBonusSheetNumFunc(){
		return LoadES2IntFunc ("dailyBonusSheet",0);
	}
	//デイリーボーナス　６日のシールの獲得数
	public void SetDailyBonusStampNumFunc(int sheetNum, int hasStampNum){
		// Each sheet has its own count key, e.g. sheet 2 uses dailyBonusStampNum2.
		SaveES2IntFunc ("dailyBonusStampNum" + sheetNum, hasStampNum);
	}
	public int GetDailyBonusStampNumFunc(int sheetNum){
		return LoadES2IntFunc ("dailyBonusStampNum" + sheetNum, 0);
	}
		
	//デイリーボーナス　翌日からのシールシート
	public void SetDspDailyBonusSheetNumFunc(int activeSheetNum){
		SaveES2IntFunc ("dspDailyBonusSheet", activeSheetNum);
	}
	public int GetDspDailyBonusSheetNumFunc(){
		// Unlike the first sheet key, this one defaults to 1 when nothing is stored.
		return LoadES2IntFunc ("dspDailyBonusSheet",1);
	}
	//デイリーボーナス　翌日からのシールの獲得数
	public void SetDspDailyBonusStampNumFunc(int sheetNum, int hasStampNum){
		SaveES2IntFunc ("dspDailyBonusStampNum" + sheetNum, hasStampNum);
	}
	public int GetDspDailyBonusStampNumFunc(int sheetNum){
		return LoadES2IntFunc ("dspDailyBonusStampNum" + sheetNum, 0);
	}
	//デイリーボーナスを初めてチェックしたかどうか
	public void SetIsFirstDailyBonusCheckFunc(int boolNum){
		SaveES2IntFunc ("isFirstDailyBonusCheck", boolNum);
	}
	public bool GetIsFirstDailyBonusCheckFunc(){
		// 0 or absent means false; any other stored number means true.
		return (LoadES2IntFunc ("isFirstDailyBonusCheck",0)==0)?(false):(true);
	}


	//保存した日時の文字列を読む：ラウンドトリップ形式で読めなければ、以前の形式で保存した文字列として読む
	DateTime ParseSavedDateFunc(string str){
		DateTime dateTime;
		// Values are first read in round-trip "o" format; strings in any other form go to
		// Convert.ToDateTime, which parses by the current culture.
		return DateTime.TryParseExact (str, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out dateTime) ? dateTime : Convert.ToDateTime (str);
	}
	//最後にアプリを開いた日時
	public void SetLastPlayAppDateFunc(DateTime dateTime){
		Debug.Log ("SetLastPlayAppDateFunc : " + dateTime);
		// The "o" format keeps the DateTime kind and full precision, so ParseSavedDateFunc reads
		// it back with TryParseExact.
		SaveES2StringFunc ("lastPlayAppDateTime", dateTime.ToString("o"));
	}
	public DateTime GetLastPlayAppDateFunc(){
		// When nothing is stored, the current time is both returned and persisted by the string
		// loader, so a first read records "now".
		string str = LoadES2StringFunc ("lastPlayAppDateTime", DateTime.Now.ToString("o"));
		return ParseSavedDateFunc (str);
	}
	//ストーリーでインクを使う画面を見るために広告が表示された日時
	public void SetLastInkShowAdMovieDateFunc(DateTime dateTime){
		Debug.Log ("SetLastPlayAppDateFunc : " + dateTime);
		SaveES2StringFunc ("lastInkShowAdMovieDateTime", dateTime.ToString("o"));
	}
	public DateTime GetLastInkShowAdMovieDateFunc(){
		string str = LoadES2StringFunc ("lastInkShowAdMovieDateTime", DateTime.Now.ToString("o"));
		return ParseSavedDateFunc (str);
	}



	//ぬりえが初めて保存された日時を記録，初回の時は LogManager の checkDateTime で記録されるため、値を保存するだけ
	public void SetSaveForServerDateTimeFunc(DateTime dateTime){
		SaveES2StringFunc ("saveForServerDateTime", dateTime.ToString("o"));
	}
	public DateTime GetSaveForServerDateTimeFunc(){
		// Reading with no stored value persists DateTime.MinValue, which callers can compare
		// against to detect the first time.
		string str = LoadES2StringFunc ("saveForServerDateTime", DateTime.MinValue.ToString("o"));//初回の時は DateTime.MinValue が初期値
		return ParseSavedDateFunc (str);
	}


	//ログサーバへの送信用：最後にログを送信した日付
	public void SetCheckDateTimeFunc(string checkName, DateTime dateTime){
		// One stored date per checkName, e.g. checkName "Daily" uses key checkDateTimeDaily.
		SaveES2StringFunc ("checkDateTime" + checkName, dateTime.ToString("o"));
	}
	public DateTime GetCheckDateTimeFunc(string checkName){
		string str = LoadES2StringFunc ("checkDateTime" + checkName, DateTime.MinValue.ToString("o"));//初回の時は DateTime.MinValue が初期値
		return ParseSavedDateFunc (str);
	}
	//各ユーザーサーバの集計の取得数の記録を保存（例：平仮名ガチャの登録ユーザーが表示が済んでいるかどうかのフラグなど）
	public void SetCntNumFunc(string cntName, int num){
		SaveES2IntFunc ("cntNum" + cntName, num);
	}
	public int GetCntNumFunc(string cntName){
		// One counter per cntName; an unseen name reads as 0 and stores 0.
		return LoadES2IntFunc ("cntNum" + cntName, 0);
	}



	//ぷっシュ通知の設定
	public void SetUsePushFunc(bool isbool){
		// Booleans are stored as 1 or 0 because the helpers handle ints only.
		int num = (isbool)?(1):(0);
		SaveES2IntFunc ("usePushNotification", num);
	}
	public bool GetUsePushFunc(){
		int num = LoadES2IntFunc ("usePushNotification", 0);
		return (num==0)?(false):(true);
	}

	//カラーを編集していて、プレビュー画面が表示されるかどうか
	public void SetIsFirstSavedDefColorInEditColorFunc(bool isbool){
		int num = (isbool)?(1):(0);
		SaveES2IntFunc ("isFirstSaveDefColorInEditColorFunc", num);
	}
	public bool GetIsFirstSavedDefColorInEditColorFunc(){
		int num = LoadES2IntFunc ("isFirstSaveDefColorInEditColorFunc", 0);
		return (num==0)?(false):(true);
	}

	//------------------------------------------
	//	ログイン：２つまでのIDを保存。現在３つ以上連続ログインしてるのはデバッグのみ
	//------------------------------------------
	public void SetAutoNormalLoginIDPWFunc(string id, string pw){
		// ID and password are two separate string files, written in this order.
		SaveES2StringFunc ("autoNormalLoginID", id);
		SaveES2StringFunc ("autoNormalLoginPW", pw);
	}
	public string[] GetAutoNormalLoginIDPWFunc(){
		string[] idpwArr = new string[2];
		// Index 0 holds the ID and index 1 the password; each is an empty string when nothing was
		// saved.
		idpwArr [0] = LoadES2StringFunc ("autoNormalLoginID", string.Empty);
		idpwArr [1] = LoadES2StringFunc ("autoNormalLoginPW", string.Empty);
		return idpwArr;
	}

	//１日に見れる広告数を保存
	public void SetCntViewDayAdMovieFunc(int cntNum){
		SaveES2IntFunc ("cntViewDayAdMovieFunc", cntNum);
	}
	public int GetCntViewDayAdMovieFunc(){
		// Returns the stored count without a daily reset; any reset depends on a caller setting
		// it.
		return LoadES2IntFunc ("cntViewDayAdMovieFunc", 0);
	}

	//------------------------------------------
	//	ニフティに送る用のアクティブユーザー集計（２回目のプレイ記録フラグ）の日付を保存
	//------------------------------------------
	public void SetIsAnalyticsActiveUserNumFunc(int num){
		SaveES2IntFunc ("isAnalyticsActiveUserNum", num);
	}
	public int GetIsAnalyticsActiveUserNumFunc(){
		// Plain int with default 0; callers decide its meaning.
		return LoadES2IntFunc ("isAnalyticsActiveUserNum", 0);
	}
	//------------------------------------------
	//	SET_GET_IS_EDIT_COLOR
	//	ぬりえのテンプレを「カスタム仕様」＝カラーエディットモードで１文字でも編集してあるかどうかを判定
	//------------------------------------------
	public void SetIsEditColorFunc(int nurieNum, int boolNum){
		// Goes through SaveIntFunc/ReadIntFunc, which use the key exactly as given with no .es
		// suffix, so this flag is stored at a different path from keys handled by the ES2 helpers.
		SaveIntFunc ("nurie/nurie" + nurieNum + "/isEditColorFunc"+nurieNum, boolNum);
	}
	public bool GetIsEditColorFunc(int nurieNum){
		int isEdit = ReadIntFunc ("nurie/nurie" + nurieNum + "/isEditColorFunc"+nurieNum, 0);
		return (isEdit==0)?(false):(true);
	}
	//　カラーエディットモード用のカラースロット
	public void SetColorEditModeColorStr(int nurieNum, int btnNum, Color color){
		// One file per stage holds every slot color, tagged by the button number.
		SaveES2ColorOfPartsFunc ("nurie/nurie" + nurieNum + "/colorEditModeColorStr"+nurieNum+"btnNum", btnNum.ToString(), color);
	}
	public Color GetColorEditModeColorStr(int nurieNum, int btnNum){
		Debug.Log ("GetColorEditModeColorStr");
		// An empty slot reads as "0,0,0,0", fully transparent black, and that value is then saved
		// for the slot.
		return LoadES2ColorOfPartsFunc ("nurie/nurie" + nurieNum + "/colorEditModeColorStr"+nurieNum+"btnNum", btnNum.ToString(), "0,0,0,0");
	}
	//　カラーエディットモード用の背景色
	public void SetBGColorNumFunc(int nurieNum, int colorNum){
		SaveES2IntFunc ("nurie/nurie" + nurieNum + "/nurieBgColorNum"+nurieNum, colorNum);
	}
	public int GetBGColorNumFunc(int nurieNum){
		// Background color number per stage, default 0.
		return LoadES2IntFunc ("nurie/nurie" + nurieNum + "/nurieBgColorNum"+nurieNum, 0);
	}



	//ぬりえの常設ギャラリータイプで、カスタムぬりえにした際のカラーエディットモードで確認用のstage
	public void SetIsDspColorEditModeFunc(int nurieNum, int boolNum){
		SaveIntFunc ("nurie/nurie" + nurieNum + "/isDspColorEditNurie"+nurieNum, boolNum);
	}
	public bool GetIsDspColorEditModeFunc(int nurieNum){
		// Stored through the direct writer/reader pair; 0 or absent means false.
		return (ReadIntFunc ("nurie/nurie" + nurieNum + "/isDspColorEditNurie"+nurieNum, 0)==0)?(false):(true);
	}
	//プラスボタンを押してアンロックしたら
	public void SetUnLockColorEditNurieNum(int nurieNum, int boolNum){
		SaveIntFunc ("nurie/nurie" + nurieNum + "/unLockColorEditNurie"+nurieNum, boolNum);
	}
	public bool GetUnLockColorEditNurieNum(int nurieNum){
		return (ReadIntFunc ("nurie/nurie" + nurieNum + "/unLockColorEditNurie"+nurieNum, 0)==0)?(false):(true);
	}

	//------------------------------------------
	//	キャッシュクリアバージョン
	//------------------------------------------
	public void SetCacheClearFunc(string verStr, int boolNum){
		SaveES2IntFunc ("isCasheClearVer" + verStr, boolNum);
	}
	public bool GetCacheClearFunc(string verStr){
		// One flag per version string, e.g. "2.3.0" uses key isCasheClearVer2.3.0.
		return (LoadES2IntFunc ("isCasheClearVer" + verStr, 0)==0)?(false):(true);
	}
	//------------------------------------------
	//	☆20.10.18版 アプリのバージョンアップ
	//	バージョンアップすることで、年齢制限参考の画面を表示
	//------------------------------------------
	public void SetSaveMyAppVersionFun(string verNumStr){
		SaveES2StringFunc ("myAppVersion", verNumStr);
	}
	public string GetSaveMyAppVersionFun(){
		// With nothing stored, "0.0.0" is returned and persisted, so callers comparing versions
		// see the lowest one on first launch.
		return LoadES2StringFunc ("myAppVersion", "0.0.0");
	}
	//☆20.10.27版 バージョンを上げたとき、ぬりえの進捗が他端末と共有できていないため
	//ぬりえの進捗[領域判定方式を変更した][お題ごとに色変換した]は保存されているため、復旧させてローカルの進捗にする
	public void SetIsNurieClearDataForServerBeforeVer222Func(bool isBool){
		int num = (isBool)?(1):(0);
		SaveES2IntFunc ("IsNurieClearDataForServerBeforeVer222", num);
	}
	public bool GetIsNurieClearDataForServerBeforeVer222Func(){
		// Only a stored 1 counts as true here, whereas most flags treat any nonzero value as true;
		// a stored 2 reads false.
		return (LoadES2IntFunc ("IsNurieClearDataForServerBeforeVer222", 0)==1);
	}

	//------------------------------------------
	//	iPadの審査：フォース
	//------------------------------------------
	public void SetIsReviewEndFunc(int boolNum){
		SaveES2IntFunc ("isNurieReviewEnd", boolNum);
	}
	public int GetIsReviewEndFunc(){
		return LoadES2IntFunc ("isNurieReviewEnd", 0);
	}


	//ギャラリーごとに最後に遊んだNo.を保存
	public void SetLastPlayGalleryNum(string galleryName, int lastPlayGalleryNum){
		SaveES2IntFunc ("lastPlayGalleryNum_" + galleryName, lastPlayGalleryNum);
	}
	public int GetLastPlayGalleryNum(string galleryName){
		return LoadES2IntFunc ("lastPlayGalleryNum_" + galleryName, 0);
	}
	//遊んだストーリーステージ。ゲームとゲームの間をつなげる処理に必要
	public void SetLastPlayStageNum(int lastPlayStageNum){
		SaveES2IntFunc ("lastPlayStageNum", lastPlayStageNum);
	}
	public int GetLastPlayStageNum(){
		// Defaults to stage 1, not 0.
		return LoadES2IntFunc ("lastPlayStageNum", 1);
	}
	//------------------------------------------
	//	☆21.02.14版 おうちクイズログイン誘導バージョン
	//------------------------------------------
	//ストーリーステージのクリア判定
	public void SetIsStageClearFunc(int nurieNum, int boolNum){
		SaveES2IntFunc ("nurie/nurie" + nurieNum + "/isStageClear_"+nurieNum, boolNum);
	}
	public int GetIsStageClearFunc(int nurieNum){
		return LoadES2IntFunc ("nurie/nurie" + nurieNum + "/isStageClear_"+nurieNum, 0);
	}
	//イラスト審査のお知らせを出すのに使う
	public void SetStageClearCntForIllustRequestFunc(int num){
		// Saved under a .txt name through ES2 directly, with no PlayerPrefs fallback.
		ES2.Save(num, "stageClearCntForIllustRequest.txt");
	}
	public int GetStageClearCntForIllustRequestFunc(){
		// Stays 0 when the file does not exist.
		int num = 0;
		if (ES2.Exists ("stageClearCntForIllustRequest.txt")) {
			num = ES2.Load<int>("stageClearCntForIllustRequest.txt");
		}
		return num;
	}
	//ストーリーステージのクリア演出を再生したかどうか（設定を削除による再生済みかどうかの記録）
	public void SetIsPlayClearEffectFunc(int nurieNum, int boolNum){
		SaveES2IntFunc ("nurie/nurie" + nurieNum + "/isPlayEndStageClearEffect_"+nurieNum, boolNum);
	}
	public int GetIsPlayClearEffectFunc(int nurieNum){
		return LoadES2IntFunc ("nurie/nurie" + nurieNum + "/isPlayEndStageClearEffect_"+nurieNum, 0);
	}
	//ストーリーステージのクリア時間
	public void SetStageClearTimeFunc(int nurieNum, float clearTime){
		SaveES2FloatFunc ("nurie/nurie" + nurieNum + "/StageClearTime_"+nurieNum, clearTime);
	}
	public float GetStageClearTimeFunc(float nurieNum){
		// The float parameter is concatenated into the key; 3f prints as "3" and matches the key
		// the int setter writes, but a fractional value such as 3.5f builds a different key.
		return LoadES2FloatFunc ("nurie/nurie" + nurieNum + "/StageClearTime_"+nurieNum, 0);
	}
	//ストーリーステージのベストタイム
	public void SetStageClearBestTimeFunc(int nurieNum, float clearTime){
		SaveES2FloatFunc ("nurie/nurie" + nurieNum + "/StageClearBestTime_"+nurieNum, clearTime);
	}
	public float GetStageClearBestTimeFunc(float nurieNum){
		// Same key rules as the clear-time getter; a stage with no best time reads 0.
		return LoadES2FloatFunc ("nurie/nurie" + nurieNum + "/StageClearBestTime_"+nurieNum, 0);
	}
	//ストーリーステージのクリアの画像
	public void SetStageClearBlockPartsColorFunc(int nurieNum, string blockPartsColorArrToStr){
		SaveES2StringFunc ("nurie/nurie" + nurieNum + "/stageClearBlockPartsColorNumArrToStr"+nurieNum, blockPartsColorArrToStr);
	}
	public string GetStageClearBlockPartsColorFunc(int nurieNum){
		// The string's format is whatever the setter's caller produced; an empty string means
		// nothing saved.
		return LoadES2StringFunc ("nurie/nurie" + nurieNum + "/stageClearBlockPartsColorNumArrToStr"+nurieNum, string.Empty);
	}
	//ストーリーステージのプレイ時間
	public void SetStagePlayTimeFunc(int nurieNum, float playTime){
		SaveES2FloatFunc ("nurie/nurie" + nurieNum + "/StagePlayTime_"+nurieNum, playTime);
	}
	public float GetStagePlayTimeFunc(int nurieNum){
		// Play time per stage, defaulting to 0 seconds.
		return LoadES2FloatFunc ("nurie/nurie" + nurieNum + "/StagePlayTime_"+nurieNum, 0f);
	}
	//ストーリーステージのアンロック判定
	public void SetIsStageUnLockFunc(int nurieNum, int boolNum){
		SaveES2IntFunc ("nurie/nurie" + nurieNum + "/isStageUnLock_stage"+nurieNum, boolNum);
	}
	public int GetIsStageUnLockFunc(int nurieNum){
		// 0 or absent means locked.
		return LoadES2IntFunc ("nurie/nurie" + nurieNum + "/isStageUnLock_stage"+nurieNum, 0);
	}

	//おうちクイズ画面の説明を見た
	public void SetIsDspEndPinchExplainFunc(int boolNum){
		SaveES2IntFunc ("isDspPinchExplain", boolNum);
	}
	public int GetIsDspEndPinchExplainFunc(){
		return LoadES2IntFunc ("isDspPinchExplain", 0);
	}

	//☆21.02.25 ver307
	//●ぬりえキャラの共同制作ストーリー
	public void SetPlayCollaborationFunc(int collaboNurieNum, int boolNum){
		SaveES2IntFunc ("playCollaborationNurie"+collaboNurieNum, boolNum);
	}
	public bool GetPlayCollaborationFunc(int collaboNurieNum){
		// Flag per collaboration stage number; any nonzero stored value means played.
		return (LoadES2IntFunc ("playCollaborationNurie"+collaboNurieNum, 0)==0)?(false):(true);
	}


	//インクの所持数
	public void SetTotalInkNumFunc(int inkNum){
		// Negative totals are stored as 0, e.g. spending 5 from 3 saves 0 rather than -2.
		if (inkNum < 0) {
			inkNum = 0;
		}
		SaveES2IntFunc ("totalInkNum", inkNum);
	}
	public int GetTotalInkNumFunc(){
		int inkNum = LoadES2IntFunc ("totalInkNum", 0);
		// Values above 99999 are capped only in what is returned; the stored number is left
		// unchanged.
		if (inkNum > 99999) {
			inkNum = 99999;
		}
		return inkNum;
	}
	//インク代用品を持たずにプレイして説明画面を見た
	public void SetIsFirstDialogInkExplainFunc(bool isBool){
		int num = (isBool)?(1):(0);
		// Stored through SaveIntFunc, so it must be read with ReadIntFunc under the same key.
		SaveIntFunc ("isFirstDialogInkExplain", num);
	}
	public bool GetIsFirstDialogInkExplainFunc(){
		return (ReadIntFunc ("isFirstDialogInkExplain", 0)==0)?(false):(true);
	}
	//インク不要ぬりえを購入してアンロック
	public void SetUnLockSpecialNurieNum(int nurieNum, int boolNum){
		SaveIntFunc ("nurie/nurie" + nurieNum + "/unLockSpecialNurie"+nurieNum, boolNum);
	}
	public bool GetUnLockSpecialNurieNum(int nurieNum){
		// Stage number 10001 reports unlocked without reading storage.
		if (nurieNum == 10001) {
			return true;
		}
		return (ReadIntFunc ("nurie/nurie" + nurieNum + "/unLockSpecialNurie"+nurieNum, 0)==0)?(false):(true);
	}
	//プレミアムギャラリーを購入してアンロック状態
	public void SetUnLockPremiumGalleryNum(int premiumGalleryNum, int unlockState){
		SaveIntFunc ("unLockPremiumGallery" + premiumGalleryNum, unlockState);
	}
	public int GetUnLockPremiumGalleryNum(int premiumGalleryNum){
		// Returns the raw unlock state, so callers may store values beyond 0 and 1.
		return ReadIntFunc ("unLockPremiumGallery" + premiumGalleryNum, 0);
	}

	//カラーエディットモードの説明ダイアログが表示された回数
	public void SetDspColorEditModeAnnounceCntFunc(int cnt){
		SaveIntFunc ("dspColorEditModeAnnounceCnt", cnt);
	}
	public int GetDspColorEditModeAnnounceCntFunc(){
		// Display counter, default 0.
		return ReadIntFunc ("dspColorEditModeAnnounceCnt", 0);
	}


	//ニフティサーバーに送信するuuid
	public void SetInstallationIDFunc(string str){
		SaveES2StringFunc ("niftyServerInstallationID", str);
	}
	public string GetInstallationIDFunc(){
		// An empty string means no ID has been saved yet.
		return LoadES2StringFunc ("niftyServerInstallationID", string.Empty);
	}

	//クリアーしたスペシャルぬりえを色付きに復元できるかどうかのフラグ
	public void SetCanRecoveryNurieClearImageGenFunc(int nurieNum, int boolNum){
		SaveIntFunc ("nurie/nurie" + nurieNum + "/recoveryNurieClearImageGen"+nurieNum, boolNum);
	}
	public bool GetCanRecoveryNurieClearImageGenFunc(int nurieNum){
		// 0 or absent means the cleared image cannot be restored.
		return (ReadIntFunc ("nurie/nurie" + nurieNum + "/recoveryNurieClearImageGen"+nurieNum, 0)==0)?(false):(true);
	}


	//広告解除を持っているかどうか
	public void SetIsPurchasedUnlockAdFunc(int boolNum){
		SaveES2IntFunc ("isPurchasedUnlockAd", boolNum);
	}
	public bool GetIsPurchasedUnlockAdFunc(){
		// Nonzero means purchased.
		return (LoadES2IntFunc ("isPurchasedUnlockAd", 0)==0)?(false):(true);
	}
		
	//初めてかどうかのフラグ
	public void SetIsFirstShowDialogUsePushFunc(bool isBool){
		int num = (isBool)?(1):(0);
		SaveES2IntFunc ("firstShowDialogUsePush", num);
	}
	public bool GetIsFirstShowDialogUsePushFunc(){
		// Stored as 1 or 0 from a bool.
		return (LoadES2IntFunc ("firstShowDialogUsePush", 0)==0)?(false):(true);
	}

	//------------------------------------------
	//	BGMとSE
	//------------------------------------------
	public void SetIsPlayBGMFunc(int boolNum){
		SaveES2IntFunc ("isPlayBGM", boolNum);
	}
	public int GetIsPlayBGMFunc(){
		// Both sound toggles default to 1 when nothing is stored.
		return LoadES2IntFunc ("isPlayBGM", 1);
	}
	public void SetIsPlaySEFunc(int boolNum){
		SaveES2IntFunc ("isPlaySE", boolNum);
	}
	public int GetIsPlaySEFunc(){
		return LoadES2IntFunc ("isPlaySE", 1);
	}

	//ストーリーステージ選択画面を訪れた回数。　2023.07.16版　ストーリーステージからおうちクイズへの説明文
	public void SetVisitSelectStageFunc(int cntNum){
		// The key string matches the setter's name, and the getter must use the same string.
		SaveES2IntFunc ("SetVisitSelectStageFunc", cntNum);
	}
	public int GetVisitSelectStageFunc(){
		return LoadES2IntFunc ("SetVisitSelectStageFunc", 0);
	}

	//------------------------------------------
	//	【★21.10.04版】アプリの言語設定
	//	getter の処理内で、デフォルトはシステム言語に決定
	//------------------------------------------
	public void SetLanguageFunc(string appLanguage){
		SaveES2StringFunc ("appLanguage", appLanguage);
	}
	public string GetLanguageFunc(){
		// The system language name, e.g. "Japanese", is the fallback; the first read persists it,
		// so later changes to the system language do not change this value.
		return LoadES2StringFunc ("appLanguage", Application.systemLanguage.ToString());
	}

	//------------------------------------------
	//	PlayerPrefsの保存からES2保存形式へ変更する処理
	//------------------------------------------
	//☆21.04.16ver228で、色をねずみ色(PlayerPrefs)で保存した最後のステージから.es2形式保存へ移行
	//グローバル変数の isConvertES2 は bool型で保存することで、一発だけ処理を実行する
	public void ConvertPlayerPrefasToES2Func(int nurieNum, int totalPartsNum, Color defaultColor, bool isSaveColorArr=true){
		// Color array file, color-number array file and a per-stage tag in one shared flag file;
		// all three must exist, with the flag true, to skip conversion.
		string colFileName = "nurie/nurie"+nurieNum+"/nurieProgressColor" + nurieNum+".es";
		string colNumFileName = "nurie/nurie"+nurieNum+"/nurieProgressColorNum" + nurieNum+".es";
		string convertKey = "convertProgressColorPlayerPrefasToES2.es" + "?tag="+nurieNum;
		bool isConvertES2 = false;
		if (ES2.Exists (convertKey) && ES2.Exists (colFileName) && ES2.Exists (colNumFileName)) {
			// If any one is missing, isConvertES2 stays false and the conversion runs again,
			// rebuilding both arrays from the per-part entries.
			isConvertES2 = ES2.Load<bool> (convertKey);
		}

        Debug.Log("isConvertES2 : " + isConvertES2);
		//この処理は一発のみ実行して、進捗の保存を最新の方法に変換する
		if (!isConvertES2) {
			Debug.LogWarning ("ConvertPlayerPrefasToES2Func");
			//a0. ES2の一括保存用カラー配列
			Color[] colArr = new Color[totalPartsNum];
			//a1. 色数の保存配列
			int[] colNumArr = new int[totalPartsNum];
			// Part numbers in storage start at 1, so array index partsLoop holds part partsLoop +
			// 1; e.g. with three parts where only part 2 has color number 5, colNumArr becomes
			// [-1, 5, -1].
			for (int partsLoop = 0; partsLoop < totalPartsNum; partsLoop++) {
				//b1. カラー数の保存配列：Playerprefsで保存していた処理
                int colorNum = GetNurieNrieProgressColorNumFunc(nurieNum, partsLoop + 1);
				// Reading the color through the tagged Color loader also writes any migrated
				// PlayerPrefs color into that loader's tagged file, as a side effect of the
				// conversion.
				if (colorNum != -1) {
					//d1.新：色数の配列に値を格納
					colNumArr [partsLoop] = colorNum;
					//c1.新：ES2の一括保存用カラー配列に値を格納
					colArr[partsLoop] = GetNurieNrieProgressColorFunc (nurieNum, partsLoop + 1);//色数と色の値は同じ番号で保存している
				} else {
					//d1.新：色数の配列に値を格納 カラー配列は defaultColor で保存するため、色数は -1 に下げておく
					colNumArr [partsLoop] =  -1;
					//c1.新：ES2の一括保存用カラー配列に値を格納
					colArr[partsLoop] = defaultColor;
				}
			}
			//2. ES2フォルダで保存：色の保存
            if(isSaveColorArr){
			    // Writes the whole color array as one file; with totalPartsNum of 0 the arrays are
			    // empty but are still saved.
			    ES2.Save<Color> (colArr, colFileName);
            } else if (ES2.Exists (colFileName)) {
			    //色を保存しない変換では色のファイルを消し、色を保存する次の変換で全パーツ分を作り直す
			    ES2.Delete (colFileName);
            }
			//d2. 色数のファイルがあったら削除してから、ぬりえフォルダに色数を保存
			if (ES2.Exists (colNumFileName)) {
				// Deleting first means the array file holds only what SaveColorNumArr writes next.
				ES2.Delete (colNumFileName);
			}
			// Writes the array under colorNumTag, the tag ReadColorNumArrFunc checks for.
			SaveColorNumArr (colNumArr, nurieNum);
			//x. 1回だけ一括で色数配列に変換したプレイヤーズプレフをES2配列に変換
			ES2.Save (true, convertKey);
		}
	}
		
	//------------------------------------------
	//	端末の内部にPCパスのように保存するため、bool も char-文字 も int-数字 に変換して保存を記録していく
	//------------------------------------------
	public void SaveIntFunc(string fileName, int num){
		// Writes the int at exactly the given key, without adding .es.
		using( ES2Writer writer = ES2Writer.Create(fileName) ){
			writer.Write( num );
			// Nothing is stored until Save is called inside the using block.
			writer.Save(false);
		}
	}
	/// <summary>
	/// Checks the key as given; when it is missing, the PlayerPrefs value or defNum is returned and
	/// passed to SaveES2IntFunc.
	/// </summary>
	public int ReadIntFunc(string fileName, int defNum){
		if (!ES2.Exists (fileName)) {
            //☆21.01.07版 ES2化以前に保存したデータはPlayerPrefsにしかないため、一度だけ読み込む
			int prefsNum = PlayerPrefs.GetInt (fileName, defNum);
			//onlineNuriePlayingStatus4_6 のように時間が入るものは、スラッシュで分割
			string[] keyParts = fileName.Split ('/');
			if (keyParts.Length != 0) {
				// Same last-segment lookup as the loaders above: the final path part is used as
				// the PlayerPrefs key.
				prefsNum = PlayerPrefs.GetInt (keyParts [keyParts.Length - 1], defNum);
			}
			SaveES2IntFunc (fileName, prefsNum);
			return prefsNum;
		} else {
			using( ES2Reader reader = ES2Reader.Create(fileName) ){
				// Reads back the single int that SaveIntFunc wrote.
				int num = reader.Read<int>();
				return num;
			}
		}
	}
	//配列保存
	public void SaveColorNumArr(int[] colorNumArr, int nurieNum){
		// Uses the same path that ConvertPlayerPrefasToES2Func checks and deletes.
		string fileName = "nurie/nurie"+nurieNum+"/nurieProgressColorNum" + nurieNum+".es";
		using (ES2Writer writer = ES2Writer.Create(fileName)) {
			//b. ES2の配列を一括書き込み
			writer.Write(colorNumArr,"colorNumTag");
			writer.Save();
		}
	}
	//配列読み込み
	public int[] ReadColorNumArrFunc(int nurieNum, int totalPartsNum, Color defaultColor, bool isSaveColorArr){
		// The parameters after nurieNum are passed on to the conversion only when the file is
		// absent or lacks its tag.
		string fileName = "nurie/nurie"+nurieNum+"/nurieProgressColorNum" + nurieNum+".es";
		Debug.LogWarning ("ReadColorNumArrFunc");
		// A missing file triggers the conversion, which writes this file with colorNumTag, so the
		// recursive call then reads it.
		if (!ES2.Exists (fileName)) {
			//色の変換保存が済んでいないステージは、先にその処理を通す
			ConvertPlayerPrefasToES2Func (nurieNum, totalPartsNum, defaultColor, isSaveColorArr);
			return ReadColorNumArrFunc (nurieNum, totalPartsNum, defaultColor, isSaveColorArr);
		}
		using (ES2Reader reader = ES2Reader.Create(fileName)) {
			//ファイルを読み込んでタグ入りの保存データが無ければ、ファイルを削除して変換処理に通す
            Debug.Log("reader.TagExists(colorNumTag) : " + reader.TagExists("colorNumTag"));
			// A file without the tag is treated as left from an older save: it is deleted and
			// rebuilt through the conversion.
			if (reader.TagExists ("colorNumTag")) {
				return reader.ReadArray<int>("colorNumTag");
			} else {
				// Deleting here also makes the conversion's existence check fail, so it rebuilds
				// both arrays instead of trusting the flag.
				ES2.Delete (fileName);
				ConvertPlayerPrefasToES2Func (nurieNum, totalPartsNum, defaultColor, isSaveColorArr);
				return ReadColorNumArrFunc (nurieNum, totalPartsNum, defaultColor, isSaveColorArr);
			}
		}
	}
	//配列読み込み
	public Color[] ReadColorArrFunc(int nurieNum){
		// Reads the color array written by the conversion.
		string fileName = "nurie/nurie"+nurieNum+"/nurieProgressColor" + nurieNum+".es";
		if (!ES2.Exists (fileName)) {
			// Returns null when no color array exists, which includes after a conversion run with
			// isSaveColorArr false; callers must handle null.
			return null;
		}
		return ES2.LoadArray<Color>(fileName);
	}

	//---------------------------------------------------------------------------
	//	☆20.12.24 版　すみっコGallery　ここから
	//---------------------------------------------------------------------------
	public void SetBelledexPushBtnInstallFunc(bool isPush){
		// These flags use ES2 directly with no PlayerPrefs fallback, so a missing file simply
		// reads as false or 0.
		ES2.Save (isPush, "belledexPushBtnInstall.es");
	}
	public bool GetBelledexPushBtnInstallFunc(){
		string str = "belledexPushBtnInstall.es";
		if (ES2.Exists (str)) {
			return ES2.Load<bool> (str);
		} else {
			return false;
		}
	}
	public void SetBelledexUnlockGalleryFunc(bool isUnlock){
		ES2.Save (isUnlock, "belledexUnlockGallery.es");
	}
	public bool GetBelledexUnlockGalleryFunc(){
		string str = "belledexUnlockGallery.es";
		if (ES2.Exists (str)) {
			return ES2.Load<bool> (str);
		} else {
			return false;
		}
	}
	public void SetBelledexShowDialogCntFunc(int cnt){
		ES2.Save (cnt, "belledexShowDialogCnt.es");
	}
	public int GetBelledexShowDialogCntFunc(){
		string str = "belledexShowDialogCnt.es";
		if (ES2.Exists (str)) {
			return ES2.Load<int> (str);
		} else {
			return 0;
		}
	}

	/// <summary>
	/// The numbered-2 variants use separate files, so each set of flags is stored independently of
	/// the first.
	/// </summary>
	public void SetBelledexPushBtnInstallFunc2(bool isPush){
		ES2.Save (isPush, "belledexPushBtnInstall2.es");
	}
	public bool GetBelledexPushBtnInstallFunc2(){
		string str = "belledexPushBtnInstall2.es";
		if (ES2.Exists (str)) {
			return ES2.Load<bool> (str);
		} else {
			return false;
		}
	}
	public void SetBelledexUnlockGalleryFunc2(bool isUnlock){
		ES2.Save (isUnlock, "belledexUnlockGallery2.es");
	}
	public bool GetBelledexUnlockGalleryFunc2(){
		string str = "belledexUnlockGallery2.es";
		if (ES2.Exists (str)) {
			return ES2.Load<bool> (str);
		} else {
			return false;
		}
	}
	public void SetBelledexShowDialogCntFunc2(int cnt){
		ES2.Save (cnt, "belledexShowDialogCnt2.es");
	}
	public int GetBelledexShowDialogCntFunc2(){
		string str = "belledexShowDialogCnt2.es";
		if (ES2.Exists (str)) {
			return ES2.Load<int> (str);
		} else {
			return 0;
		}
	}

	///
	/// アドモブが表示されているか：一日一回だけのアドモブが一度でも表示されているか。
	/// ☆20.12.24 版 基本的にこのステージでしか参照しない
	public void SetIsShowedAdMovieFunc(bool isShowed, int nurieNum){
		// Per-stage flag stored in the stage's folder.
		ES2.Save (isShowed, "nurie/nurie"+nurieNum+"/isShowedAdMovieNormalNurie"+nurieNum+".es");
	}
	public bool GetIsShowedAdMovieFunc(int nurieNum){
		// A stage with no saved flag reads false.
		string str = "nurie/nurie"+nurieNum+"/isShowedAdMovieNormalNurie"+nurieNum+".es";
		if (ES2.Exists (str)) {
			return ES2.Load<bool> (str);
		} else {
			return false;
		}
	}

	//---------------------------------------------------------------------------
	//	★21.09.07版 すみっコGallery　ここまで
	//---------------------------------------------------------------------------
}
