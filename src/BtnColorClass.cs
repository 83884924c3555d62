/*
 * Drives one palette swatch, and InitFunc must run before anything else. InitFunc finds the front,
 * back and selection children, paints the swatch with its color and shows the selection marks if
 * ToolManager's selected index matches. It also adds a Button at runtime whose click forwards the
 * swatch index to ToolManager and plays a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnColorClass : MonoBehaviour {
	GameObject _front;
	GameObject _back;
	GameObject _selectBox;
	GameObject _selectPen;

	ToolManager _toolManager;

	int _selectColorNum;
	int _btnNum;
	int _myColorNum;
	Color _myColor;

	Button _button;

	void Start () {
	}

	public void InitFunc(ToolManager toolManager ,int myColorNum,Color myColor){
		_front = transform.Find("front").gameObject;
		_back = transform.Find("back").gameObject;
		_selectBox = transform.Find("selectBox").gameObject;
		_selectPen = transform.Find("selectPen").gameObject;

		_toolManager = toolManager;
		_selectColorNum = _toolManager.SelectColorNum;
		_btnNum = myColorNum;
		_myColorNum = myColorNum;
		_myColor = myColor;
		_front.GetComponent<Image>().color = _myColor;
		_back.GetComponent<Image>().color = _myColor;
		SelectBtnFunc();

		_button = gameObject.AddComponent<Button>();
		_button.onClick.AddListener(
			()=>{
				// _btnNum is read when the click happens and equals the myColorNum given to
				// InitFunc.
				OnClickFunc(_btnNum);
			}
			);
	}
	
	void Update () {
	}

	/// <summary>
	/// Only the displayed color changes. The index and selection marks stay as they are.
	/// </summary>
	public void UpdateColorFromColorEditModeFunc(Color color){
		_myColor = color;
		_front.GetComponent<Image>().color = _myColor;
		_back.GetComponent<Image>().color = _myColor;
	}

	/// <summary>
	/// Rereads ToolManager's selection on each call. For example, with selection 3, swatch 3 shows
	/// its box and pen and every other swatch hides them.
	/// </summary>
	public void SelectBtnFunc(){
		_selectColorNum = _toolManager.SelectColorNum;
		if(_selectColorNum == _myColorNum){
			_selectBox.SetActive(true);
			_selectPen.SetActive(true);
		}else{
			_selectBox.SetActive(false);
			_selectPen.SetActive(false);
		}
	}
	/// <summary>
	/// The parameter shadows the field of the same name. The listener passes the field's value.
	/// </summary>
	public void OnClickFunc (int _btnNum) {
		Debug.Log("OnClickFunc ------------------ _btnNum : " + _btnNum);
		_toolManager.ClickBtnClorFunc(_btnNum);
		GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(gameObject);		
	}
}
