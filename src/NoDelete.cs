/*
 * Keeps a single persistent music player across scene loads: a later duplicate destroys itself,
 * while the first plays and survives.
 */
using UnityEngine;

public class NoDelete : MonoBehaviour
{
    void Start()
    {
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            AudioSource player = GetComponent<AudioSource>();
            player.Play();
            DontDestroyOnLoad(gameObject);
        }
    }
}
