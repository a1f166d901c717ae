/*
 * Resets saved game data on click. On Android and iPhone a Yes/No dialog asks first; other
 * platforms reset and move to House/House01 at once, with no confirmation or result dialog.
 * execReset clears the PreviewLabs store, reloads MainMgr from it, restores the kept flag and
 * settings and saves again.
 */
using UnityEngine;
using PreviewLabs;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class btnMSettingReset : MonoBehaviour
{
    MainMgr mainMgr;
    Player player;
    
    // Use this for initialization
    void Start ()
    {
        mainMgr = FindObjectOfType<MainMgr> ();
        player = FindObjectOfType<Player> ();
    }
    
    void OnMouseDown()
    {
        // The Android and iPhone branches do the same thing; every other platform takes the
        // immediate path.
        if (Application.platform == RuntimePlatform.Android)
        {
            startReset();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            startReset();
        }
        else
        {
            execReset();
            
            mainMgr.ShowMMain ();
            mainMgr.StageMove ("House/House01");
        }
    }
    
    void startReset()
    {
        string message = "Would you like to reset the game data and start over? (Benefits after all clear will remain)";
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            message = "ゲームデータをリセットして、最初からやり直しますか？（オールクリア後の特典は残ります）";
        }

        DialogManager.Instance.SetLabel("Yes", "No", "Close");
        DialogManager.Instance.ShowSelectDialog(message, (bool result) =>
                                                {
			// Only a true result runs the reset; anything else leaves the data untouched.
			if (result)
			{
				execReset();
				
				exitReset();
			}
			return;
		});        
    }
    
    void execReset()
    {
        // セーブデータリセット
        int clickDead = mainMgr.flag[(int)FLAG.CLICK_DEAD];
        // The CLICK_DEAD flag and the three settings are read before DeleteAll and written back
        // after LoadPlayerPrefs, which reloads from the emptied store and would otherwise replace
        // them.
        bool isSound = mainMgr.isSound;
        bool isMoveFade = mainMgr.isMoveFade;
        bool isFlash = mainMgr.isFlash;

        PreviewLabs.PlayerPrefs.DeleteAll ();
        PreviewLabs.PlayerPrefs.Flush();
        
        mainMgr.LoadPlayerPrefs ();

        mainMgr.flag[(int)FLAG.CLICK_DEAD] = clickDead;
        mainMgr.isSound = isSound;
        mainMgr.isMoveFade = isMoveFade;
        mainMgr.isFlash = isFlash;

        // Saving after the restore writes the kept flag and settings into the emptied store.
        mainMgr.SavePlayerPrefs ();
        
        player.RefreshTextParams ();
    }
    
    void exitReset()
    {
        // Returns to the main menu and the first house stage before showing the result message.
        mainMgr.ShowMMain ();
        mainMgr.StageMove ("House/House01");

        string message= "I reset it.";
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            message = "リセットしました。";
        }

        DialogManager.Instance.SetLabel("Yes", "No", "Close");
		DialogManager.Instance.ShowSubmitDialog(message, (bool res) => {
			return;
		});

    }
}
