/*
 * When a Player-tagged collider enters the trigger, it hides the darkness overlay and deactivates
 * this door object.
 */
using UnityEngine;

public class DestroyLastDoor : MonoBehaviour
{
    [SerializeField] private GameObject darkness;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            darkness.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
