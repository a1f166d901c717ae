/*
 * Toggle button for one MainMgr setting chosen by kind (sound, move_fade or flash). Clicking
 * writes isFlag into that setting, and checkSpr shows Spr[0] when the setting equals isFlag and
 * Spr[1] otherwise. Update checks every frame but swaps the sprite only when the value differs
 * from isBool, the last seen value.
 */
using UnityEngine;
using PreviewLabs;

public class MSettingParam : MonoBehaviour
{
	public string kind = string.Empty;
	public bool isFlag = true;

	private bool isBool;

	private SpriteRenderer _spriteRenderer;
	public Sprite[] Spr = new Sprite[2];			// スプライトイメージ

	// 他スクリプトへの参照
	private MainMgr mainMgr;

	// Use this for initialization
	void Start ()
	{
		mainMgr = FindObjectOfType<MainMgr> ();

		_spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		// init forces the first assignment, since isBool starts false and might already match the
		// setting.
		checkSpr(true);
	}
	
	// Update is called once per frame
	void Update ()
	{
		checkSpr();
	}

	void checkSpr(bool init=false) {
		bool check;
			if (kind == "sound") {
				check = mainMgr.isSound;
				if (init || isBool != check) {
					isBool = check;
					int no = (isFlag == isBool) ? 0 : 1;
					_spriteRenderer.sprite = Spr [no];
				}
			} else if(kind == "move_fade") {
				check = mainMgr.isMoveFade;
				if (init || isBool != check) {
					isBool = check;
					int no = (isFlag == isBool) ? 0 : 1;
					_spriteRenderer.sprite = Spr [no];
				}
			} else if(kind == "flash") {
				check = mainMgr.isFlash;
				if (init || isBool != check) {
					isBool = check;
					int no = (isFlag == isBool) ? 0 : 1;
					_spriteRenderer.sprite = Spr [no];
				}
			}
	}

    void OnMouseDown()
    {
		if (kind == "sound") {
			mainMgr.isSound = isFlag;
			mainMgr.changeVolume ();
		} else if (kind == "move_fade") {
			mainMgr.isMoveFade = isFlag;
		} else if (kind == "flash") {
			mainMgr.isFlash = isFlag;
		}
    }
}
