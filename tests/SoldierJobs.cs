/*
 * Runs the Single arena's soldiers through their buttons, vitals, sword, grenade and bot, reading
 * positions, health, stamina and UI sliders after counted steps. The figures rest on per-step
 * rates at 0.02 seconds a step: 0.05 of movement when running, and 0.05 health and 0.5 stamina
 * regained.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 9 to 13: the soldiers, their swords and grenades, and the bot.
/// </summary>
public class SoldierJobs
{
    /// <summary>
    /// True while the named sword's polygon collider is on.
    /// </summary>
    static bool SwordOn(string sword) => GameObject.Find(sword).GetComponent<PolygonCollider2D>().enabled;

    [Fact]
    public void Player_runs_jumps_attacks_and_throws_from_the_buttons()
    {
        Game.Open("Single", Game.Calm);
        Engine.Step();
        Soldier player = Game.Player;
        Game.Press("Right");
        Engine.Step(10);
        // Ten steps right from -3 reach -2.5, and facing right shows as a negative x scale.
        Assert.Equal(-2.5f, player.transform.position.x, 3);
        Assert.True(player.transform.localScale.x < 0);
        Assert.Equal(98.5f, player.Stamina, 3);
        Game.Press("Stop", "Attack");
        Engine.Step();
        Assert.True(player.Attacked && SwordOn("Hit_Player"));
        Engine.Step(25);
        // Twenty-six steps after the press both the attack and its collider are over.
        Assert.False(player.Attacked || SwordOn("Hit_Player"));
        Game.Press("Grenade");
        GameObject grenade = GameObject.Find("Player_Grenade");
        // The grenade starts one unit above the Player with an x speed of 5.
        Assert.Equal(player.transform.position.y + 1, grenade.transform.position.y, 3);
        Assert.Equal(5f, grenade.GetComponent<Rigidbody2D>().velocity.x);
        // It bursts between 100 and 110 steps, Player_Grenade giving way to Player_Effect, which
        // is gone 50 steps later.
        Engine.Step(100);
        Assert.Null(GameObject.Find("Player_Effect"));
        Engine.Step(10);
        Assert.Null(GameObject.Find("Player_Grenade"));
        Assert.NotNull(GameObject.Find("Player_Effect"));
        Engine.Step(50);
        Assert.Null(GameObject.Find("Player_Effect"));
        Assert.Equal(player.Stamina, GameObject.Find("Player_Stamina").GetComponent<Slider>().value);
        Assert.Equal(player.Health, GameObject.Find("Player_Health").GetComponent<Slider>().value);
        float stamina = player.Stamina;
        Game.Press("Jump");
        Engine.Step(10);
        Assert.True(player.transform.position.y > 1.5f);
        // The jump takes 30, and the expected figure adds back 0.5 over the ten steps.
        Assert.Equal(stamina - 30 + 0.5f, player.Stamina, 3);
    }

    [Fact]
    public void Vitals_regenerate_and_death_shows_Lost_after_one_and_a_half_seconds()
    {
        Game.Open("Single", Game.Calm);
        Engine.Step();
        Soldier player = Game.Player;
        player.Health = 50;
        player.Stamina = 50;
        Engine.Step();
        // One step regains 0.05 health and 0.5 stamina.
        Assert.Equal(50.05f, player.Health, 3);
        Assert.Equal(50.5f, player.Stamina, 3);
        Animator animator = player.GetComponent<Animator>();
        player.Health -= 10;
        Engine.Step();
        Assert.True(animator.GetBool("Get_Damage"));
        player.Health = 0;
        Engine.Step();
        Assert.True(animator.GetBool("Dead"));
        // Death sets Dead, turns the collider off and gravity to 0; Lost shows between 70 and 80
        // steps, about 1.5 seconds, with Pause gone and time stopped.
        Assert.False(player.GetComponent<Collider2D>().enabled);
        Assert.Equal(0, player.GetComponent<Rigidbody2D>().gravityScale);
        Engine.Step(70);
        Assert.False(player.Lost.activeSelf);
        Engine.Step(10);
        Assert.True(player.Lost.activeSelf);
        Assert.Null(GameObject.Find("Pause"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Sword_takes_20_from_the_soldier_it_touches()
    {
        Game.Open("Single", Game.Calm);
        Game.Press("Right");
        // A hundred steps running bring the Player to the Bot; one swing takes 20 from the Bot and
        // nothing from the Player.
        Engine.Step(100);
        Game.Press("Stop", "Attack");
        Engine.Step(2);
        Assert.Equal(80f, Game.Bot.Health, 3);
        Assert.Equal(100f, Game.Player.Health, 3);
    }

    [Fact]
    public void Grenade_blast_hurts_and_pushes_each_Player_within_4_units()
    {
        Game.Open("Single", Game.Calm);
        Game.Press("Right", "Stop", "Grenade");
        // The grenade bursts between steps 99 and 101, taking 75 from the Bot and moving it, and
        // leaving the Player untouched.
        Engine.Step(99);
        Vector3 before = Game.Bot.transform.position;
        Assert.Equal(100f, Game.Bot.Health);
        Engine.Step(2);
        Assert.InRange(Game.Bot.Health, 25f, 25.1f);
        Assert.Equal(100f, Game.Player.Health);
        Assert.NotEqual(before, Game.Bot.transform.position);
    }

    [Fact]
    public void Bot_throws_then_closes_in_and_swings()
    {
        Game.Open("Single", typeof(Lazer), typeof(Saw));
        Soldier bot = Game.Bot, player = Game.Player;
        Engine.Step();
        // On its first step the bot throws and faces left, then holds at 3 for 20 steps before
        // closing in.
        Assert.NotNull(GameObject.Find("Bot_Grenade"));
        Assert.True(bot.Face_Left);
        Engine.Step(20);
        Assert.Equal(3f, bot.transform.position.x);
        Engine.Step(20);
        Assert.True(bot.transform.position.x < 3);
        bool hit = false;
        for (int i = 0; i < 300 && !hit; i++)
        {
            float health = player.Health;
            Engine.Step();
            // A hit is a drop of more than 19 in one step while the bot attacks with its sword
            // collider on.
            hit = health - player.Health > 19 && bot.Attacked && SwordOn("Hit_Bot");
        }
        Assert.True(hit);
        Assert.Equal(bot.Health, GameObject.Find("Bot_Health").GetComponent<Slider>().value);
    }
}
