/*
 * Base for spawned panels, holding the player and textbox they later unlock and close.
 */
using UnityEngine;

public class InterfaceObject : MonoBehaviour
{
    public PlayerController player;
    public Textbox textfield;

    public void SetPlayerAndTextBox(PlayerController player, Textbox textfield)
    {
        this.player = player;
        this.textfield = textfield;
    }
}
