/*
 * Menu slot for one item: visible only if num_item shows it owned at Start, and clicking an owned
 * item passes its id and position to MainMgr.MItemSelect.
 */
using UnityEngine;

public class MItemItem : MonoBehaviour
{
	public int item_id = 1;

	// 他スクリプトへの参照
	private MainMgr mainMgr;
	private HeadRightItemDisp headRightItemDisp;
	private Renderer _renderer;

	// Use this for initialization
	void Start ()
	{
		mainMgr = FindObjectOfType<MainMgr> ();		
        _renderer = GetComponent<Renderer>();

        Debug.Log ("item_id = " + item_id);
		if (mainMgr.num_item [item_id] > 0) {
            _renderer.enabled = true;
		} else {
            _renderer.enabled = false;
		}
	}
	
	void OnMouseDown()
	{
        if (mainMgr.num_item[item_id] > 0) {
			
			// アイテム選択ハンドラ引数：アイテムID、選択したアイテム座標
			mainMgr.MItemSelect(item_id, transform.position);
		}
	}
}
