/*
 * Destroys its own game object once OnAnimationFinish is called.
 */
using UnityEngine;

public class Slash : MonoBehaviour {

	public void OnAnimationFinish() {
		Destroy(gameObject);
	}
}
