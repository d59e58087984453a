/*
 * Steers a Soldier as an opponent on each fixed tick. It reads the object named Soldier_Player,
 * mirrors its own health and stamina to sliders, and chooses among dodging a Player_Grenade,
 * throwing its own grenade, standing to attack and chasing. Left_Status and Right_Status gate the
 * chase; dodges, throws, exhaustion and the player's death clear them, and timers, arrival or full
 * stamina restore them. The Hit_Bot sword collider follows Soldier.Attacked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Soldier_Bot : MonoBehaviour
{
    public Slider Stamina;
    public Slider Health;
    float Attack_Radius = 1;
    bool Attack_Status_1 = true;
    bool Attack_Status_2 = true;
    bool Right_Status = true;
    bool Left_Status = true;
    bool Stop_Status = true;
    GameObject Sword;
    Vector3 Player_Coordinates;
    Vector3 Grenade_Coordinates;
    Soldier Soldier;
    float Direction;
    float Timer;
    float Player_Health;
    bool stat_1 = true;
    bool stat_2 = true;
    bool Status_Grenade = false;
    bool Status_Grenade_Move = false;
    bool attacked = false;

    // Start is called before the first frame update
    void Start()
    {
        Soldier = GetComponent<Soldier>();
        Sword = GameObject.Find("Hit_Bot").gameObject;
        Sword.GetComponent<PolygonCollider2D>().enabled = false;
    }

    void FixedUpdate()
    {
        Health.value = GetComponent<Soldier>().Health;
        Stamina.value = GetComponent<Soldier>().Stamina;
        Player_Coordinates = GameObject.Find("Soldier_Player").gameObject.GetComponent<Transform>().position;
        Player_Health = GameObject.Find("Soldier_Player").gameObject.GetComponent<Soldier>().Health;
        // The stat flags make the collider change only when Attacked changes, so it is written
        // once at the start of a swing and once at its end.
        if(Soldier.Attacked && stat_1)
        {
            Sword.GetComponent<PolygonCollider2D>().enabled = true;
            stat_1 = false;
            stat_2 = true;
        }
        if (!Soldier.Attacked && stat_2)
        {
            Sword.GetComponent<PolygonCollider2D>().enabled = false;
            stat_2 = false;
            stat_1 = true;
        }
        if (Player_Health <= 0)
        {
            Right_Status = false;
            Left_Status = false;
        }
        // With the player's grenade 8 to 9 units to one side (for example 8.5 to the right), the
        // bot runs the other way and clears both chase flags. Status_Grenade_Move keeps this from
        // repeating.
        if (Status_Grenade == false && GameObject.Find("Player_Grenade") != null)
        {
            Grenade_Coordinates = GameObject.Find("Player_Grenade").gameObject.GetComponent<Transform>().position;
            if (Grenade_Coordinates.x - gameObject.transform.position.x > 8)
            {
                if (Grenade_Coordinates.x - gameObject.transform.position.x < 9 && Status_Grenade_Move == false)
                {
                    Soldier.Left();
                    Right_Status = false;
                    Left_Status = false;
                    Status_Grenade_Move = true;
                }
            }
            if (Grenade_Coordinates.x - gameObject.transform.position.x < -8)
            {
                if (Grenade_Coordinates.x - gameObject.transform.position.x > -9 && Status_Grenade_Move == false)
                {
                    Soldier.Right();
                    Right_Status = false;
                    Left_Status = false;
                    Status_Grenade_Move = true;
                }
            }
        }
        // Once the grenade object no longer exists, the dodge ends, the bot stops and chasing is
        // allowed again.
        if (GameObject.Find("Player_Grenade") == null && Status_Grenade_Move == true)
        {
            Status_Grenade_Move = false;
            Soldier.Stop();
            Right_Status = true;
            Left_Status = true;
        }
        if (Player_Health > 0)
        {
            // The throw range is more than 4 and less than 10 units horizontally, and a throw
            // needs 50 stamina and a full grenade cooldown. The two flip checks first turn the bot
            // toward the player.
            if (Math.Abs(transform.position.x - Player_Coordinates.x)>4f && (Soldier.Stamina >= 50))
            {
                if (Math.Abs(transform.position.x - Player_Coordinates.x) < 10 && Soldier.Cooldown_2 == 200 && Soldier.Stamina >= 50)
                {
                    if (Soldier.Face_Left == true && Player_Coordinates.x - transform.position.x > 0)
                    {
                        Soldier.Flip();
                    }
                    if (Soldier.Face_Left == false)
                    {
                        if (transform.position.x - Player_Coordinates.x> 0)
                            Soldier.Flip();
                    }
                    Soldier.Grenade();
                    Soldier.Stop();
                    Left_Status = false;
                    Right_Status = false;
                    attacked = true;
                }
            }
        }
        // After a throw, chasing stays locked for 0.5 s.
        if (attacked == true)
        {
            Timer += Time.deltaTime;
        }
        if (Timer >= 0.5)
        {
            Left_Status = true;
            Right_Status = true;
            Timer = 0;
            attacked = false;
        }

        // Атака баз перемещения =)
        if (Soldier.Attacked && Attack_Status_1)
        {
            Sword.GetComponent<PolygonCollider2D>().enabled = true;
            Attack_Status_1 = false;
            Attack_Status_2 = true;
        }
        if (!Soldier.Attacked && Attack_Status_2)
        {
            Sword.GetComponent<PolygonCollider2D>().enabled = false;
            Attack_Status_2 = false;
            Attack_Status_1 = true;
        }

        //Задрание перемещения
        if (Soldier.Stamina == 0 || (Soldier.Stamina < 25 && Math.Abs(transform.position.x - Player_Coordinates.x) > Attack_Radius))
        {
            // The bot halts when stamina is at 0, or under 25 while out of reach. Soldier refills
            // stamina only while idle and grounded, and the flags come back at 100; from 24 that
            // takes 152 ticks.
            Soldier.Stop();
            Left_Status = false;
            Right_Status = false;
        }
        //Возвращаем движение
        if (Soldier.Stamina >= 100)
        {
            Left_Status = true;
            Right_Status = true;
        }

        //Основное движение
        if (Math.Abs(transform.position.x - Player_Coordinates.x) <= Attack_Radius && Player_Health > 0)
        {
            // On first arrival within 1 unit, the bot stops and records which side the player is
            // on. Stop_Status is set again only after the player leaves that range.
            if (Stop_Status == true)
            {
                Soldier.Stop();
                Left_Status = true;
                Right_Status = true;
                Stop_Status = false;
                Direction = transform.position.x - Player_Coordinates.x;
            }
            // If the player crosses to the other side, the sign of Direction no longer matches and
            // the bot flips to keep facing them. For example, Direction 0.5 becoming -0.3 triggers
            // a flip.
            if ((Direction < 0 && transform.position.x - Player_Coordinates.x > 0) ||
                (Direction > 0 && transform.position.x - Player_Coordinates.x < 0))
            {
                Direction = transform.position.x - Player_Coordinates.x;
                Soldier.Flip();
            }
            // Attack is called on every tick in range; Soldier.Attack itself checks for 20 stamina
            // and the 25-tick cooldown.
            Soldier.Attack();
        }
        else if (Player_Health > 0)
        {
            // Closes on the player while that side is allowed, and stops again on arrival.
            Stop_Status = true;
            if (Player_Coordinates.x > transform.position.x && Right_Status)
                Soldier.Right();
            if (Player_Coordinates.x < transform.position.x && Left_Status)
                Soldier.Left();
        }
    }
}
