/*
 * Handles the Escape key. Outside the ChooseMap level it fades back to ChooseMap and hides the
 * banner on Android. Inside it, Escape reopens the map view over the achievement and shop views,
 * or toggles the static showQuit flag, which the confirm panel follows.
 */
using UnityEngine;

public class BackButtonProcessing : MonoBehaviour
{
    public GameObject confirmPanel;
    public GameObject chooseMapScene;
    public GameObject achievementScene;
    public GameObject weaponShopScene;

    public static bool showQuit = false;

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Application.loadedLevelName != "ChooseMap")
            {
                AutoFade.LoadLevel("ChooseMap");
                if (Application.platform == RuntimePlatform.Android)
                {
                    GoogleMobileAdsDemoScript.HideBanner();
                }
            }
            else
            {
                if (!chooseMapScene.activeInHierarchy)
                {
                    chooseMapScene.gameObject.SetActive(true);
                    achievementScene.SetActive(false);
                    weaponShopScene.SetActive(false);
                }
                else
                {
                    showQuit = !showQuit;
                }
            }
        }
        // This runs every frame, not only on Escape, so a change to showQuit made elsewhere also
        // shows or hides the panel.
        if (confirmPanel)
        {
            if (confirmPanel.activeInHierarchy != showQuit)
            {
                confirmPanel.SetActive(showQuit);
            }
        }
    }
}
