using UnityEngine;

/// <summary>
/// One slide of the true ending. Endingtrue2Mgr waits aliveTimer seconds, then sets status to 999.
/// </summary>
public class Endingtrue2Image : MonoBehaviour {
	public float aliveTimer = 3f;
	public int status;

	void Update () {
		if (status == 999) {
			Destroy(gameObject);
		}
	}
}
