/*
 * Runs one fighter on fixed physics ticks. Left, Right, Stop, Jump, Attack and Grenade set its
 * intent, and FixedUpdate moves it, spends and refills stamina, advances cooldowns, regenerates
 * health and turns health drops into damage or death animations. Soldier_Player and Soldier_Bot
 * read its public state. A death disables collision, and 1.5 s later Die shows Lost and freezes
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

public class Soldier : MonoBehaviour
{
    public float Speed;
    public string grenade_name;
    public string effect_name;
    public GameObject grenade;
    public GameObject effect;
    Animator Animator;
    Rigidbody2D Rigidbody;
    GameObject my_effect;
    GameObject my_grenade;
    float Timer;
    float Timer_2;
    float Timer_3;
    bool anim = false;
    bool gren = false;
    bool gren_2 = false;
    bool go_timer = false;
    bool gr = false;
    public GameObject Lost;
    public GameObject Pause_Button;
    public bool On_Ground;
    public bool Attacked;
    public bool Jump_Status;
    public float Vertical_Impulse = 7f;
    public bool Face_Left = true;
    float Y_1;
    float Y_2;
    float Y;
    float Speed_Work;
    [Range(0f, 100f)]
    public float Stamina = 100;
    [Range(0f, 100f)]
    public float Health = 100;
    float X_1;
    float X_2;
    float X;
    /// <summary>
    /// Cooldowns count fixed ticks, not seconds: at Unity's default 0.02 s step, 25 ticks is 0.5 s
    /// and 200 ticks is 4 s. The actions need the exact full value.
    /// </summary>
    public int Cooldown_1 = 25;
    public int Cooldown_2 = 200;

    // Start is called before the first frame update
    void Start()
    {
        Animator = GetComponent<Animator>();
        Rigidbody = GetComponent<Rigidbody2D>();
        // Restores normal time, because Die sets timeScale to 0 and that global setting outlives a
        // scene reload.
        Time.timeScale = 1;
        Pause_Button = GameObject.Find("Pause");
    }

    void FixedUpdate()
    {
        //жизнь и смерть////////////

        if (Health < 100 && Health > 0)
        {
            Health += 0.05f;
        }
        // X is the change in Health since the previous tick, including this tick's +0.05
        // regeneration. For example, a 20-point hit from 60 gives 40.05 - 60 = -19.95, which reads
        // as damage.
        X_1 = X_2;
        X_2 = Health;
        X = X_2 - X_1;

        transform.Translate(Speed_Work, 0, 0);

        Y_1 = Y_2;
        Y_2 = transform.position.y;
        Y = Y_2 - Y_1;

        if (X < 0 && Health > 0)
        {
            Animator.SetTrigger("Get_Damage");
        }
        // Runs on the tick the killing drop lands. A dead soldier no longer regenerates, so X
        // stays 0 and this block does not repeat without further damage.
        if (X < 0 && Health <= 0)
        {
            Animator.SetTrigger("Dead");
            GetComponent<Collider2D>().enabled = false;
            GetComponent<Rigidbody2D>().gravityScale = 0;
            GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            go_timer = true;
            Stop();
        }
        if (go_timer == true)
        {
            Timer_3 += Time.deltaTime;
        }
        // Die is reached 1.5 s after death; it sets timeScale to 0, which halts further
        // FixedUpdate calls.
        if (Timer_3 >= 1.5)
        {
            Die();
            go_timer = false;
        }
        //жизнь и смерть////////////
        if (gren == true)
        {
            Timer += Time.deltaTime;

            // Each throw follows a timeline: at 2.1 s the thrown object becomes the effect at its
            // position, and at 3.1 s the effect is removed and gren clears.
            if (Timer >= 2.1 && gren_2 == true)
            {
                gren_2 = false;
                my_effect = Instantiate(effect, my_grenade.GetComponent<Transform>().position, my_grenade.GetComponent<Transform>().rotation);
                my_effect.name = effect_name;

                Destroy(my_grenade);
            }
            if (Timer >= 3.1)
            {
                gren = false;
                Destroy(my_effect);
                Timer = 0;
            }
        }
        if (Attacked == true)
        {
            Timer_2 += Time.deltaTime;
            if (Timer_2 >= 0.5)
            {
                Attacked = false;
                Timer_2 = 0;
            }
        }
        if (Speed_Work != 0)//Установка стамины и анимации бега
        {
            // Running drains 0.15 per tick, so a full bar lasts about 667 ticks (13.3 s at 0.02
            // s); at zero the value clamps and the run stops.
            Stamina -= 0.15f;
            if (Stamina < 0)
            {
                Stamina = 0;
                Stop();
            }
            Animator.SetBool("Run", true);
        }
        else
        {
            if (Stamina < 100 && On_Ground == true)//Восстановление стамины
            {
                // Refill happens only while idle and grounded, at 0.5 per tick, so going from
                // empty to full takes 200 ticks.
                Stamina += 0.5f;
            }
            Animator.SetBool("Run", false);
        }
        if (Cooldown_1 < 25)//КД удара мечом
        {
            Cooldown_1 += 1;
        }
        if (Cooldown_2 < 200)//КД гранаты
        {
            Cooldown_2 += 1;
        }
        // Jump_Status keeps Fall on from the jump until the body starts descending; after that, Y
        // < 0 alone holds it.
        if (Y < 0 || Jump_Status == true)//Проверка анимации прыжка
        {
            Animator.SetBool("Fall", true);
            if (Y < 0)
            {
                Jump_Status = false;
            }
        }
        else
        {
            Animator.SetBool("Fall", false);
        }
    }

    /// <summary>
    /// gr tracks a second Grounded contact: touching another one while already grounded sets it, so
    /// leaving one of two overlapping pieces keeps On_Ground true.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Grounded")
        {
            if (On_Ground == true)
            {
                gr = true;
            }
            else
            {
                On_Ground = true;
                gr = false;
            }
        }
    }
    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Grounded")
        {
            if (gr == false)
            {
                On_Ground = false;
            }
            else
            {
                gr = false;
            }

        }

    }
    public void Flip()//Метод флипа спрайта
    {
        Face_Left = !Face_Left;
        transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);

    }

    public void Stop()//Метод остановки
    {
        Speed_Work = 0;

    }

    public void Left()//Бег влево
    {
        if (Health > 0)
        {
            Speed_Work = -Speed;
            if (Face_Left == false)
            {
                Flip();
            }
        }
    }

    public void Right()//Бег вправо
    {
        if (Health > 0)
        {
            Speed_Work = Speed;
            if (Face_Left == true)
            {
                Flip();
            }
        }
    }

    public void Jump()//Метод прыжка
    {

        if (On_Ground == true && Stamina >= 30 && Health > 0)
        {
            Stamina -= 30;
            Jump_Status = true;
            Rigidbody.AddForce(new Vector2(0, Vertical_Impulse), ForceMode2D.Impulse);
            Animator.SetTrigger("Jump");
        }
    }

    public void Attack()//Метод атаки
    {
        if (Stamina >= 20 && Cooldown_1 == 25 && Health > 0)
        {
            Attacked = true;
            Cooldown_1 = 0;
            Stamina -= 20;
            Animator.SetTrigger("Hit");
        }
    }

    public void Grenade()//Метод броска гранаты
    {
        // gren blocks a new throw until the previous effect is cleaned up, so my_grenade refers to
        // only one live grenade at a time.
        if (Stamina >= 50 && Cooldown_2 == 200 && gren == false && Health > 0)
        {
            gren_2 = true;
            gren = true;
            Cooldown_2 = 0;
            Stamina -= 50;
            Vector3 Temp = transform.position;
            Temp.y += 1f;

            my_grenade = Instantiate(grenade, Temp, Quaternion.identity);
            my_grenade.name = grenade_name;
            // The grenade spawns 1 unit above the soldier and gets an impulse of 5 toward the
            // facing side and 5 upward.
            if (Face_Left == true)
            {
                my_grenade.GetComponent<Rigidbody2D>().AddForce(new Vector2(-5, 5f), ForceMode2D.Impulse);
            }
            else
            {
                my_grenade.GetComponent<Rigidbody2D>().AddForce(new Vector2(5, 5f), ForceMode2D.Impulse);
            }
        }
    }

    public void Die()
    {
        Lost.SetActive(true);
        Pause_Button.SetActive(false);
        Time.timeScale = 0;
    }
}
