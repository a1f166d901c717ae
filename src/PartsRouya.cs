/*
 * Parts object removed as soon as flag[4] is set. The flag is checked on load and again every
 * physics tick, so the object also disappears mid-stage.
 */
using UnityEngine;

public class PartsRouya : Parts
{
	protected override void Awake(){
		base.Awake();
		if (mainMgr.flag[4]>0) {
			Destroy(gameObject);
		}
	}
	
	protected override void FixedUpdate(){
		base.FixedUpdate();
		if (mainMgr.flag[4]>0) {
			Destroy(gameObject);
		}
	}
}
