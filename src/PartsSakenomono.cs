/*
 * Drinker whose dialogue advances one step per click. flag[13] tracks the beer talk while
 * num_item[49] is held, and flag[23] tracks the wine talk while num_item[50] is held. Certain
 * steps set hint flags. Text is localized at the end, shown through ShowHeadRightParts, and a cat
 * sound plays.
 */
using UnityEngine;

public class PartsSakenomono : Parts
{
	void OnMouseDown()
	{
		if (isClick) {
			if (!player.isDead && mainMgr.isActive) {
				
				// This greeting is reset on every click. It is shown whenever no drink block
				// changes message, including after both counters reach their last step.
				message="I am a person is bad drunk.";
				messageJ="どうも、酒癖が悪い者です。お酒飲むといろいろしゃべっちゃうみたいです。記憶は無いんですけどね。";
				
				// Each beer click moves flag[13] forward by exactly one, because the else-if chain
				// matches only its current value. For example, a value of 3 shows the longest gulp
				// and becomes 4.
				if (mainMgr.num_item[49] > 0) {
					if (mainMgr.flag[13] == 0) {
						message = "Ah! Beer is it! Please give me!";
						messageJ = "お！ビールだ！いただきまーす！";
						mainMgr.flag[13] = 1;
					} else if (mainMgr.flag[13] == 1) {
						message = "glub-glub";
						messageJ = "ゴク";
						mainMgr.flag[13] = 2;
					} else if (mainMgr.flag[13] == 2) {
						message = "glub-glub";
						messageJ = "ゴクゴク";
						mainMgr.flag[13] = 3;
					} else if (mainMgr.flag[13] == 3) {
						message = "glub-glub";
						messageJ = "ゴクゴクゴク";
						mainMgr.flag[13] = 4;
					} else if (mainMgr.flag[13] == 4) {
						message = ".....glub-glub";
						messageJ = "・・・・ゴク";
						mainMgr.flag[13] = 5;
					} else if (mainMgr.flag[13] == 5) {
						message = ".....";
						messageJ = "・・・・・";
						mainMgr.flag[13] = 6;
					} else if (mainMgr.flag[13] == 6) {
						message = ".....";
						messageJ = "・・・・・ヒック";
						mainMgr.flag[13] = 7;
					} else if (mainMgr.flag[13] == 7) {
						message = "I was drunk.";
						messageJ = "てやんでい！";
						mainMgr.flag[13] = 8;
					} else if (mainMgr.flag[13] == 8) {
						// Step 8 is the only beer step that awards a hint; it sets flag[14] along
						// with advancing the counter.
						message = "There is a tower on the east side of this island.";
						messageJ = "この島の東側に塔があるぞ。行ってみやがれこんちくしょう！";
						mainMgr.flag[13] = 9;
						mainMgr.flag[14] = 1;
					} else if (mainMgr.flag[13] == 9) {
						message = "However there is scary.";
						messageJ = "ただしあそこはおっかねーぞーぅ・・・・・";
						mainMgr.flag[13] = 10;
					} else if (mainMgr.flag[13] == 10) {
						message = "zzzzz";
						messageJ = "zzzzz";
						mainMgr.flag[13] = 11;
					} else if (mainMgr.flag[13] == 11) {
						message = "zzzzz";
						messageJ = "zzzzz";
						mainMgr.flag[13] = 12;
					} else if (mainMgr.flag[13] == 12) {
						message = "zzzzz";
						messageJ = "zzzzz";
						mainMgr.flag[13] = 13;
					} else if (mainMgr.flag[13] == 13) {
						// Step 13 becomes 14, which no branch handles. From then on this block
						// leaves message unchanged.
						message = "Oh, good morning.";
						messageJ = "あ、おはようございます。";
						mainMgr.flag[13] = 14;
					}
				}
				
				// This block runs after the beer block on the same click. If both drinks are held,
				// both counters advance, and the wine line replaces the beer line.
				if (mainMgr.num_item[50] > 0) {
					if (mainMgr.flag[23] == 0) {
						message = "Ah! Wine is it! Please give me!";
						messageJ = "お！ワインだ！いただきまーす！";
						mainMgr.flag[23] = 1;
					} else if (mainMgr.flag[23] == 1) {
						message = "glub-glub";
						messageJ = "ゴク";
						mainMgr.flag[23] = 2;
					} else if (mainMgr.flag[23] == 2) {
						message = "glub-glub";
						messageJ = "ゴクゴク";
						mainMgr.flag[23] = 3;
					} else if (mainMgr.flag[23] == 3) {
						message = "glub-glub";
						messageJ = "ゴクゴクゴク";
						mainMgr.flag[23] = 4;
					} else if (mainMgr.flag[23] == 4) {
						message = ".....glub-glub";
						messageJ = "・・・・ゴク";
						mainMgr.flag[23] = 5;
					} else if (mainMgr.flag[23] == 5) {
						message = ".....";
						messageJ = "・・・・・";
						mainMgr.flag[23] = 6;
					} else if (mainMgr.flag[23] == 6) {
						message = ".....";
						messageJ = "・・・・・ヒック";
						mainMgr.flag[23] = 7;
					} else if (mainMgr.flag[23] == 7) {
						message = "I was drunk.";
						messageJ = "てやんでい！";
						mainMgr.flag[23] = 8;
					} else if (mainMgr.flag[23] == 8) {
						message = "You are either going to the universe!?";
						messageJ = "宇宙に行くだぁ！？";
						mainMgr.flag[23] = 9;
					} else if (mainMgr.flag[23] == 9) {
						message = "Are you insane?";
						messageJ = "バカこくでねーよ！";
						mainMgr.flag[23] = 10;
					} else if (mainMgr.flag[23] == 10) {
						message = "Human is not necessarily go to the universe!";
						messageJ = "宇宙に生身の人間が行けるわけねーべよ！";
						mainMgr.flag[23] = 11;
					} else if (mainMgr.flag[23] == 11) {
						message = "But I do not know when I wear a spacesuit.";
						messageJ = "宇宙服でも着てたらわかんねーけどなぁー";
						mainMgr.flag[23] = 12;
					} else if (mainMgr.flag[23] == 12) {
						message = ".....";
						messageJ = "・・・・・";
						mainMgr.flag[23] = 13;
					} else if (mainMgr.flag[23] == 13) {
						message = ".....hmm?";
						messageJ = "・・・・・ん？";
						mainMgr.flag[23] = 14;
					} else if (mainMgr.flag[23] == 14) {
						message = "Spacesuit is me where they are?";
						messageJ = "宇宙服どこにあんのか、だって？";
						mainMgr.flag[23] = 15;
					} else if (mainMgr.flag[23] == 15) {
						message = "Are you insane?";
						messageJ = "バカなこと言うでねーよ！";
						mainMgr.flag[23] = 16;
					} else if (mainMgr.flag[23] == 16) {
						message = "Not easy to enter the hand.";
						messageJ = "んなもん簡単に手に入る訳ねーべさ！";
						mainMgr.flag[23] = 17;
					} else if (mainMgr.flag[23] == 17) {
						message = ".....";
						messageJ = "・・・・・";
						mainMgr.flag[23] = 18;
					} else if (mainMgr.flag[23] == 18) {
						message = ".....hmm?";
						messageJ = "・・・・・ん？";
						mainMgr.flag[23] = 19;
					} else if (mainMgr.flag[23] == 19) {
						message = "What reminded me it?";
						messageJ = "何か思い出してくれって？";
						mainMgr.flag[23] = 20;
					} else if (mainMgr.flag[23] == 20) {
						message = ".....";
						messageJ = "んなこといわれてもよー・・・・";
						mainMgr.flag[23] = 21;
					} else if (mainMgr.flag[23] == 21) {
						message = ".....Ah";
						messageJ = "・・・・・あ";
						mainMgr.flag[23] = 22;
					} else if (mainMgr.flag[23] == 22) {
						message = "I name was forgotten";
						messageJ = "あのー、名前は忘れたけどよー、";
						mainMgr.flag[23] = 23;
					} else if (mainMgr.flag[23] == 23) {
						// Step 23 sets flag[40]. PartsMimi uses that flag, together with
						// num_item[46] at 0, to offer the space suit.
						message = "It was anything to have that girl, might have.";
						messageJ = "なんでも持っているあのお嬢ちゃんだったら持ってるかもしれねーなー";
						mainMgr.flag[23] = 24;
						mainMgr.flag[40] = 1;
					} else if (mainMgr.flag[23] == 24) {
						message = "Indeed wonder if do not have the space suit.";
						messageJ = "・・・・・宇宙服はさすがにもってねーかー。がっはっはっはー！";
						mainMgr.flag[23] = 25;
					} else if (mainMgr.flag[23] == 25) {
						message = "zzzzz";
						messageJ = "zzzzz";
						mainMgr.flag[23] = 26;
					} else if (mainMgr.flag[23] == 26) {
						message = "zzzzz";
						messageJ = "zzzzz";
						mainMgr.flag[23] = 27;
					} else if (mainMgr.flag[23] == 27) {
						message = "zzzzz";
						messageJ = "zzzzz";
						mainMgr.flag[23] = 28;
					} else if (mainMgr.flag[23] == 28) {
						// Step 28 becomes 29, which no branch handles, so later clicks leave
						// message unchanged.
						message = "Oh, good morning.";
						messageJ = "あ、おはようございます。";
						mainMgr.flag[23] = 29;
					}
				}
				
				// Both the English and Japanese texts are set in every branch above, so this swap
				// keeps them matched.
				if (Application.systemLanguage == SystemLanguage.Japanese) {
					message = messageJ;
				}
				
				mainMgr.ShowHeadRightParts(code,name,message);
				Sound.PlaySe("se_cat",12);
			}
		}
	}
}
