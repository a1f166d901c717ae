/*
 * Talking character whose click line depends on mainMgr flags and inventory counts. The chosen
 * branch may set a flag; the text is then localized and shown, and a cat sound plays.
 */
using UnityEngine;

public class PartsMimi : Parts
{
	void OnMouseDown()
	{
		if (isClick) {
			if (!player.isDead && mainMgr.isActive) {
				
				// The defaults are reassigned on every click, so a click that matches no branch
				// falls back to the greeting.
				message="I am Mimi.";
				messageJ="どうもこんにちは。アッキーーーーニャですニャ。";
				// Only the first matching branch runs. The intro sets flag 6 once. Each later
				// branch needs a set flag plus a zero item count; for example, flag 8 set with
				// num_item[41] at 0 sets flag 35.
				if (mainMgr.flag[6] == 0) {
					mainMgr.flag[6] = 1;
					message="Tower appeared to the west of this house.";
					messageJ="この家の西に急に塔が出来たの。そこにあなたが探している猫がいるかもしれないのニャ";
				} else if (mainMgr.flag[8] > 0 && mainMgr.num_item[41] == 0) {
					mainMgr.flag[35] = 1;
					message="Water suit? I have. It will be presented to you because it does not already used.";
					messageJ="ウォータースーツ？持っているよ。もう使わないからあげるのニャ";
				} else if (mainMgr.flag[11] > 0 && mainMgr.num_item[42] == 0) {
					mainMgr.flag[36] = 1;
					message="Iron shoes? I have. It will be presented to you because it does not already used.";
					messageJ="鉄のくつ？持っているよ。もう使わないからあげるのニャ";
				} else if (mainMgr.flag[18] > 0 && mainMgr.num_item[43] == 0) {
					mainMgr.flag[37] = 1;
					message="Heat pad? I have. It will be presented to you because it does not already used.";
					messageJ="カイロ？持っているよ。もう使わないからあげるのニャ";
				} else if (mainMgr.flag[20] > 0 && mainMgr.num_item[45] == 0) {
					mainMgr.flag[38] = 1;
					message="Oxygen cylinder? I have. It will be presented to you because it does not already used.";
					messageJ="ボンベ？持っているよ。もう使わないからあげるのニャ";
				} else if (mainMgr.flag[40] > 0 && mainMgr.num_item[46] == 0) {
					mainMgr.flag[39] = 1;
					message="Space suit? I have. It will be presented to you because it does not already used.";
					messageJ="宇宙服？持っているよ。もう使わないからあげるのニャ";
				} else if (mainMgr.flag[26] > 0 && mainMgr.num_item[47] == 0) {
					mainMgr.flag[27] = 1;
					message="Rubber boots does not have. I'm sure there is in the water.";
					messageJ="ゴム製長靴？そんなダサいものもっていないわよ。みずのなかにあるカステラのとうにでもいけば落ちてるんじゃない？";
				}
				
				// Every branch assigns messageJ alongside message, so this swap always picks the
				// text of the same branch.
				if (Application.systemLanguage == SystemLanguage.Japanese) {
					message = messageJ;
				}
				
				mainMgr.ShowHeadRightParts(code,name,message);
				Sound.PlaySe("se_cat",12);
			}
		}
	}
}
