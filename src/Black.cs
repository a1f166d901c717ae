/*
 * Shows a black sprite at (0, -1.52) with a quick fade in and fades it back out to hide it. FadeIn
 * and FadeOut set the state that FixedUpdate steps each fixed frame, calling
 * MainMgr.EndBlackFadeIn or EndBlackFadeOut when each fade ends.
 */
using UnityEngine;
using LitJson;

public class Black : MonoBehaviour {

	private float x;
	private float y;

	private float x_hide;
	private float y_hide;

	private int timer;
	private int state;
	private SpriteRenderer spRenderer;
	private float alpha;

	private MainMgr mainMgr;

	// Use this for initialization
	void Start () {
		mainMgr = FindObjectOfType<MainMgr>();

		x = 0f;
		y = -1.52f;

		x_hide = 0f;
		y_hide = 100f;

		timer = 0;
		state = 0;

		spRenderer = GetComponent<SpriteRenderer>();
		alpha = 0f;
	}	

	// Update is called once per frame
	void Update () {
	}

	void FixedUpdate() {
		if (state == 100) {
			// At 0.1 per step, either fade takes about 10 fixed steps.
			alpha += 0.1f;
			Color c = spRenderer.color;
			c.a = alpha;
			spRenderer.color = c;
			if (alpha >= 1.0f) {
				state = 0;
				mainMgr.EndBlackFadeIn();
			}
		} else if (state == 200) {
			alpha -= 0.1f;
			Color c = spRenderer.color;
			c.a = alpha;
			spRenderer.color = c;
			if (alpha <= 0f) {
				state = 0;
				// After the fade out, the sprite is parked at the hide position (0, 100) so it no
				// longer covers the screen.
				Vector3 pos = new Vector3();
				pos.x = x_hide;
				pos.y = y_hide;
				pos.z = 0;
				transform.position = pos;
				mainMgr.EndBlackFadeOut();
			}
		}

		timer++;
	}

	public void FadeIn() {
		timer = 0;
		state = 100;
		alpha = 0f;
		Color c = spRenderer.color;
		c.a = alpha;
		spRenderer.color = c;
		Vector3 pos = new Vector3();
		pos.x = x;
		pos.y = y;
		pos.z = 0;
		transform.position = pos;
	}
	
	public void FadeOut() {
		timer = 0;
		// Alpha is not reset here, so the fade out starts from whatever alpha the sprite has now.
		state = 200;
	}

}
