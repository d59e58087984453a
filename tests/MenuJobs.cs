/*
 * Walks the menu scenes by pressing their buttons, then checks the active scene, saved settings,
 * the music object, panel offsets and the background scale. Presses go through Game.Press or
 * Scenes.Press, and Engine.Step runs frames so that what scripts set up on their first frame or
 * over time can be read.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Jobs 1 to 8: menus, settings, music and panels.
/// </summary>
public class MenuJobs
{
    [Fact]
    public void Each_button_loads_the_scene_its_name_dispatches_to()
    {
        // Each row holds the scene to open, the button to press and the scene expected after it;
        // Local leads to Lobby and Exit_Menu back to Play.
        string[,] moves = {
            { "Menu", "Play", "Play" }, { "Menu", "Rating", "Rating" }, { "Menu", "Characters", "Characters" },
            { "Menu", "Shop", "Shop" }, { "Menu", "Settings", "Settings" }, { "Shop", "Back", "Menu" },
            { "Play", "Single", "Single" }, { "Play", "Local", "Lobby" }, { "Single", "Exit_Menu", "Play" },
            { "Single", "Reload", "Single" } };
        for (int i = 0; i < moves.GetLength(0); i++)
        {
            Game.Open(moves[i, 0]);
            GameObject ground = GameObject.Find("Ground");
            // Lost is turned on before the press where the scene has a Player; elsewhere
            // Game.Player is null and the ?. skips it.
            Game.Player?.Lost.SetActive(true);
            Game.Press(moves[i, 1]);
            Assert.Equal(moves[i, 2], SceneManager.GetActiveScene().name);
            // A load must build a new Ground, so the object found before the press may not be the
            // one found after it; a scene without Ground passes.
            Assert.True(ground == null || ground != GameObject.Find("Ground"));
        }
        // The last row leaves Single open, whose Pause button grows to 1.5 while held and returns
        // to 1 on release.
        GameObject button = GameObject.Find("Pause");
        button.SendMessage("OnMouseDown");
        Assert.Equal(1.5f, button.transform.localScale.x);
        button.SendMessage("OnMouseUp");
        Assert.Equal(1f, button.transform.localScale.x);
    }

    [Fact]
    public void Exit_deletes_started_and_quits()
    {
        Game.Open("Menu");
        PlayerPrefs.SetFloat("started", 1);
        Game.Press("Exit");
        // Exit must remove the started key and record that the application quit.
        Assert.False(PlayerPrefs.HasKey("started"));
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void Pause_stops_time_and_Play_Game_resumes_it()
    {
        Game.Open("Single", Game.Calm);
        Engine.Step();
        // Pause is pressed ahead of Right, so with timeScale at 0 the Player stays at -3; after
        // Play_Game ten steps of 0.05 bring it to -2.5.
        Game.Press("Pause", "Right");
        Engine.Step(10);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(-3f, Game.Player.transform.position.x, 3);
        Assert.NotNull(GameObject.Find("Pause_Game"));
        Assert.Null(GameObject.Find("Pause"));
        Game.Press("Play_Game");
        Engine.Step(10);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(-2.5f, Game.Player.transform.position.x, 3);
        Assert.Null(GameObject.Find("Pause_Game"));
        Assert.NotNull(GameObject.Find("Pause"));
    }

    [Fact]
    public void Volume_sliders_start_from_the_mixer_and_write_both_values()
    {
        Game.Open("Settings");
        AudioMixer mixer = Game.Get<Settings>().main;
        // The mixer value set before the first step is what the music slider shows, and nothing is
        // saved to PlayerPrefs until a slider moves.
        mixer.SetFloat("Music", -30);
        Engine.Step();
        Assert.Equal(-30, Game.Get<Settings>().music_vol.value);
        Assert.False(PlayerPrefs.HasKey("Music_vol"));
        // Moving Effects to -12 must set the mixer and save Effects_vol, and Music_vol is saved as
        // well, from the mixer's -30.
        Assert.True(Scenes.Press("Effects", -12));
        mixer.GetFloat("Effects", out float effects);
        Assert.Equal(-12, effects);
        Assert.Equal(-12, PlayerPrefs.GetFloat("Effects_vol"));
        Assert.Equal(-30, PlayerPrefs.GetFloat("Music_vol"));
    }

    [Fact]
    public void Menu_music_plays_once_across_scene_loads()
    {
        Game.Open("Menu");
        Engine.Step();
        NoDelete music = Game.Get<NoDelete>();
        Assert.True(music.GetComponent<AudioSource>().isPlaying);
        Game.Press("Settings");
        Engine.Step();
        Game.Press("Back");
        Engine.Step();
        // Going to Settings and back must not add a second NoDelete: the first one is still the
        // only one.
        Assert.Same(music, Assert.Single(Object.FindObjectsOfType(typeof(NoDelete))));
    }

    [Fact]
    public void Update_prompt_hides_and_download_opens_the_store()
    {
        Game.Open("Menu");
        Engine.Step();
        Update_button prompt = Game.Get<Update_button>();
        Assert.True(prompt.CanvasMenu.activeSelf);
        Assert.False(prompt.CanvasUpdate.activeSelf);
        Game.Press("Update");
        // Pressing Update must open the app's store page.
        Assert.Equal("market://details?id=com.calrevel.project1", Application.openedURL);
    }

    [Fact]
    public void Panels_slide_to_checkPos()
    {
        Game.Open("Rating");
        // 100 steps (2 seconds) let both panels finish sliding: Rating_Panel ends flush with its
        // parent, Exit_Panel 300 below.
        Engine.Step(100);
        RectTransform rise = (RectTransform)GameObject.Find("Rating_Panel").transform;
        RectTransform fall = (RectTransform)GameObject.Find("Exit_Panel").transform;
        Assert.Equal("(0.00, 0.00) (0.00, 0.00)", rise.offsetMin + " " + rise.offsetMax);
        Assert.Equal("(0.00, -300.00)", fall.offsetMin.ToString());
    }

    [Fact]
    public void Background_fills_the_camera_view()
    {
        Game.Open("Menu");
        Engine.Step();
        Vector3 scale = GameObject.Find("Background").transform.localScale;
        // 10 / 1080 * 1920 / 8.89 works out to about 2.0, matching the y scale.
        Assert.Equal(10f / 1080 * 1920 / 8.89f, scale.x, 3);
        Assert.Equal(2f, scale.y, 3);
    }
}
