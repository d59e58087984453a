using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Networked soldier. Only the local player's instance runs movement, health and stamina; on every
/// instance the command timers run and the sprite's scale sign is turned to the synced facing flag.
/// </summary>
public class SoldierNet : NetworkBehaviour{

    public string grenade_name, effect_name;
    private Animator Animator;
    private NetworkAnimator AnimN;
    private Rigidbody2D Rigidbody;
    private bool anim = false, gren = false, gren_2 = false, go_timer = false;
    public GameObject Lost;
    public GameObject Pause_Button;
    public float Speed = 0.05f, Vertical_Impulse = 7;
    public bool On_Ground = false, Attacked = false;
    [SyncVar]
    public bool Jump_Status;
    private bool Jump_Status_local = false;
    [SyncVar, Range(0, 100)]
    public float Stamina = 100;
    [SyncVar, Range(0, 100)]
    public float Health = 100;
    [SyncVar]
    public bool Face_Left = true;
    private bool Face_Left_local = true;
    public int Cooldown_1 = 25, Cooldown_2 = 200; // steps between hits and between grenades

    private float Y_1, Y_2, Y, Speed_Work, X_1, X_2, X;
    public GameObject grenade, effect;
    private GameObject my_effect, my_grenade;
    private float Timer, Timer_2 = 0, Timer_3 = 0; // for grenade and attack time

    // Start is called before the first frame update
    void Start(){
        Animator = GetComponent<Animator>();

        Rigidbody = GetComponent<Rigidbody2D>();

        // Resets a pause from Die (timeScale 0), so a reloaded scene runs again.
        Time.timeScale = 1;
        Pause_Button = GameObject.Find("Pause");

        AnimN = GetComponent<NetworkAnimator>();
    }

    // Update is called once per frame
    void FixedUpdate(){
        // A non-negative localScale.x counts as facing left, so the sprite art is expected to face
        // left at positive scale.
        Face_Left_local = Get_Flip(); // calls the get_flip function, every frame to find out where the sprite is now facing.
        if (Face_Left != Face_Left_local) { // if the local side values is different from what's currently what is it in sync var
            transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z); // turns the sprite, so the change happens
        }
        if (isLocalPlayer){ // so that players could control each player separately
            // Regeneration stops at 0, so a dead soldier never heals back. At 0.05 per tick, 50
            // ticks restore 2.5 health.
            if(Health < 100 && Health > 0)
                Health = Health + 0.05f;
            // X is the health change since the previous tick. Regeneration makes it positive, so
            // any negative X means damage larger than 0.05 landed this tick.
            X_1 = X_2;
            X_2 = Health;
            X = X_2 - X_1;

            // Movement is a fixed distance per physics tick, not scaled by time. At Speed 0.05
            // that is 0.05 units per tick.
            transform.Translate(Speed_Work, 0, 0);
            
            // Y is the vertical change since the previous tick. A negative value means falling.
            Y_1 = Y_2;
            Y_2 = transform.position.y;
            Y = Y_2 - Y_1; // to find down coordinates where we are moving right now

            if (X < 0 && Health > 0)
                AnimN.SetTrigger("Get_Damage");
            // Collider, gravity and velocity are all cleared so the body stays where it died while
            // the death animation plays.
            if (X < 0 && Health <= 0) {
                AnimN.SetTrigger("Dead");
                GetComponent<Collider2D>().enabled = false;
                GetComponent<Rigidbody2D>().gravityScale = 0;
                GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                go_timer = true;
                Stop();
            }
                
            if (go_timer)
                Timer_3 += Time.deltaTime;
            // Die runs once, 1.5 seconds after death, because go_timer is cleared here and Timer_3
            // never resets.
            if (Timer_3 >= 1.5) {
                Die();
                go_timer = false;
            }

            // Running costs 0.15 stamina per tick, so a full 100 lasts about 667 ticks. Resting on
            // the ground restores 0.5 per tick.
            if (Speed_Work != 0) {
                Stamina = Stamina - 0.15f;
                if (Stamina < 0) {
                    Stamina = 0;
                    Stop(); // stop for user, but can jump due to internal energy to overcome
                }
                Animator.SetBool("Run", true);
            } else {
                if (Stamina < 100 && On_Ground) // if not running, and while not in jump or falling, then stamina is increasing
                    Stamina = Stamina + 0.5f;
                Animator.SetBool("Run", false);
            }

            // Fall stays on after a jump until the body starts descending. Descending then clears
            // Jump_Status.
            if (Y < 0 || Jump_Status){ // if went altitude down (value is negative) or jumped
                Animator.SetBool("Fall", true);
                if (Y < 0)
                    Jump_Status = false;
            } else 
                Animator.SetBool("Fall", false);
        }
        // Commands run on the server's copy, which is no local player for a remote client, so
        // their grenade, attack and cooldown timers run on every instance.
        if (gren) {
            Timer += Time.deltaTime;
            // The grenade turns into the effect at 2.1 seconds. The effect is removed at 3.1
            // seconds, which also allows a new grenade.
            if (Timer >= 2.1 && gren_2) {
                gren_2 = false;
                my_effect = Instantiate(effect, my_grenade.GetComponent<Transform>().position, my_grenade.GetComponent<Transform>().rotation);
                my_effect.name = effect_name;
                Destroy(my_grenade);
            }
            if (Timer >= 3.1) {
                gren = false;
                Destroy(my_effect);
                Timer = 0;
            }
        }
        if (Attacked) {
            Timer_2 += Time.deltaTime;
            if (Timer_2 >= 0.5) {
                Attacked = false;
                Timer_2 = 0;
            }
        }

