/*
 * Using it shows a pickup message, adds a key to the inventory and hides the key object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Key : TextInteractable
{
    public override void Use()
    {
        text = "I picked up the Key.";
        textField.OpenText(text);
        player.AddItem(Item.ItemType.key);
        gameObject.SetActive(false);
    }
}
