/*
 * A clickable object that keeps a mouse click until it is polled; gotPressed reports the click and
 * clears it.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
    private bool pressed;

    private void OnMouseDown()
    {
        pressed = true;
    }

    public bool gotPressed()
    {
        bool temp = pressed;
        pressed = false;
        return temp;
    }
}
