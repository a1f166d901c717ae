/*
 * Plays the ending sequence. Awake applies the saved sound setting and starts the ending music,
 * and Start runs a coroutine that shows twelve picture prefabs and a final one in turn, each for
 * its own aliveTimer. On mobile, if flag_31 is still 0, it asks for an app review before leaving.
 * GoTitle then shows a one-time clear reward notice tracked by flag_52 and loads the Title scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityEngine.Advertisements;

public class Endingtrue2Mgr : MonoBehaviour {

	private static System.Action<bool> fx;

	private int tAnim = 60;


    void Awake() {
        // The setting defaults to true, so sound stays on unless it was turned off; the volume is
        // set on the global listener, so it affects all audio.
        bool is_sound = PreviewLabs.PlayerPrefs.GetBool("is_sound", true);
        if (is_sound) {
            AudioListener.volume = 1f;
        } else {
            AudioListener.volume = 0f;
        }
        Sound.LoadBgm("bgm_endingtrue", "bgm_endingtrue");
        Sound.PlayBgm("bgm_endingtrue");
    }

    // Use this for initialization
    void Start () {
        // Started by name, so StopCoroutine can stop it with the same string.
        StartCoroutine("Kamishibai");  
	}

	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Each picture is loaded from Resources, instantiated, kept for its aliveTimer seconds, then
    /// given status 999, followed by a 1 s gap before the next one. For example, if the first
    /// picture's aliveTimer is 4, it appears at 1 s, gets status 999 at 5 s, and the second appears
    /// at 6 s.
    /// </summary>
    IEnumerator Kamishibai() {
        yield return new WaitForSeconds(1f);

        GameObject objImage = (GameObject)Resources.Load("Prefabs/Endingtrue2/Endingtrue2Image1");
        GameObject obj = Instantiate(objImage);
        Endingtrue2Image objClass = obj.GetComponent<Endingtrue2Image>();
        yield return new WaitForSeconds(objClass.aliveTimer);

        // Status 999 is set on the old picture's component; this coroutine does not destroy the
        // object itself.
        objClass.status = 999;
        yield return new WaitForSeconds(1f);
        objImage = (GameObject)Resources.Load("Prefabs/Endingtrue2/Endingtrue2Image2");
        obj = Instantiate(objImage);
        objClass = obj.GetComponent<Endingtrue2Image>();
        yield return new WaitForSeconds(objClass.aliveTimer);

        objClass.status = 999;
        yield return new WaitForSeconds(1f);
        objImage = (GameObject)Resources.Load("Prefabs/Endingtrue2/Endingtrue2Image3");
        obj = Instantiate(objImage);
        objClass = obj.GetComponent<Endingtrue2Image>();
        yield return new WaitForSeconds(objClass.aliveTimer);
        objClass.status = 999;

        yield return new WaitForSeconds(1f);
        objImage = (GameObject)Resources.Load("Prefabs/Endingtrue2/Endingtrue2Image4");
        obj = Instantiate(objImage);
        objClass = obj.GetComponent<Endingtrue2Image>();
        yield return new WaitForSeconds(objClass.aliveTimer);
        objClass.status = 999;

        yield return new WaitForSeconds(1f);
        objImage = (GameObject)Resources.Load("Prefabs/Endingtrue2/Endingtrue2Image5");
        obj = Instantiate(objImage);
        objClass = obj.GetComponent<Endingtrue2Image>();
        yield return new WaitForSeconds(objClass.aliveTimer);
        objClass.status = 999;

        yield return new WaitForSeconds(1f);
        objImage = (GameObject)Resources.Load("Prefabs/Endingtrue2/Endingtrue2Image6");
        obj = Instantiate(objImage);
        objClass = obj.GetComponent<Endingtrue2Image>();
        yield return new WaitForSeconds(objClass.aliveTimer);
        objClass.status = 999;

        yield return new WaitForSeconds(1f);
        objImage = (GameObject)Resources.Load("Prefabs/Endingtrue2/Endingtrue2Image7");
        obj = Instantiate(objImage);
        objClass = obj.GetComponent<Endingtrue2Image>();
        yield return new WaitForSeconds(objClass.aliveTimer);
        objClass.status = 999;

        yield return new WaitForSeconds(1f);
        objImage = (GameObject)Resources.Load("Prefabs/Endingtrue2/Endingtrue2Image8");
        obj = Instantiate(objImage);
        objClass = obj.GetComponent<Endingtrue2Image>();
        yield return new WaitForSeconds(objClass.aliveTimer);
        objClass.status = 999;

        yield return new WaitForSeconds(1f);
        objImage = (GameObject)Resources.Load("Prefabs/Endingtrue2/Endingtrue2Image9");
        obj = Instantiate(objImage);
        objClass = obj.GetComponent<Endingtrue2Image>();
        yield return new WaitForSeconds(objClass.aliveTimer);
        objClass.status = 999;

        yield return new WaitForSeconds(1f);
        objImage = (GameObject)Resources.Load("Prefabs/Endingtrue2/Endingtrue2Image10");
        obj = Instantiate(objImage);
        objClass = obj.GetComponent<Endingtrue2Image>();
        yield return new WaitForSeconds(objClass.aliveTimer);
        objClass.status = 999;

        yield return new WaitForSeconds(1f);
        objImage = (GameObject)Resources.Load("Prefabs/Endingtrue2/Endingtrue2Image11");
        obj = Instantiate(objImage);
        objClass = obj.GetComponent<Endingtrue2Image>();
        yield return new WaitForSeconds(objClass.aliveTimer);
        objClass.status = 999;

        yield return new WaitForSeconds(1f);
        objImage = (GameObject)Resources.Load("Prefabs/Endingtrue2/Endingtrue2Image12");
        obj = Instantiate(objImage);
        objClass = obj.GetComponent<Endingtrue2Image>();
        yield return new WaitForSeconds(objClass.aliveTimer);
        objClass.status = 999;

        // A longer 3 s pause comes before the final picture and again after it.
        yield return new WaitForSeconds(3f);
        objImage = (GameObject)Resources.Load("Prefabs/Endingtrue2/Endingtrue2ImageFin");
        obj = Instantiate(objImage);
        objClass = obj.GetComponent<Endingtrue2Image>();
        yield return new WaitForSeconds(objClass.aliveTimer);
        objClass.status = 999;

		yield return new WaitForSeconds(3f);


		// reviewの最後を表示
		int flagendingtrueyesno = PreviewLabs.PlayerPrefs.GetInt("flag_31", 0);
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if (flagendingtrueyesno == 0) {
			
				string labelText = "Thank you for playing.Please give me the app review!";		
				if (Application.systemLanguage == SystemLanguage.Japanese) {
					labelText = "最後までプレイしていただきありがとうございます。もしよろしければこのアプリのレビューをお願いします！";
				}
				DialogManager.Instance.SetLabel("Yes", "No", "Close");
				// Yes opens the platform's store review page; both answers then go to GoTitle.
				DialogManager.Instance.ShowSelectDialog(labelText, (bool result) => {
					if (result) {
						if (Application.platform == RuntimePlatform.Android) {
							Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID");
				        } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
							Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_ID");
				        }
					} else {
					}
					GoTitle();
				});			

				// Ends the coroutine here so GoTitle is not also called below while the dialog
				// waits for an answer.
				yield break;			
			}
		}

        GoTitle();

    }

    /// <summary>
    /// Stops the music and goes to the Title scene, first showing the clear reward notice the first
    /// time this runs.
    /// </summary>
    private void GoTitle() {
        Sound.StopBgm();


		// クリア報酬
		int flagGot = PreviewLabs.PlayerPrefs.GetInt("flag_52", 0);
		// The flag is saved and flushed before the dialog opens, so the notice appears only once
		// even if the game closes before it is dismissed.
		if (flagGot == 0) {
			PreviewLabs.PlayerPrefs.SetInt("flag_52", 1);
			PreviewLabs.PlayerPrefs.Flush();

			string labelText = "Thank you for playing. When you tap the main character on the upper left, the ability to acquire the experience value of the enemy and the money on that screen is added.";
			if (Application.systemLanguage == SystemLanguage.Japanese) {
				labelText = "最後まで遊んでいただきありがとうございます。クリア報酬として、左上の主人公をタップするとその画面にいる敵の経験値とお金を取得できる機能が追加されました。";
			}

			DialogManager.Instance.SetLabel("Yes", "No", "Close");
			// Whatever button is pressed, the callback loads the Title scene.
			DialogManager.Instance.ShowSubmitDialog(labelText, (bool res) => {
				Application.LoadLevel("Title");
				return;
			});		

		} else {

			// ここにタイトルへ遷移するコード
			Application.LoadLevel("Title");

		}

    }



}
