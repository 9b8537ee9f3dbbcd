/*
 * Follows the InterfaceInteractable use flow but also passes itself and the wall to the spawned
 * Numlock. Once FinishedPuzzle has been called, each use only shows a message.
 */
using UnityEngine;

public class NumlockObject : InterfaceInteractable
{
    [SerializeField] private GameObject secretWall;
    private bool finishedPuzzle = false;

    public override void Use()
    {
        if (!finishedPuzzle)
        {
            if (instance == null)
            {
                player.LockMovement();
                textField.OpenInterface();
                instance = Instantiate(InterfacePrefab, player.transform.position + Vector3.back * 5f, Quaternion.identity);
                instance.SetPlayerAndTextBox(player, textField);
                // The prefab must carry a Numlock component for this lookup.
                instance.GetComponent<Numlock>().SetNumlockObject(this, secretWall);
            }
        } else
        {
            text = "The Mechanism is unlocked. I rather not play with it anymore.";
            textField.OpenText(text);
        }

    }

    public void FinishedPuzzle()
    {
        finishedPuzzle = true;
    }
}
