/*
 * A pickup that adds a bucket on first use, blanks its sprite at once, and deactivates its object
 * five seconds later; further uses before then do nothing.
 */
using UnityEngine;

public class Bucket : TextInteractable
{
    private bool activated = false;
    private float cooldown = 5f; 
    
    private void Update()
    {
        if (activated)
        {
            // The countdown runs only after activation, so the five seconds start at pickup.
            if (cooldown > 0)
            {
                cooldown -= Time.deltaTime;
            } else
            {
                gameObject.SetActive(false);
            }

        }

    }

    public override void Use()
    {
        if (!activated)
        {
            player.AddItem(Item.ItemType.bucket);
            gameObject.GetComponent<SpriteRenderer>().sprite = null;
            activated = true;
        }
    }
}
