/*
 * Fades a black sprite from transparent to opaque after FadeIn, then sets state back to idle and
 * calls MainMgr.EndAllBlackFadeIn, so the callback fires once per fade.
 */
using UnityEngine;
using LitJson;

public class AllBlack : MonoBehaviour {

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

		timer = 0;
		state = 0;

		spRenderer = GetComponent<SpriteRenderer>();
		alpha = 0f;
		Color c = spRenderer.color;
		c.a = alpha;
		spRenderer.color = c;
	}	

	// Update is called once per frame
	void Update () {
	}

	void FixedUpdate() {
		if (state == 100) {
			// At 0.008 per fixed step, full opacity takes about 125 steps, roughly 2.5 s at the
			// default 0.02 s fixed step.
			alpha += 0.008f;
			Color c = spRenderer.color;
			c.a = alpha;
			spRenderer.color = c;
			if (alpha >= 1.0f) {
				state = 0;
				mainMgr.EndAllBlackFadeIn();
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

}
