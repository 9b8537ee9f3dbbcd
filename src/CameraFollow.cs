/*
 * Keeps the camera over whichever of the two players is in focus, ten units back on the z axis. It
 * flips focus between them, activating one player and deactivating the other each time.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    [SerializeField] private PlayerController playerPresent;
    [SerializeField] private PlayerController playerPast;


    /// <summary>
    /// Starts on the present player, matching the activation done in Start.
    /// </summary>
    private bool focusPresent = true;

    private void Start()
    {
        playerPresent.ActivatedPlayer();
        playerPast.DeactivatedPlayer();
    }

    private void FixedUpdate()
    {
        if (focusPresent)
        {
            transform.position = playerPresent.transform.position + Vector3.back * 10;
        }
        else
        {
            transform.position = playerPast.transform.position + Vector3.back * 10;
        }
    }

    public void ChangeFocus()
    {
        focusPresent = !focusPresent;

        if (focusPresent)
        {
            playerPast.DeactivatedPlayer();
            playerPresent.ActivatedPlayer();
        }
        else
        {
            playerPresent.DeactivatedPlayer();
            playerPast.ActivatedPlayer();
        }
    }
}
