/*
 * When the player walks into this trigger, the fountain is hidden, the stairs appear, a message
 * opens, and the trigger object switches itself off so this happens once.
 */
using UnityEngine;

public class ActivateStairs : TextInteractable
{
    [SerializeField]
    private GameObject stairs;
    [SerializeField]
    private GameObject fountain;


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            fountain.SetActive(false);
            stairs.SetActive(true);
            text = "I heard something outside. I should go and take a look.";
            textField.OpenText(text);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Pressing use does nothing here; only entering the trigger acts.
    /// </summary>
    public override void Use()
    {
    }

}
