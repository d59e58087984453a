/*
 * At start, shows the menu canvas and hides the update canvas. download hands a fixed store
 * address to Application.OpenURL.
 */
using UnityEngine;

public class Update_button : MonoBehaviour
{

    public GameObject CanvasMenu;
    public GameObject CanvasUpdate;
    void Start()
    {
        CanvasMenu.SetActive(true);
        CanvasUpdate.SetActive(false);
    }

    public void download()
    {
        Application.OpenURL("market://details?id=com.calrevel.project1");
    }
}
