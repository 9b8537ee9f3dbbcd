/*
 * Base for usable objects. Entering the trigger registers this object with the player, staying
 * inside reports its distance each physics step, and leaving unregisters it. The default Use
 * unregisters and destroys the object.
 */
using UnityEngine;

public class InteractableObject : MonoBehaviour
{
    protected PlayerController player;
    protected float distance;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            player = collision.gameObject.GetComponent<PlayerController>();
            player.AddInteractable(this,distance);
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && player != null)
        {
            // Registration on enter passes the value from the last stay step, or 0 if none has run
            // yet.
            distance = (player.transform.position - gameObject.transform.position).magnitude;
            player.NewDistance(this,distance);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && player != null)
        {
            player.RemoveInteractable(this);
            player = null;
        }       
    }

    public virtual void Use()
    {
        player.RemoveInteractable(this);
        Destroy(gameObject);
    }

}
