using UnityEngine;

public class HeadRightItemDisp : MonoBehaviour
{
  	private SpriteRenderer _spriteRenderer;
	public Sprite[] SprItem = new Sprite[81];			// スプライトイメージ

	// Use this for initialization
	void Start ()
	{
		_spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void SetSprite(int item_id)
	{
		// Valid only after Start has cached the renderer. item_id must index SprItem, which has 81
		// entries.
		_spriteRenderer.sprite = SprItem[item_id];
	}
}
