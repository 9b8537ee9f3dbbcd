/*
 * Opens at most one panel at a time: it locks the player, moves the textbox to its interface
 * position, and spawns the prefab five units back along z from the player with the player and
 * textbox handed in.
 */
using UnityEngine;

public class InterfaceInteractable : TextInteractable
{
    [SerializeField] public InterfaceObject InterfacePrefab;
    public InterfaceObject instance;

    public override void Use()
    {
        if (instance == null)
        {
            player.LockMovement();
            textField.OpenInterface();
            instance = Instantiate(InterfacePrefab, player.transform.position + Vector3.back * 5f, Quaternion.identity);
            instance.SetPlayerAndTextBox(player, textField);
        }
    }
}
