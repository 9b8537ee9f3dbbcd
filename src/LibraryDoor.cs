/*
 * Using it moves the player to a fixed local position.
 */
using UnityEngine;

public class LibraryDoor : InteractableObject
{
    public override void Use()
    {
        player.transform.localPosition = new Vector3(0, 743f, 0);
    }
}
