/*
 * Ties the player's Soldier to its UI. The Hit_Player sword collider is on only while
 * Soldier.Attacked is true, and the health and stamina sliders copy the Soldier values every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Soldier_Player : MonoBehaviour
{
    public Slider StaminaSlider;
    public Slider HelthSlider;
    bool stat_1 = true;
    bool stat_2 = true;
    GameObject sword;
    Soldier Soldier;

    // Start is called before the first frame update
    void Start()
    {
        sword = GameObject.Find("Hit_Player").gameObject;
        sword.GetComponent<PolygonCollider2D>().enabled = false;
        Soldier = gameObject.GetComponent<Soldier>();
    }

    void Update()
    {
        // stat_1 and stat_2 alternate so that enabled is written only when Attacked flips, not
        // every frame; Start disables the collider first.
        if (Soldier.Attacked && stat_1)
        {
            sword.GetComponent<PolygonCollider2D>().enabled = true;
            stat_1 = false;
            stat_2 = true;
        }
        if (!Soldier.Attacked && stat_2)
        {
            sword.GetComponent<PolygonCollider2D>().enabled = false;
            stat_2 = false;
            stat_1 = true;
        }
        HelthSlider.value = GetComponent<Soldier>().Health;
        StaminaSlider.value = GetComponent<Soldier>().Stamina;
    }
}
