/*
 * Opens the developer website in the browser on click, on every platform.
 */
using UnityEngine;
using PreviewLabs;

public class btnMSettingWebsite : MonoBehaviour
{
    void OnMouseDown()
    {
        Application.OpenURL ("http://www.developer.example/");
    }
}
