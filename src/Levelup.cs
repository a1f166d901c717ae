/*
 * Moves the object up 0.02 units per physics tick and destroys it once y reaches 5.
 */
using UnityEngine;
using LitJson;

public class Levelup : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
    private void FixedUpdate()
    {
        Vector3 v = transform.position;
        v.y += 0.02f;
        transform.position = v;

        if (v.y >= 5.0f) {
            Destroy (gameObject);
        }
    }
}
