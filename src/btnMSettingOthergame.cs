/*
 * Opens the developer's store page on click, using the Google Play link on Android and the App
 * Store link on iPhone; other platforms do nothing.
 */
using UnityEngine;
using PreviewLabs;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class btnMSettingOthergame : MonoBehaviour
{
    void OnMouseDown()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=examplesoft");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("https://itunes.apple.com/jp/developer/example-developer/id0000000000");
        }
    }
}
