using UnityEngine;

public class btnMSettingUra : MonoBehaviour
{
    MainMgr mainMgr;
    Player player;
    int click_cnt;

    // Use this for initialization
    void Start ()
    {
        mainMgr = FindObjectOfType<MainMgr> ();
        player = FindObjectOfType<Player> ();
    }

    void OnMouseDown()
    {
        // The count lives only in this instance. From the 100th press on, each press sets
        // the CLICK_DEAD flag, which execReset keeps.
        click_cnt++;
        Debug.Log ("click_cnt = " + click_cnt);

        // 100回押すとフラグを立てる
        if (click_cnt >= 100)
        {
            mainMgr.flag[(int)FLAG.CLICK_DEAD] = 1;
        }
    }
}
