/*
 * Talking character that sets flag 51 and gives the rainbow line when num_item[62] is 0 and each
 * of num_item[55] to [61] is exactly 1. Any other inventory gets the greeting.
 */
using UnityEngine;

public class PartsMimi2 : Parts
{
	void OnMouseDown()
	{
		if (isClick) {
			if (!player.isDead && mainMgr.isActive) {
				
				message="I am Mimi.";
				messageJ="どうもこんにちは。裏アッキーーーーニャ death ニャ";
				if (mainMgr.num_item[62] == 0) {
					// The checks use == 1, so a count of 2 for any of these items also fails the
					// test.
					if (mainMgr.num_item[55] == 1 &&
						mainMgr.num_item[56] == 1 &&
						mainMgr.num_item[57] == 1 &&
						mainMgr.num_item[58] == 1 &&
						mainMgr.num_item[59] == 1 &&
						mainMgr.num_item[60] == 1 &&
						mainMgr.num_item[61] == 1) {
						mainMgr.flag[51] = 1;
						message="I will make a rainbow from seven lights.";
						messageJ="７つの光から虹を作ってあげる death ニャ";
					}
				}
				
				if (Application.systemLanguage == SystemLanguage.Japanese) {
					message = messageJ;
				}
				
				mainMgr.ShowHeadRightParts(code,name,message);
				Sound.PlaySe("se_cat",12);
			}
		}
	}
}
