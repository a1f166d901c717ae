/*
 * Only the first click does anything: it disables the manager's input, stops music, plays a sound
 * and starts a white fade.
 */
using UnityEngine;

public class CharaCat : MonoBehaviour
{
	protected MainMgr mainMgr;
	private bool isClick = true;

	// Use this for initialization
	void Start ()
	{
		mainMgr = FindObjectOfType<MainMgr>();
	}

	void OnMouseDown()
	{
		if (isClick)
		{
			isClick = false;
			mainMgr.isActive = false;

			Sound.StopBgm();
			Sound.PlaySe("se_continue", -1);

			mainMgr.StartAllWhiteFadeIn();
		}
	}
}
