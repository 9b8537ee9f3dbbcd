/*
 * A door that, used while closed, either says it is locked or takes the player's key with a
 * message; using it never opens it. OpenDoor and CloseDoor, which the reactor calls, switch the
 * blocking collider and the animator's open flag together.
 */
using UnityEngine;

public class DoorLevel1 : TextInteractable
{
    [SerializeField] private BoxCollider2D doorCollider;
    [SerializeField] private Animator animator;
    private bool open = false;

    public override void Use()
    {
        if (!open)
        {
            if (player.HasItem(Item.ItemType.key))
            {
                text = "I used the Key. It broke off.";
                player.RemoveItem(Item.ItemType.key);
            } else
            {
                text = "The Door is locked";
            }
            textField.OpenText(text);

        }
    }

    public void OpenDoor()
    {
        doorCollider.enabled = false;
        open = true;
        animator.SetBool("open", open);
    }

    public void CloseDoor()
    {
        doorCollider.enabled = true;
        open = false;
        animator.SetBool("open", open);
    }
}
