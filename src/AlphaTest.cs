/*
 * Turns a tap on the colouring board into painting one part. On press, it first raycasts through
 * toolCam and ignores the press if the tool window is hit. Otherwise it raycasts through myCam,
 * walks the hits nearest first, turns off colliders of parts whose decal is transparent at the hit
 * point, and queues the first opaque part. While the press is held, movement is summed; on
 * release, a short enough movement paints the queued parts, records the colour and checks for
 * clear. Release then restores the colliders that were turned off.
 */
using UnityEngine;
using System.Collections.Generic;

using BitBenderGames;

using UnityEngine.UI;

public class AlphaTest : MonoBehaviour
{
	/// <summary>
	/// Copy of a hit that compares by distance, so List.Sort puts the nearest hit first.
	/// </summary>
	public class RaycastResult : System.IComparable<RaycastResult>
	{
		public float distance;
		public Collider collider;
		public Vector2 textureCoord;

		public RaycastResult (RaycastHit hit)
		{
			distance = hit.distance;
			collider = hit.collider;
			textureCoord = hit.textureCoord;
		}

		public int CompareTo (RaycastResult other)
		{
			return distance.CompareTo (other.distance);
		}
	}

	private RaycastHit[] hits;
	private Ray ray;
	private List<GameObject> _disabledGOList = new List<GameObject>();

	private List<GameObject> _hitGOList = new List<GameObject>();
	
	[SerializeField]
	private Camera myCam;

	[SerializeField]
	private Camera toolCam;

	//タッチ開始判定
	private bool _isDrag;

	private Vector2 _mouseMoveValV2;
	private Vector2 _touchPtV2;
	private List<RaycastResult> _hitList = new List<RaycastResult>();

	private ToolManager _toolManager;
	private NurieManager _nurieManager;
	private NuriePutColorManager _nuriePutColorManager;
	
	private DataManager _dataManager;

	[SerializeField]
	private NurieHintCntManager _hintCntManager;

	private NurieJudegeManager _nurieJudgeManager;

	private SoundManager _soundManager;

	private TouchInputController _touchInputController;
	private MobileTouchCamera _mobileTouchCamera;

	private Text _debugBlockNumText;

	/// <summary>
	/// Largest drag per axis, in world units per unit of orthographic size, that still counts as a
	/// tap.
	/// </summary>
	private float _canDragVal = 0.03f;

	void Start(){
		
		_toolManager 		= GameObject.Find ("NurieManager").GetComponent<ToolManager>();
		
		_nurieManager 		= GameObject.Find ("NurieManager").GetComponent<NurieManager>();
		_nurieJudgeManager 	= GameObject.Find ("NurieManager").GetComponent<NurieJudegeManager>();
		_nuriePutColorManager = GameObject.Find ("NurieManager").GetComponent<NuriePutColorManager>();
		
		_hintCntManager 	= GameObject.Find ("NurieManager").GetComponent<NurieHintCntManager>();
		
		_dataManager 		= GameObject.Find ("DataManager").GetComponent<DataManager>();
		_soundManager		= GameObject.Find ("SoundManager").GetComponent<SoundManager>();

		_touchInputController = this.GetComponent<TouchInputController>();
		_mobileTouchCamera = this.GetComponent<MobileTouchCamera>();

		//オルソグラフィックサイズ変更
		float orgOrthoSize = (640.0f / 1136.0f);
		// Fits the zoom to the screen shape by dividing 640/1136 ≈ 0.563 by width/height. A
		// 1125×2436 screen (≈0.462) gives ≈1.22. A 1536×2048 screen gives ≈0.75, which is raised
		// to the 1.0 minimum.
		float wscrRatio = (float)Screen.width/Screen.height;

		float adjustOrtho = orgOrthoSize / wscrRatio;
		if(adjustOrtho < 1.0f ){
			adjustOrtho = 1.0f;
		}

		// The same value becomes the camera's zoom limit and its starting size.
		_mobileTouchCamera.CamZoomMax = adjustOrtho;
		myCam.orthographicSize = adjustOrtho;

		_hitGOList = new List<GameObject>();
	}

	/// <summary>
	/// Must run before a press when StatusManager.IsDebugDsp is set, because Update then writes to
	/// _debugBlockNumText.
	/// </summary>
	public void Init(){

		if(StatusManager.IsDebugDsp){
			_debugBlockNumText = GameObject.Find ("debugBlockNumText").GetComponent<Text>();
		}
	}

