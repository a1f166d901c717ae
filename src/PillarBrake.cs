/*
 * Pillar that can be broken once while num_item[44] is held. Breaking it sets flag[50] and
 * switches to Spr[1]. Awake reads flag[50] so the broken look persists across loads.
 */
using UnityEngine;

public class PillarBrake : MonoBehaviour
{
	public int id = 0;
	protected Renderer _renderer;
	protected SpriteRenderer _spriteRenderer;
	protected MainMgr mainMgr;
	protected Player player;
	public Sprite[] Spr = new Sprite[2];
	
	void Awake()
	{
		mainMgr = FindObjectOfType<MainMgr>();
		player = FindObjectOfType<Player>();
		_renderer = GetComponent<Renderer>();
		_spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		
		if (mainMgr.flag[50] == 1) {
			id = 1;
		}
		SetSprite();
	}
	void Start(){
	}
	void Update(){
	}
	
	public void SetSprite() {
		_spriteRenderer.sprite = Spr[id];
	}
	
	void OnMouseDown()
	{
		if (!player.isDead && mainMgr.isActive && id == 0) {
			// Without the item the click does nothing: there is no message or sound.
			if (mainMgr.num_item[44] > 0) {
				id = 1;
				mainMgr.flag[50] = 1;
				SetSprite();
				Sound.PlaySe("se_attack_dead",2);
			}
		}
	}
}
