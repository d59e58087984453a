/*
 * Makes a sprite act as a menu button. Pressing enlarges it and releasing restores it. A completed
 * click acts on the GameObject's name: it loads a scene, pauses or resumes time, or quits. The
 * Pause and Play_Game cases swap which of the Inspector-assigned Pause_Game and Pause objects is
 * active.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class Buttons : MonoBehaviour
{
    public GameObject Pause_Game, Pause;
    private static Dictionary<string, int> ai;

    void OnMouseDown()
    {
        gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
    }

    void OnMouseUp()
    {
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// The dispatch is on gameObject.name, so renaming a button changes its action, and an unlisted
    /// name does nothing. Several names share a scene, for example Single and Reload.
    /// </summary>
    public void OnMouseUpAsButton()
    {
        switch (gameObject.name)
        {
            case "Play":
                SceneManager.LoadScene("Play");
                break;
            case "Rating":
                SceneManager.LoadScene("Rating");
                break;
            case "Characters":
                SceneManager.LoadScene("Characters");
                break;
            case "Shop":
                SceneManager.LoadScene("Shop");
                break;
            case "Settings":
                SceneManager.LoadScene("Settings");
                break;
            case "Back":
                SceneManager.LoadScene("Menu");
                break;
            case "Exit":
                Exit_func();
                break;
            case "Single":
                SceneManager.LoadScene("Single");
                break;
            case "Exit_Menu":
                SceneManager.LoadScene("Play");
                break;
            case "Local":
                SceneManager.LoadScene("Lobby");
                break;
            case "Reload":
                SceneManager.LoadScene("Single");
                break;
            case "Pause":
                // Restores normal scale, then a timeScale of 0 freezes time-scaled motion until
                // Play_Game sets it back to 1.
                OnMouseUp();
                Time.timeScale = 0;
                Pause_Game.SetActive(true);
                Pause.SetActive(false);
                break;
            case "Play_Game":
                Time.timeScale = 1;
                OnMouseUp();
                Pause.SetActive(true);
                Pause_Game.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Deletes the started key before quitting, so the next launch finds it unset.
    /// </summary>
    void Exit_func()
    {
        PlayerPrefs.DeleteKey("started");
        Application.Quit();
    }
}
