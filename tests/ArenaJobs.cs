/*
 * Drives the Single arena and the Lobby match through the Game helper and Engine.Step, then checks
 * positions, health and animator flags against worked figures. Each test opens its scene afresh,
 * turns off the scripts it does not watch, and seeds Random where a hazard's timing or route is
 * random. Expected health is built from per-step rates at 0.02 seconds a step, with a living
 * soldier regaining 0.05 a step, so 100 - 10 * 1.5 + 9 * 0.05 reads as ten damaging steps and nine
 * healing ones.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

/// <summary>
/// Jobs 14 to 20: the arena's hazards and the network match.
/// </summary>
public class ArenaJobs
{
    /// <summary>
    /// Height 1 is where these tests expect a soldier standing on the ground, as the failed-jump
    /// check in Rules reads it.
    /// </summary>
    static void Place(Soldier soldier, float x) => soldier.transform.position = new Vector3(x, 1, 0);

    [Fact]
    public void Floors_take_health_each_step_and_walls_once_per_contact()
    {
        Game.Open("Single", Game.Calm);
        Place(Game.Player, -9);
        Place(Game.Bot, 9);
        Engine.Step(11);
        // The Player at -9 loses 1.5 on ten of the eleven steps and the Bot at 9 only 0.2, each
        // healing 0.05 on nine: 100 - 15 + 0.45 = 85.45 and 100 - 2 + 0.45 = 98.45.
        Assert.Equal(100 - 10 * 1.5f + 9 * 0.05f, Game.Player.Health, 3);
        Assert.Equal(100 - 10 * 0.2f + 9 * 0.05f, Game.Bot.Health, 3);
        Place(Game.Player, -11.2f);
        Engine.Step(20);
        float health = Game.Player.Health;
        Game.Press("Left");
        Engine.Step(10);
        // Ten steps pushing Left from -11.2 must cost 30 only once, with ten steps of 0.05 healing
        // on top of the health read before the press.
        Assert.Equal(health - 30 + 10 * 0.05f, Game.Player.Health, 3);
    }

    [Fact]
    public void Saw_takes_a_leg_turns_the_arrow_back_and_cuts()
    {
        // A fixed seed makes the saw's random choice of route the same on every run.
        Random.InitState(7);
        Game.Open("Single", typeof(Soldier_Bot), typeof(Lazer));
        Transform saw = GameObject.Find("Saw").transform, from = GameObject.Find("Switch_1").transform;
        Transform[] junctions = Enumerable.Range(1, 7).Select(i => GameObject.Find("Switch_" + i).transform).ToArray();
        Transform at = null;
        // Up to 600 steps (12 seconds) for the saw to sit on a junction other than Switch_1;
        // Vector3 == matches within 1e-5, so arriving by small steps still counts.
        for (int i = 0; i < 600 && at == null; i++)
        {
            Engine.Step();
            at = junctions.FirstOrDefault(j => j != from && j.position == saw.position);
        }
        // These are the junctions that the legs 12, 14 and 15 in Rules allow from Switch_1.
        Assert.Contains(at.name, new[] { "Switch_2", "Switch_4", "Switch_5" });
        // The junction's right axis must point back along the unit vector towards Switch_1, within
        // 0.1.
        Assert.True((at.right - (from.position - at.position).normalized).magnitude < 0.1f);
        // Waits for the saw to rest on a junction at height 1, so a Player put at the same x
        // stands where it passes.
        while (saw.position.y != 1 || !junctions.Any(j => j.position == saw.position))
            Engine.Step();
        Place(Game.Player, saw.position.x);
        Engine.Step(10);
        // Nine cuts of 1.5 and eight heals of 0.05: 100 - 13.5 + 0.4 = 86.9.
        Assert.Equal(100 - 9 * 1.5f + 8 * 0.05f, Game.Player.Health, 3);
    }

    [Fact]
    public void Laser_wanders_draws_its_beam_and_burns_a_Player_under_it()
    {
        Game.Open("Single", typeof(Soldier_Bot), typeof(Saw));
        Transform lazer = GameObject.Find("Lazer").transform;
        Engine.Step();
        float x = lazer.position.x;
        Engine.Step();
        // One step moves the laser 0.02 along x, so 1 unit a second at 0.02 seconds a step.
        Assert.Equal(0.02f, System.Math.Abs(lazer.position.x - x), 4);
        Place(Game.Player, lazer.position.x);
        Engine.Step();
        // A single step under the beam takes the Player from 100 to 95.
        Assert.Equal(95f, Game.Player.Health, 3);
        Assert.Equal(2f, lazer.GetComponent<LineRenderer>().GetPosition(1).y, 3);
        Vector3 start = GameObject.Find("Beam").GetComponent<LineRenderer>().GetPosition(0);
        Assert.Equal(new Vector3(lazer.position.x, lazer.position.y - 1, 0), start);
        // Over 2000 steps (40 seconds) the wandering laser must stay between -8.5 and 6.55.
        for (int i = 0; i < 2000; i++)
        {
            Engine.Step();
            Assert.InRange(lazer.position.x, -8.5f, 6.55f);
        }
    }

    [Fact]
    public void Conveyor_moves_what_touches_it()
    {
        Game.Open("Single", Game.Calm);
        Place(Game.Player, -6);
        Engine.Step(11);
        // Ten of the eleven steps carry the Player 0.04 each: -6 + 0.4 = -5.6.
        Assert.Equal(-6 + 10 * 0.04f, Game.Player.transform.position.x, 3);
    }

    [Fact]
    public void Hatch_cycles_and_returns_when_a_Player_touches_it()
    {
        Random.InitState(3);
        Game.Open("Single", Game.Calm);
        Luke luke = Game.Get<Luke>();
        Animator animator = luke.GetComponent<Animator>();
        int left = 0, right = 0;
        // left keeps the first step on which the Left flag is set; right is set only while Right
        // is true, so the loop ends on the first such step.
        for (int i = 1; right == 0; i++)
        {
            Engine.Step();
            left = left == 0 && animator.GetBool("Left") ? i : left;
            right = animator.GetBool("Right") ? i : 0;
        }
        // Steps times 0.02 give seconds: the hatch goes Left after 4 to 6 seconds and Right 1 to 3
        // seconds after that.
        Assert.InRange(left * 0.02f, 4, 6.05f);
        Assert.InRange((right - left) * 0.02f, 1, 3.05f);
        Assert.True(GameObject.Find("Luke_Stop").GetComponent<BoxCollider2D>().enabled);
        // Running the Player into the hatch must set go_back and stop its animator within 45
        // steps.
        Game.Press("Right");
        Engine.Step(45);
        Assert.True(luke.go_back);
        Assert.False(animator.enabled);
        Game.Press("Stop");
        Engine.Step(55);
        // After Stop and 55 more steps the hatch is back at its start, with Flex set and the
        // animator on again.
        Assert.Equal(new Vector3(0, 8, 0), luke.transform.position);
        Assert.True(animator.GetBool("Flex") && animator.enabled);

        // Sixty direct calls from one unit above must land exactly on the target within Vector3's
        // 1e-5 and leave both Status flags false.
        luke.transform.position = new Vector3(0, 9, 0);
        for (int i = 0; i < 60; i++)
            luke.GetComponent<Move>().MoveTowardsTarget(new Vector3(0, 8, 0));
        Assert.Equal(new Vector3(0, 8, 0), luke.transform.position);
        Assert.False(luke.Status || luke.Status2);
    }

    [Fact]
    public void Boxes_drop_are_pushed_once_and_destroyed()
    {
        Random.InitState(5);
        Game.Open("Single", Game.Calm);
        int step = 0;
        GameObject box = null;
        while (box == null)
        {
            Engine.Step();
            step++;
            box = Enumerable.Range(1, 5).Select(i => GameObject.Find("Box_" + i)).FirstOrDefault(b => b != null);
        }
        // The first of Box_1 to Box_5 must appear after 1 to 5 seconds.
        Assert.InRange(step * 0.02f, 1, 5.05f);
        // 140 steps (2.8 seconds) later the box must have been pushed and be past x 14; five steps
        // after that it must no longer be among the Box objects.
        Engine.Step(140);
        Assert.True(box.GetComponent<Box>().Status);
        Assert.True(box.transform.position.x > 14);
        Engine.Step(5);
        Assert.DoesNotContain(box, Object.FindObjectsOfType(typeof(Box)).Select(b => ((Box)b).gameObject));
    }

    [Fact]
    public void Network_match_steers_the_local_player_only()
    {
        // Player_1 is the local player that the buttons steer; Player_2 stands for the remote one.
        Game.Open("Lobby");
        SoldierNet local = Game.Get<SoldierNet>("Player_1"), other = Game.Get<SoldierNet>("Player_2");
        Engine.Step();
        Game.Press("Right");
        Engine.Step(10);
        // Ten steps of Right put the local player at -2.95 facing right, while Player_2 stays at 3
        // facing left.
        Assert.Equal(-2.95f, local.transform.position.x, 3);
        Assert.False(local.Face_Left);
        Assert.Equal(3f, other.transform.position.x, 3);
        Assert.True(other.Face_Left);
        Game.Press("Attack");
        Assert.True(local.Attacked);
        Engine.Step(30);
        Game.Press("Grenade");
        Assert.NotNull(GameObject.Find("Player_1_Grenade"));
        Engine.Step(110);
        // The blast must leave Player_2 between 25 and 26, the same 75 loss that the Single
        // grenade test expects.
        Assert.InRange(other.Health, 25, 26);
        Game.Press("Jump");
        Engine.Step(5);
        Assert.True(local.transform.position.y > 1.5f);
        // The host's copy of the remote player: the facing that the server pushes, and its commands.
        other.Face_Left = false;
        Engine.Step(2);
        // Two steps after the facing is pushed, the remote copy shows it as a negative x scale,
        // the same sign a right-facing Player has in SoldierJobs.
        Assert.True(other.transform.localScale.x < 0);
        other.CmdAttack();
        Engine.Step(30);
        // Thirty steps end the first attack; the second CmdAttack must leave the remote player at
        // 60 stamina.
        Assert.False(other.Attacked);
        other.CmdAttack();
        Assert.Equal(60f, other.Stamina, 3);
        other.CmdGrenade();
        Engine.Step(160);
        // After 160 steps (3.2 seconds) both the remote player's grenade and its effect must be
        // gone.
        Assert.Null(GameObject.Find("Player_2_Grenade"));
        Assert.Null(GameObject.Find("Player_2_Effect"));
    }
}
