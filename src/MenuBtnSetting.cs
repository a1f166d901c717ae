/*
 * Settings-menu button that shows SprSelected or SprUnselected to match isSelected. A click asks
 * MainMgr for the settings menu, but only while the button is unselected.
 */
using UnityEngine;

public class MenuBtnSetting : MonoBehaviour
{
	private MainMgr mainMgr;
	public Sprite SprUnselected;
	public Sprite SprSelected;
	private SpriteRenderer _spriteRenderer;
	public bool isSelected=false;
	
	void Awake(){
		mainMgr = FindObjectOfType<MainMgr>();
		_spriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	void SpriteChange() {
		if (isSelected){
			_spriteRenderer.sprite = SprSelected;
		} else {
			_spriteRenderer.sprite = SprUnselected;
		}
	}
	
	/// <summary>
	/// Change the state through this method rather than writing isSelected directly; otherwise the
	/// sprite will not follow the flag.
	/// </summary>
	public void Selected(bool flag) {
		isSelected = flag;
		SpriteChange();
	}
	
	void OnMouseDown()
	{
		if (!isSelected) {
			mainMgr.ShowMSetting();
		}
	}
}
