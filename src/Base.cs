using UnityEngine;

/// <summary>
/// Empty base class whose virtual Start and Update are meant to be overridden.
/// </summary>
public class Base : MonoBehaviour {

	// Use this for initialization
	protected virtual void Start () {
	}

	// Update is called once per frame
	protected virtual void Update () {
	}
}
