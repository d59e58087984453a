using UnityEngine;
using UnityEngine.Networking;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Reads input only on the local player's object so each client steers just its own soldier.
/// </summary>
public class NetPlayerControl : NetworkBehaviour
{
    public SoldierNet soldier;

    // Start is called before the first frame update
    void Start()
    {
        soldier = GetComponent<SoldierNet>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isLocalPlayer)
            return;

        if (CrossPlatformInputManager.GetButtonDown("Left"))
        {
            soldier.Left();
        }
        if (CrossPlatformInputManager.GetButtonDown("Right"))
        {
            soldier.Right();
        }
        if (CrossPlatformInputManager.GetButtonDown("Attack"))
        {
            // Attack and grenade are server commands, which run here on the host; moving and
            // jumping are called locally.
            soldier.CmdAttack();
        }
        if (CrossPlatformInputManager.GetButtonDown("Grenade"))
        {
            soldier.CmdGrenade();
        }
        if (CrossPlatformInputManager.GetButtonDown("Jump"))
        {
            Debug.Log(CrossPlatformInputManager.GetButtonDown("Jump"));
            soldier.Jump();
        }
        // Releasing either direction halts movement, even if the other is still held.
        if (CrossPlatformInputManager.GetButtonUp("Left") || CrossPlatformInputManager.GetButtonUp("Right"))
        {
            soldier.Stop();
        }
    }
}
