/*
 * Checks the limits that the other tests' figures rest on: stamina and cooldown thresholds, the
 * ground and death rules, the saw's allowed legs, how long laser phases last, and when the bot
 * dodges or rests. Thresholds are probed just under and at their value, and random routes run
 * under several seeds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class Rules
{
    [Fact]
    public void Actions_refuse_without_stamina_ground_cooldown_or_with_a_live_grenade()
    {
        Game.Open("Single", Game.Calm);
        Engine.Step();
        Soldier player = Game.Player;
        // Each action is tried just under its stamina threshold, 19.9 for an attack, 29.9 for a
        // jump and 49.9 for a grenade, then again with full stamina but a blocking cooldown or no
        // ground.
        player.Stamina = 19.9f;
        Game.Press("Attack");
        player.Stamina = 100;
        player.Cooldown_1 = 24;
        Game.Press("Attack");
        Assert.False(player.Attacked);

        player.Stamina = 29.9f;
        Game.Press("Jump");
        player.Stamina = 100;
        player.On_Ground = false;
        Game.Press("Jump");
        Engine.Step(5);
        // Still at y 1 after five steps means neither jump left the ground.
        Assert.Equal(1f, player.transform.position.y, 3);

        player.Stamina = 49.9f;
        Game.Press("Grenade");
        player.Stamina = 100;
        // Cooldown_2 at 199 still refuses; at 200 a grenade goes, and a second throw with cooldown
        // and stamina reset must be refused while the first lives, leaving one Grenade.
        player.Cooldown_2 = 199;
        Game.Press("Grenade");
        Assert.Null(GameObject.Find("Player_Grenade"));
        player.Cooldown_2 = 200;
        Game.Press("Grenade");
        player.Cooldown_2 = 200;
        player.Stamina = 100;
        Game.Press("Grenade");
        Assert.Single(Object.FindObjectsOfType(typeof(Grenade)));
    }

    [Fact]
    public void Running_stops_at_no_stamina_and_the_dead_neither_heal_nor_move()
    {
        Game.Open("Single", Game.Calm);
        Soldier player = Game.Player;
        player.Stamina = 0.2f;
        Game.Press("Right");
        Engine.Step(10);
        // With 0.2 stamina the Player gets only 0.1 from -3, two steps of 0.05, before stopping.
        Assert.Equal(-2.9f, player.transform.position.x, 3);

        // Below zero health the Player neither regains health over twenty steps nor moves on Left.
        player.Health = -1;
        Engine.Step(10);
        Game.Press("Left");
        Engine.Step(10);
        Assert.Equal(-1f, player.Health);
        Assert.Equal(-2.9f, player.transform.position.x, 3);
    }

    [Fact]
    public void Wall_costs_nothing_when_met_in_the_air()
    {
        Game.Open("Single", Game.Calm);
        // Jumping after standing at the wall makes the Left press meet it in the air, so health
        // stays at 100.
        Game.Player.transform.position = new Vector3(-11.2f, 1, 0);
        Engine.Step(20);
        Game.Press("Jump");
        Engine.Step(5);
        Game.Press("Left");
        Engine.Step(10);
        Assert.Equal(100f, Game.Player.Health);
    }

    [Fact]
    public void Saw_only_takes_the_legs_its_comment_lists()
    {
        // Unordered pairs of junction numbers; every leg the saw rides must be one of them.
        var legs = new HashSet<string> { "12", "14", "15", "23", "25", "26", "36", "37", "45", "56", "67" };
        for (int seed = 1; seed <= 3; seed++)
        {
            Random.InitState(seed);
            Game.Open("Single", typeof(Soldier_Bot), typeof(Lazer), typeof(Soldier));
            Transform saw = GameObject.Find("Saw").transform;
            var path = new List<int> { 1 };
            for (int i = 0; i < 4000; i++)
            {
                Engine.Step();
                // 0 means the saw is between junctions; a repeat of the last junction is skipped,
                // so path holds one entry per arrival.
                int at = Enumerable.Range(1, 7).FirstOrDefault(j => GameObject.Find("Switch_" + j).transform.position == saw.position);
                if (at != 0 && at != path.Last())
                    path.Add(at);
            }
            // Each seed must give more than ten arrivals in 4000 steps (80 seconds).
            Assert.True(path.Count > 10);
            for (int i = 1; i < path.Count; i++)
                Assert.Contains(string.Concat(new[] { path[i - 1], path[i] }.OrderBy(j => j)), legs);
        }
    }

    [Fact]
    public void Laser_phases_last_5_to_10_seconds()
    {
        Random.InitState(11);
        Game.Open("Single", typeof(Soldier_Bot), typeof(Saw), typeof(Soldier));
        LineRenderer beam = GameObject.Find("Lazer").GetComponent<LineRenderer>();
        var toggles = new List<int>();
        for (int i = 0; i < 3000; i++)
        {
            bool on = beam.enabled;
            Engine.Step();
            // Step 0 is recorded so the first phase has a start to measure from.
            if (beam.enabled != on || i == 0)
                toggles.Add(i);
        }
        Assert.True(toggles.Count > 4);
        for (int i = 1; i < toggles.Count; i++)
            Assert.InRange((toggles[i] - toggles[i - 1]) * 0.02f, 5, 10.1f);
    }

    [Fact]
    public void Bot_steps_away_from_a_player_grenade_only_8_to_9_units_off()
    {
        // Offsets on both sides of the grenade; only at 8.5 units must the bot step further away
        // within three steps.
        foreach (float offset in new[] { 7.5f, 8.5f, 9.5f, -7.5f, -8.5f, -9.5f })
        {
            Game.Open("Single", typeof(Lazer), typeof(Saw));
            Game.Press("Right", "Stop", "Grenade");
            Soldier bot = Game.Bot;
            bot.Stamina = 40;
            float x = GameObject.Find("Player_Grenade").transform.position.x + offset;
            bot.transform.position = new Vector3(x, 1, 0);
            Engine.Step(3);
            // away is true when the bot has moved further out on the side it was put.
            bool away = System.Math.Sign(bot.transform.position.x - x) == System.Math.Sign(offset);
            Assert.Equal(System.Math.Abs(offset) == 8.5f, away);
        }
    }

    [Fact]
    public void Bot_rests_on_low_stamina_until_it_is_full()
    {
        Game.Open("Single", typeof(Lazer), typeof(Saw));
        Soldier bot = Game.Bot;
        // At 0.5 a step, 24 stamina reaches 100 after 152 steps, between the check at 150 steps,
        // where the bot must not have moved, and the one at 160, where it must have gone left.
        bot.Stamina = 24;
        bot.transform.position = new Vector3(7.4f, 1, 0);
        Engine.Step(150);
        Assert.Equal(7.4f, bot.transform.position.x, 3);
        Engine.Step(10);
        Assert.True(bot.transform.position.x < 7.4f);
    }
}
