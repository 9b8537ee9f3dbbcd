/*
 * Each frame a player is in range, they are moved to a fixed far-off local position.
 */
using UnityEngine;

public class ExitLevel1 : InteractableObject
{
    private void Update()
    {
        if (player != null)
        {
            player.transform.localPosition = new Vector3(0, 500f, 0);
        } 
    }

    public override void Use()
    {
    }

}
