/*
 * Base for clickable stage objects that talk and award progress. Awake localizes the texts and
 * captures the sprite pose, and it removes the object if a flag_show condition is unmet. A click
 * first applies the first matching flag condition. It then shows a message with its reward and
 * flag; after num_talk_change clicks it switches to the second set. ExecDead starts a
 * blink-and-destroy sequence that FixedUpdate runs using the shared timer.
 */
using UnityEngine;

public class Parts : MonoBehaviour
{
	public string code="CharaCat01";
	public string name="chara";
	public string nameJ="キャラ";
	public string message="message";
	public string messageJ="メッセージ";
	
	/// <summary>
	/// 9999999 means "none". num_flag and num_flag2 are written to mainMgr.flag only when below it,
	/// and a num_talk_change that large keeps the first message in use.
	/// </summary>
	public int num_flag=9999999;
	public int num_flag2=9999999;
	public int num_talk_change=9999999;
	public string message2=string.Empty;
	public string message2J=string.Empty;
	
	public Condition[] conditions;
	protected float z;
	protected bool flipX;
	protected bool flipY;
	protected bool isAnimator=true;
	
	public int clear_cnt=0;
	public int clear_cnt2=0;
	public string treasure_str=string.Empty;
	public string treasure_str2=string.Empty;
	
	public bool isClick = true;
	public bool isDead = false;
	protected Vector3 position_org;
	protected int timer=0;
	
	protected Renderer _renderer;
	protected SpriteRenderer _spriteRenderer;
	
	protected MainMgr mainMgr;
	protected Player player;
	
	protected virtual void Awake(){
		mainMgr = FindObjectOfType<MainMgr>();
		player = FindObjectOfType<Player>();
		_renderer = GetComponent<Renderer>();
		_spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		position_org = transform.position;
		
		// The localized texts overwrite the English fields once here, so later code reads name,
		// message and message2 without checking the language.
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			name = nameJ;
			message = messageJ;
			message2 = message2J;
		}
		
		// The rotation, flips and animator presence are captured here and passed unchanged to
		// ShowHeadRightParts on each click.
		z = transform.localEulerAngles.z;
		flipX = _spriteRenderer.flipX;
		flipY = _spriteRenderer.flipY;
		Animator anim = gameObject.GetComponent<Animator>();
		if (anim == null || !anim.enabled) {
			isAnimator=false;
		}
		
		// A flag_show condition destroys the object when its flag is zero or below; other
		// condition kinds are ignored here.
		if (conditions.Length > 0) {
			foreach (Condition item in conditions) {
				switch (item.kind){
					case "flag_show":
						if (mainMgr.flag[item.flag] <= 0){
							Destroy(gameObject);
						}
						break;
				}
			}
		}
	}
	protected virtual void Start(){
		
	}
	
	/// <summary>
	/// Makes the object inert: clicks are ignored and it carries no clear count or treasure.
	/// </summary>
	public void SetImitation() {
		isClick = false;
		clear_cnt=0;
		treasure_str=string.Empty;
	}
	
	/// <summary>
	/// After ExecDead sets timer to 0, the next tick moves the object back to position_org. The
	/// renderer then toggles on ticks 0, 3, 6 and so on, and the object is destroyed at tick 27.
	/// </summary>
	protected virtual void FixedUpdate(){
		if (isDead) {
			if (timer==0){
				transform.position = position_org;
			}
			if ((timer % 3)==0){
				_renderer.enabled = !_renderer.enabled;
			}
			if (timer>26){
				Destroy(gameObject);
			}
		}
		
		timer++;
	}
	
	void OnMouseDown()
	{
		if (isClick) {
			if (!player.isDead && mainMgr.isActive) {
				// The first flag_on or flag_message condition whose flag is 0 (meaning
				// unconditional) or already set is applied, and it ends the loop.
				if (conditions.Length > 0) {
					foreach (Condition item in conditions) {
						if (item.kind == "flag_on") {
							if (item.flag == 0 || mainMgr.flag[item.flag] > 0) {
								if (item.flag_on > 0) {
									mainMgr.flag[item.flag_on] = 1;
									mainMgr.SavePlayerPrefs();
								}
								break;
							}
						}
						if (item.kind == "flag_message") {
							if (item.flag == 0 || mainMgr.flag[item.flag] > 0) {
								if (Application.systemLanguage == SystemLanguage.Japanese) {
									message = item.messageJ;
								} else {
									message = item.message;
								}
								if (item.flag_on > 0) {
									mainMgr.flag[item.flag_on] = 1;
									mainMgr.SavePlayerPrefs();
								}
								break;
							}
						}
					}
				}
				
				Sound.PlaySe("se_cat",12);
				// Example: with num_talk_change 2, clicks one and two show message and apply
				// clear_cnt, treasure_str and num_flag. Every later click uses message2,
				// clear_cnt2, treasure_str2 and num_flag2. Rewards are applied on every click, not
				// once.
				if (num_talk_change > 0) {
					num_talk_change--;
					if (clear_cnt > 0) {
						mainMgr.DelClearCnt(clear_cnt);
					}
					if (treasure_str != string.Empty) {
						mainMgr.AddTreasureStr(treasure_str);
					}
					mainMgr.ShowHeadRightParts(code,name,message,z,flipX,flipY,isAnimator);
					if (num_flag < 9999999) {
						mainMgr.flag[num_flag]=1;
						mainMgr.SavePlayerPrefs();
					}
				} else {
					if (clear_cnt2 > 0) {
						mainMgr.DelClearCnt(clear_cnt2);
					}
					if (treasure_str2 != string.Empty) {
						mainMgr.AddTreasureStr(treasure_str2);
					}
					mainMgr.ShowHeadRightParts(code,name,message2,z,flipX,flipY,isAnimator);
					if (num_flag2 < 9999999) {
						mainMgr.flag[num_flag2]=1;
						mainMgr.SavePlayerPrefs();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Only arms the sequence; FixedUpdate does the blinking and the destruction.
	/// </summary>
	public void ExecDead(){
		timer = 0;
		isDead = true;
	}
	
	public void SetFlipX(bool flag){
		_spriteRenderer.flipX = flag;
	}
	
	public void SetFlipY(bool flag){
		_spriteRenderer.flipY = flag;
	}
	
	public void DestroyAnimator(){
		Animator anim = gameObject.GetComponent<Animator>();
		if (anim && anim.enabled) {
			Destroy(anim);
		}
	}
}
