/*
 * Gives interactables the text box found by the object name Textbox at Start; using one shows its
 * text, and subclasses override UseText to change it.
 */
using UnityEngine;

public class TextInteractable : InteractableObject
{
    [SerializeField] protected string text = "";
    protected Textbox textField;

    private void Start()
    {
        textField = GameObject.Find("Textbox").GetComponent<Textbox>();
    }

    public override void Use()
    {
        UseText();
    }

    protected virtual void UseText()
    {
         textField.OpenText(text);
    }
}
