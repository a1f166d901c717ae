using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Shared helpers: number and rank text, item names and messages, item effects.
/// </summary>
public static class Tool {
	private static MainMgr mainMgr;

	// id: { name, nameJ, message, messageJ[, effect, effectJ] }. An effect is a format for the
	// value at the held count (see GetItemEffect). Ids not listed are "Item N".
	private static readonly Dictionary<int, string[]> items = new Dictionary<int, string[]> {
		{ 1, new string[] { "Gold Wallet", "財布", "Holds gold.", "お金を入れておける。", "Holds up to {0} gold.", "お金を{0}まで持てる。" } },
		{ 2, new string[] { "Glove", "グローブ", "Attacks repeat while the tap is held.", "長押しで攻撃を繰り返す。", "Attacks every {0} steps while held.", "長押し中、{0}ステップごとに攻撃する。" } },
		{ 3, new string[] { "Exp Magnet", "経験値マグネット", "Multiplies the exp from enemies.", "敵の経験値が増える。", "Exp x{0}.", "経験値{0}倍。" } },
		{ 4, new string[] { "Gold Magnet", "ゴールドマグネット", "Multiplies the gold from enemies.", "敵のお金が増える。", "Gold x{0}.", "お金{0}倍。" } },
		{ 5, new string[] { "Critical Charm", "会心のお守り", "Critical hits deal more damage.", "会心の一撃のダメージが増える。", "Critical hits deal {0}% more damage.", "会心の一撃のダメージが{0}%増える。" } },
		{ 6, new string[] { "Energy Crystal", "エナジークリスタル", "Restores HP each second.", "毎秒HPが回復する。", "Restores {0}% of max HP each second.", "毎秒、最大HPの{0}%回復する。" } },
		{ 7, new string[] { "Gold Pod", "ゴールドポッド", "Brings gold each second.", "毎秒お金が手に入る。", "{0} gold each second.", "毎秒{0}ゴールド手に入る。" } },
		{ 8, new string[] { "Pickaxe", "つるはし", "Breaks the rock.", "岩をこわせる。" } },
		{ 9, new string[] { "Airline Ticket", "航空券", "Lets you board the airplane.", "飛行機に乗れる。" } },
		{ 10, new string[] { "Proof of Courage", "勇気の証", "Heals HP at each level-up.", "レベルアップのたびにHPが回復する。", "Heals {0}% of max HP at each level-up.", "レベルアップのたびに最大HPの{0}%回復する。" } },
		{ 18, new string[] { "Bomb Seal", "爆弾の封印", "Keeps bomb enemies from going off.", "爆弾の敵が爆発しなくなる。" } },
		{ 41, new string[] { "Water Suit", "ウォータースーツ", "Lets you go into the water.", "水の中に入れる。" } },
		{ 42, new string[] { "Iron Shoes", "鉄のくつ", "Protects your feet.", "足を守る。" } },
		{ 43, new string[] { "Heat Pad", "カイロ", "Keeps you warm in the cold.", "寒さから身を守る。" } },
		{ 44, new string[] { "Mallet", "木槌", "Breaks vases and pillars.", "ツボや柱をこわせる。" } },
		{ 45, new string[] { "Oxygen Cylinder", "ボンベ", "Lets you breathe without air.", "空気がなくても息ができる。" } },
		{ 46, new string[] { "Space Suit", "宇宙服", "Lets you go into space.", "宇宙に行ける。" } },
		{ 47, new string[] { "Rubber Boots", "ゴム製長靴", "Protects you from electric shocks.", "電気から身を守る。" } },
		{ 48, new string[] { "Magic Wand", "魔法の杖", "Works the magic square.", "魔法陣を動かせる。" } },
		{ 49, new string[] { "Beer", "ビール", "A drink for someone who likes to drink.", "お酒好きにあげると喜ぶ。" } },
		{ 50, new string[] { "Wine", "ワイン", "A drink for someone who likes to drink.", "お酒好きにあげると喜ぶ。" } },
		{ 51, new string[] { "Teleport Dial", "テレポダイアル", "Takes you back home.", "自宅にテレポートできる。" } },
		{ 55, new string[] { "Red Light", "赤の光", "One of the rainbow's seven lights.", "虹の七色の光のひとつ。" } },
		{ 56, new string[] { "Orange Light", "橙の光", "One of the rainbow's seven lights.", "虹の七色の光のひとつ。" } },
		{ 57, new string[] { "Yellow Light", "黄の光", "One of the rainbow's seven lights.", "虹の七色の光のひとつ。" } },
		{ 58, new string[] { "Green Light", "緑の光", "One of the rainbow's seven lights.", "虹の七色の光のひとつ。" } },
		{ 59, new string[] { "Blue Light", "青の光", "One of the rainbow's seven lights.", "虹の七色の光のひとつ。" } },
		{ 60, new string[] { "Indigo Light", "藍の光", "One of the rainbow's seven lights.", "虹の七色の光のひとつ。" } },
		{ 61, new string[] { "Violet Light", "紫の光", "One of the rainbow's seven lights.", "虹の七色の光のひとつ。" } },
		{ 62, new string[] { "Rainbow", "虹", "Lets you cross the rainbow.", "虹を渡れる。" } },
	};

