/*
 * Hides a darkness overlay while a Player-tagged collider is inside this trigger and shows it
 * again when it leaves.
 */
using UnityEngine;

public class Darkness : MonoBehaviour
{
    [SerializeField] private GameObject darkness;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            darkness.SetActive(false);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            darkness.SetActive(true);
        }
    }
}