	/// <summary>
	/// Raycasts along the current ray field, so ray must be set first. RaycastAll returns hits in
	/// no set order, hence the sort.
	/// </summary>
	void SortDistances() {
        _hitList.Clear ();
        hits = Physics.RaycastAll(ray);
        foreach (RaycastHit hit in hits)
            _hitList.Add(new RaycastResult(hit));

        _hitList.Sort();
    }

    void Update()
	{	

		// While any of these checks hold, no press, drag or release is handled, including the
		// release step that turns colliders back on.
		if(!NurieManager.IsCanTouchBlockParts){
			return;
		}

		//クリア後は塗り無し
		if(_nurieManager.IsGameClear){
			return;
		}

		//閲覧モード
		if(_nurieManager.GetBrowseMode()){
			return;
		}

		//カラー編集モードは無し
		if(_toolManager.IsColorEditMode){
			return;
		}

		//マウスダウン
		if(Input.GetMouseButtonDown(0)) {
			_isDrag = true;
			_mouseMoveValV2 = Vector2.zero;
			
			_touchPtV2 = (Vector2)myCam.ScreenToWorldPoint(Input.mousePosition);
			Debug.Log("_touchPtV2 : " + _touchPtV2);

			// The tool window is checked first with its own camera. A ToolBG hit turns off the
			// camera's touch input for this press and stops.
			ray = toolCam.ScreenPointToRay(Input.mousePosition);
			SortDistances ();

			_touchInputController.enabled = true;
			//ツールウィンドウタップ時はなにもしない。

			for(int i = 0 ; i < _hitList.Count ; i++) {
				Debug.LogWarning(_hitList[i].collider.tag);
				if(_hitList[i].collider.tag == "ToolBG"){
					_touchInputController.enabled = false;
					return;
				}	
			}

			// This second pass replaces the hit list with hits on the board.
			ray = myCam.ScreenPointToRay(Input.mousePosition);
			SortDistances ();

			if(StatusManager.IsDebugDsp){
				_debugBlockNumText.text = "tap block num = ";
			}

			// Blinking is cleared on every board press, even one that paints nothing.
			_nurieManager.ResetBlinkFunc();

			//選択パーツチェック
			//当たり無しだったら塗りなし
			if(_hitList.Count == 0){
				return;
			}
			
			//ブロックパーツではないものがヒットしていたら無視する。
			for(int i = 0 ; i < _hitList.Count ; i++) {
				// A single hit on anything other than a part cancels the whole tap.
				if(_hitList[i].collider.tag != "NurieParts"){
					return;
				}	
			}
			
			//重なってしまっている場合に実際にタップしたブロックのみ色替えを行う
			for(int i = 0 ; i < _hitList.Count ; i++) {
				// Parts whose name contains waku are skipped and never queued.
				if(_hitList[i].collider.tag == "NurieParts" && !_hitList[i].collider.name.Contains("waku")){
					
					GameObject touchGO = _hitList[i].collider.gameObject;
					Renderer renderer = _hitList[i].collider.GetComponent<Renderer> ();
					MeshCollider meshCollider = _hitList[i].collider as MeshCollider;
					
					Debug.Log("touchGO.name : " + touchGO.name);
					
					Texture2D tex2d = renderer.sharedMaterial.GetTexture("_DecalTex") as Texture2D;
					Vector2 pixelUV = _hitList[i].textureCoord;
					
					if(!tex2d){
						return;
					}
					
					// Converts UV to pixels: UV (0.5, 0.25) on a 256×256 texture reads pixel (128,
					// 64). GetPixel needs the texture to be readable.
					pixelUV.x *= tex2d.width;
					pixelUV.y *= tex2d.height;
					
					//alpha値判定のためにピクセル情報取得
					Color checkPixcel = tex2d.GetPixel((int)pixelUV.x,(int)pixelUV.y);
					
					// A transparent pixel lets the tap fall through to the next farther hit, and
					// that part's collider stays off until release. An opaque pixel queues the
					// part and ends press handling, so the clear check below runs only when every
					// hit was transparent.
					Debug.LogWarning("pixel.a : " + checkPixcel.a);

					//alphaが1.0未満の部分に当たったら
					if(checkPixcel.a < 1.0f){
						//このオブジェクトの当たり判定を消す。
						touchGO.GetComponent<Collider>().enabled = false;
						_disabledGOList.Add(touchGO);
					}else if(checkPixcel.a >= 1.0f){
						//リストに追加して終了。
						_hitGOList.Add(touchGO);
						return;
					}
				}
			}
			//ここでクリアチェック
			_nurieManager.JudgeClearFunc();
		}
		
		//マウスドラッグ
		if(Input.GetMouseButton(0) && _isDrag == true) {
			OnMouseMove();			
		}
		
		//マウスアップ
		if(Input.GetMouseButtonUp(0)) {
			
			_isDrag = false;
			_nurieManager.ResetBlinkFunc();
			
			//塗り判定は一定距離以内であること
			float judgeDragVal = _canDragVal * myCam.orthographicSize;
			Debug.Log("_canDragVal : " + _canDragVal);
			Debug.Log("myCam.orthographicSize : " + myCam.orthographicSize);
			Debug.Log("judgeDragVal : " + judgeDragVal);
			//ヒントモード中は色変えも色選択も無し。
			
			if(_mouseMoveValV2.x < judgeDragVal && _mouseMoveValV2.y < judgeDragVal && NurieManager.IsInDrawArea && !_nurieJudgeManager.IsHintMode){
				
				_soundManager.PlayDrawSEFunc(gameObject);
				
				foreach(var go in _hitGOList){
					
					Debug.Log("_hitGOList -> go.name : " + go.name);
					
					// Tapping a part already in the selected colour advances it to the next colour
					// instead. Writing sharedMaterial changes the colour for every renderer that
					// shares that material.
					Color putedColor = go.GetComponent<Renderer> ().sharedMaterial.GetColor("_DecalColor");
					Color checkColor = _toolManager.GetSelectColorFunc();
					//同じ色なら次の色にする。
					if (putedColor == checkColor) {
						Color nextColor = _toolManager.GetNextColorFunc (putedColor);
						go.GetComponent<Renderer> ().sharedMaterial.SetColor("_DecalColor", nextColor);
					} else {
						go.GetComponent<Renderer> ().sharedMaterial.SetColor("_DecalColor", checkColor);
					}
					
					//パーツごとに記録するように変更
					go.GetComponent<GameBlockPartsInfo>().SetPutColorNumFunc(_toolManager.SelectColorNum);
					_nuriePutColorManager.SetPutColorFunc(go);
					
					//全ブロック埋まり終わってクリアだったら間の点滅させずにそのまま終了
					_nurieManager.JudgeClearFunc();
					
					// Clear is judged before blinking, so the paint that completes the board ends
					// without a blink.
					if(!_nurieManager.IsGameClear){
						//この色の周りをピカピカ
						_nurieManager.ContactBlockBlinkFunc(go);
					}
					
					// The first paint marks this picture as in progress, both in NurieManager and
					// in saved data.
					if(!_nurieManager.GetIsNuriePlayingFunc()){
						_nurieManager.SetIsNuriePlayingFunc(true);
						_dataManager.SetNuriePlayingStatusFunc(_nurieManager.NurieNum, 1);
					}
					
					if(StatusManager.IsDebugDsp){
						_debugBlockNumText.text = "tap block num = ";
						if(_hitList.Count != 0){
							_debugBlockNumText.text = "tap block num = " + go.name;
						}
					}
				}
			}
			//メッシュコライダー無効にしていたのを有効に戻して・・・
			foreach(var delGo in _disabledGOList){
				delGo.gameObject.GetComponent<Collider>().enabled = true;
			}
			//リストをクリアして終了
			_hitGOList.Clear();
			_disabledGOList.Clear();
			_mouseMoveValV2 = Vector2.zero;
			// IsInDrawArea goes back to false, so a later release paints only if the flag is set
			// true again.
			NurieManager.IsInDrawArea = false;
		}
	}
	
	void OnMouseOver() {
		print("MouseOver!");
	}
	
	/// <summary>
	/// Adds the absolute step on each axis since the last frame, so it measures path length rather
	/// than net movement. For example, 0.02 right then 0.02 left totals 0.04 on x, which passes a
	/// 0.03 limit even though the finger ended where it began.
	/// </summary>
	void OnMouseMove(){
		
		float dx = 0.0f;
		float dy = 0.0f;
		
		dx = Mathf.Abs(myCam.ScreenToWorldPoint(Input.mousePosition).x - _touchPtV2.x);
		dy = Mathf.Abs(myCam.ScreenToWorldPoint(Input.mousePosition).y - _touchPtV2.y);

		_touchPtV2 = (Vector2)myCam.ScreenToWorldPoint(Input.mousePosition);
		_mouseMoveValV2 += new Vector2(dx,dy);
	}
}
