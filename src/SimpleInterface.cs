/*
 * Any key press unlocks the player, closes the text field and destroys this interface.
 */
using UnityEngine;

public class SimpleInterface : InterfaceObject
{
    private void Update()
    {
        if (Input.anyKeyDown)
        {
            player.UnlockMovement();
            textfield.CloseText();
            Destroy(gameObject);
        }
    }
}