        // Cooldowns count ticks. The attack and grenade commands require them to be exactly
        // full, so the ceilings here must match those checks.
        if (Cooldown_1 < 25)
            Cooldown_1++;
        if (Cooldown_2 < 200)
            Cooldown_2++;
    }

    private void OnCollisionEnter2D (Collision2D collision){
        if (collision.gameObject.tag == "Grounded") // if stands on something
            On_Ground = true; // only while On_Ground is true can jump
    }
    private void OnCollisionExit2D(Collision2D collision) // he went down from that
    {
        if (collision.gameObject.tag == "Grounded")
            On_Ground = false;
    }

    private bool Get_Flip() {
        if (transform.localScale.x >= 0) {
            return true;
        } else return false;
    }
    /// <summary>
    /// Flips the synced flag and the local copy together, so the next FixedUpdate comparison sees
    /// no mismatch.
    /// </summary>
    public void Flip()
    {
        Face_Left = !Face_Left;
        Face_Left_local = Face_Left;
        transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
    }

    public void Stop(){
        Speed_Work = 0;
    }

    public void Left()
    {
        if (Health > 0) {
            Speed_Work = -Speed;
            if (!Face_Left) // can turn back to left face side if only it was facing right.
                Flip();
        }
    }
    public void Right()
    {
        if (Health > 0) {
            Speed_Work = Speed;
            if (Face_Left)
                Flip(); // no need to have a flip status here, because IF will be not correct in this case.
        }
    }

    /// <summary>
    /// Costs 30 stamina. On_Ground depends on contact with a "Grounded"-tagged collider.
    /// </summary>
    public void Jump(){ // just push him up; if he's in on flight, than it will not jump again
        if (On_Ground && Stamina >= 30 && Health > 0) {
            Jump_Status = true;
            Stamina = Stamina - 30;
            Rigidbody.AddForce(new Vector2(0, Vertical_Impulse), ForceMode2D.Impulse);
            AnimN.SetTrigger("Jump");
        }

    }

    /// <summary>
    /// Runs on the server, so stamina and cooldown changes there propagate through the SyncVars.
    /// </summary>
    [Command]
    public void CmdAttack() {
        if (Stamina >= 20 && Cooldown_1 == 25 && Health > 0) {
            Attacked = true;
            Cooldown_1 = 0;
            Stamina = Stamina - 20;
            AnimN.SetTrigger("Hit");
        }
    }
    [Command]
    public void CmdGrenade() {
        // !gren permits only one live grenade per soldier.
        if (Stamina >= 50 && Cooldown_2 == 200 && !gren && Health > 0) {
            gren_2 = gren = true;
            Cooldown_2 = 0;
            Stamina = Stamina - 50;

            Vector3 gren_pos = transform.position;
            // Spawns one unit above the soldier so the grenade does not start inside its collider.
            gren_pos.y++;
            my_grenade = Instantiate(grenade, gren_pos, Quaternion.identity);
            NetworkServer.Spawn(my_grenade);
            my_grenade.name = grenade_name;

            // The impulse is applied after spawning, on the server copy only.
            if (Face_Left)
                my_grenade.GetComponent<Rigidbody2D>().AddForce(new Vector2(-5, 5), ForceMode2D.Impulse);
            else
                my_grenade.GetComponent<Rigidbody2D>().AddForce(new Vector2(5, 5), ForceMode2D.Impulse);
        }

    }

    /// <summary>
    /// Freezes the whole game, which also stops FixedUpdate for everyone on this client.
    /// </summary>
    public void Die() {
        Lost.SetActive(true);
        Pause_Button.SetActive(false);
        Time.timeScale = 0;
    }

}
