/*
 * The first use drops the key object beside the shelf with a message; later uses fall back to
 * InterfaceInteractable's panel spawning.
 */
using UnityEngine;

public class Shelf : InterfaceInteractable
{
    [SerializeField] private GameObject key;
    private bool keyOnTop = true;
    public override void Use()
    {
        if (keyOnTop)
        {
            key.transform.position = transform.position + Vector3.left * 2f + Vector3.down;
            text = "I shook the Shelf and a Key fell down.";
            keyOnTop = false;
            textField.OpenText(text);
        }
        else
        {
            base.Use();
        }
    }
}
