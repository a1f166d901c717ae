/*
 * Sells one player stat upgrade, picked by the kind string, either one step per tap or, when
 * is_all is set, as many steps as the gold allows. Each frame the button is shown only while the
 * price is affordable and the stat is still below mainMgr.max_up. A tap repeats that check, plays
 * the buy sound and then either buys at once or shows the waiting panel and arms all_timer, so
 * that FixedUpdate runs the bulk purchase on the next fixed step. Each purchase subtracts the
 * price, raises the stat, doubles the price and ends with mainMgr.RefreshMShop.
 */
using UnityEngine;

public class BtnMShopBuy : MonoBehaviour {

	public string kind;
	public bool is_all;

	private MainMgr mainMgr;
	private Player player;
	/// <summary>
	/// Countdown in fixed steps: 1 means a bulk purchase is pending and 0 means idle.
	/// </summary>
	private int all_timer;
	private Renderer _renderer;
	
	// Use this for initialization
	void Start () {

		// 参照を探す
		mainMgr = FindObjectOfType<MainMgr>();
		player = FindObjectOfType<Player>();
		_renderer = GetComponent <Renderer> ();

		all_timer = 0;

	}
	
	// Update is called once per frame
	void Update () {

		long price = GetPrice();
		long param = GetParam();

		// A kind that matches none of the five stats makes GetParam return max_up, so that button
		// stays hidden.
		if(price > player.gold || param>=mainMgr.max_up){
			_renderer.enabled=false;
		}else{
			_renderer.enabled=true;
		}
	
	}

	void FixedUpdate(){
		if(all_timer>0){
	    	all_timer--;
	    	// Reaching zero runs the deferred bulk purchase once, and the timer stays at zero
	    	// until the next bulk tap.
	    	if(all_timer<=0){
	    		SetBuyParam();
	    	}
	    }		
	}
	
	// ステータスによって値段を変更する
	private long GetPrice(){
		// Fallback price for a kind that matches none of the five stats.
		long price = mainMgr.max;

		if(kind=="hp"){
			price = player.hp_price;
		}
		else if(kind=="str"){
			price = player.str_price;
		}
		else if(kind=="def"){
			price = player.def_price;
		}
		else if(kind=="speed"){
			price = player.speed_price;
		}
		else if(kind=="luck"){
			price = player.luck_price;
		}

		return price;
	}

		
	// ステータスによって上昇値を取得する
	private long GetParam(){
		long param = mainMgr.max_up;

		if(kind=="hp"){
			param = player.hp_up;
		}
		else if(kind=="str"){
			param = player.str_up;
		}
		else if(kind=="def"){
			param = player.def_up;
		}
		else if(kind=="speed"){
			param = player.speed_up;
		}
		else if(kind=="luck"){
			param = player.luck_up;
		}

		return param;
	}
		


	// ボタンタップ
	void  OnMouseDown (){

		Debug.Log("a");

		long price = GetPrice();
		long param = GetParam();

		// お金がない、上限を超えている場合
		if(price > player.gold || param>=mainMgr.max_up){
			return;
		}

		// 購入音
		Sound.PlaySe("se_buy",3);

		// A bulk purchase moves the waiting panel into view now and leaves the buying to
		// FixedUpdate, so the panel is already placed before the loop runs.
		if(is_all){
			// 購入中表示を出す
		 	GameObject waitplease = GameObject.Find("MShop/waitplease");
			if(waitplease){
				Vector3 pos = waitplease.transform.position;
				pos.x = 0;
				waitplease.transform.position = pos;
			}
			all_timer=1;
		}else{
			SetBuyParam();
		}

	}

	void SetBuyParam(){
		long price = GetPrice();
		long param = GetParam();

		// お金が足りない、上限を超えている場合
		if(price > player.gold || param>=mainMgr.max_up){
			return;
		}

		if(kind=="hp"){
			if(!is_all){
				player.gold -= player.hp_price;
				// hp rises by 10 per purchase while the other stats rise by 1, and the clamp stops
				// it from passing max_up.
				player.hp_up+=10;
				player.hp_price*=2;
				if(player.hp_up > mainMgr.max_up){player.hp_up = mainMgr.max_up;}
			}else{
				// Buys while affordable, doubling the price each time. For example, with price 100
				// and gold 350 it buys twice (gold falls to 250, then 50, and the price ends at
				// 400) and adds 20 hp.
				while(player.hp_price <= player.gold && player.hp_up < mainMgr.max_up){
					player.gold -= player.hp_price;
					player.hp_up+=10;
					player.hp_price*=2;
					if(player.hp_up > mainMgr.max_up){player.hp_up = mainMgr.max_up;}
				}
			}
		}
		else if(kind=="str"){
			if(!is_all){
				player.gold -= player.str_price;
				player.str_up+=1;
				player.str_price*=2;
				if(player.str_up > mainMgr.max_up){player.str_up = mainMgr.max_up;}
			}else{
				while(player.str_price <= player.gold && player.str_up < mainMgr.max_up){
					player.gold -= player.str_price;
					player.str_up+=1;
					player.str_price*=2;
					if(player.str_up > mainMgr.max_up){player.str_up = mainMgr.max_up;}
				}
			}
		}
		else if(kind=="def"){
			if(!is_all){
				player.gold -= player.def_price;
				player.def_up+=1;
				player.def_price*=2;
				if(player.def_up > mainMgr.max_up){player.def_up = mainMgr.max_up;}
			}else{
				while(player.def_price <= player.gold && player.def_up < mainMgr.max_up){
					player.gold -= player.def_price;
					player.def_up+=1;
					player.def_price*=2;
					if(player.def_up > mainMgr.max_up){player.def_up = mainMgr.max_up;}
				}
			}
		}
		else if(kind=="speed"){
			if(!is_all){
				player.gold -= player.speed_price;
				player.speed_up+=1;
				player.speed_price*=2;
				if(player.speed_up > mainMgr.max_up){player.speed_up = mainMgr.max_up;}
			}else{
				while(player.speed_price <= player.gold && player.speed_up < mainMgr.max_up){
					player.gold -= player.speed_price;
					player.speed_up+=1;
					player.speed_price*=2;
					if(player.speed_up > mainMgr.max_up){player.speed_up = mainMgr.max_up;}
				}
			}
		}
		else if(kind=="luck"){
			if(!is_all){
				player.gold -= player.luck_price;
				player.luck_up+=1;
				player.luck_price*=2;
				if(player.luck_up > mainMgr.max_up){player.luck_up = mainMgr.max_up;}
			}else{
				while(player.luck_price <= player.gold && player.luck_up < mainMgr.max_up){
					player.gold -= player.luck_price;
					player.luck_up+=1;
					player.luck_price*=2;
					if(player.luck_up > mainMgr.max_up){player.luck_up = mainMgr.max_up;}
				}
			}
		}

		if(is_all){
			// 購入中表示を消す
		 	GameObject waitplease = GameObject.Find("MShop/waitplease");
			// Moving it back to x 100 takes away the panel that was shown at tap time.
			if(waitplease){
				Vector3 pos = waitplease.transform.position;
				pos.x = 100;
				waitplease.transform.position = pos;
			}
		}


		// 画面更新
		mainMgr.RefreshMShop();

	}
}