	/// <summary>
	/// Called once from MainMgr.Start; keeps the MainMgr whose tables (max, mag_globe) the
	/// helpers read.
	/// </summary>
	public static void SetCommonParams () {
		mainMgr = Object.FindObjectOfType<MainMgr>();
	}

	/// <summary>
	/// Digits grouped by commas, "1,234,567", whatever the machine's culture.
	/// </summary>
	public static string GetLongToDispString (long v) {
		return v.ToString("#,0", CultureInfo.InvariantCulture);
	}

	public static string GetRankName (int rank) {
		return "RANK " + rank.ToString();
	}

	public static string GetItemName (int item_id) {
		bool ja = Application.systemLanguage == SystemLanguage.Japanese;
		string[] row;
		if (items.TryGetValue(item_id, out row)) {
			return ja ? row[1] : row[0];
		}
		return (ja ? "アイテム" : "Item ") + item_id.ToString();
	}

	/// <summary>
	/// What the item does; with isEffect, a counted item tells its effect at num instead.
	/// </summary>
	public static string GetItemMessage (int item_id, int num, bool isEffect) {
		bool ja = Application.systemLanguage == SystemLanguage.Japanese;
		string[] row;
		if (!items.TryGetValue(item_id, out row)) {
			return string.Empty;
		}
		if (isEffect && row.Length > 4) {
			return string.Format(ja ? row[5] : row[4], GetLongToDispString(GetItemEffect(item_id, num)));
		}
		return ja ? row[3] : row[2];
	}

	// The value a counted item's effect text shows at num held.
	private static long GetItemEffect (int item_id, int num) {
		switch (item_id) {
		case 1:
			return GetMaxWallet(num);
		case 2:
			return mainMgr.mag_globe[System.Math.Max(0, System.Math.Min(num, mainMgr.mag_globe.Length - 1))];
		case 3:
			return GetMagExpMagnet(num);
		case 4:
			return GetMagGoldMagnet(num);
		case 5:
			return num * 10L;	// Enemy adds damage / 10 per item to a critical hit
		default:
			return num;	// 6 and 10: percent of max HP; 7: gold
		}
	}

	/// <summary>
	/// The gold limit with num wallets: 100, 1,000, 10,000, ... at most MainMgr.max; 0 without one.
	/// </summary>
	public static long GetMaxWallet (int num) {
		if (num <= 0) {
			return 0;
		}
		long v = 100;
		for (int i = 1; i < num; i++) {
			if (v > mainMgr.max / 10) {
				return mainMgr.max;
			}
			v *= 10;
		}
		return v < mainMgr.max ? v : mainMgr.max;
	}

	/// <summary>
	/// HP restored each second: num percent of hp_max, rounded down, without overflow; at most
	/// hp_max, since more would only be clamped away.
	/// </summary>
	public static long GetParamEnergyCrystal (int num, long hp_max) {
		if (num <= 0) {
			return 0;
		}
		if (num >= 100) {
			return hp_max;
		}
		return hp_max / 100 * num + hp_max % 100 * num / 100;
	}

	public static long GetMagExpMagnet (int num) {
		return num + 1L;
	}

	public static long GetMagGoldMagnet (int num) {
		return num + 1L;
	}
}
