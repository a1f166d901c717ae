/*
 * Handles the continue-screen No button: a click while the manager allows continuing plays a
 * sound, blinks the sprite, then calls ContinueNo once timer passes 40 physics steps.
 */
using UnityEngine;

public class ContinueBtnNo : MonoBehaviour {
	private float x;
	private float y;
	
	private float x_hide;
	private float y_hide;

	private int timer;
	private int state;
	
	private Renderer _renderer;
	private SpriteRenderer _spriteRenderer;
	private MainMgr mainMgr;

	public Sprite[] Spr = new Sprite[2];

	
	// Use this for initialization
	void Awake () {
		_spriteRenderer = gameObject.GetComponent<SpriteRenderer>();

		// Get the renderer component
		_renderer = GetComponent<Renderer>();
			
		if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			_spriteRenderer.sprite = Spr[1];
		}
	}
	
	// Use this for initialization
	void Start () {
		mainMgr = FindObjectOfType<MainMgr>();
		timer = 0;
		state = 0;
	}
	
	void FixedUpdate() {
		if (state == 100) {
			if( timer > 40 ) {
				state = 0;
				mainMgr.ContinueNo();
			}
			
			else if( timer < 20 && timer % 2 == 0 ) {
				// Toggles at timer 0, 2, ..., 18, ten times in all, so visibility ends as it
				// began.
				_renderer.enabled = !_renderer.enabled;
			}
		}
		timer++;
	}
	
	void OnMouseDown () {
		if(mainMgr.isContinue && state == 0) {
			Sound.PlaySe("se_continue",5);
			state = 100;
			timer = 0;
			// Clearing this also stops the Yes button from taking a click.
			mainMgr.isContinue = false;
		}
	}
}
