/*
 * Each frame a player is in range, they are put back two units above this object and shown a
 * message saying they cannot leave.
 */
using UnityEngine;

public class ExitLevel1Past : TextInteractable
{
    private void Update()
    {
        if (player != null)
        {
            player.transform.position = transform.position + Vector3.up * 2f;
            text = "I can't leave. Something is pulling me back. " +
                "The harder I try to move, the harder it pulls me back.";
            textField.OpenText(text);
        }
    }

    public override void Use()
    {
    }
}
