/*
 * Portal that plays a nearby animation while its player reference is set. When used, it asks that
 * player to switch time, which flips the camera's focus.
 */
using UnityEngine;

public class TimeRift : InteractableObject
{
    [SerializeField] private TimeRift otherTime;

    private Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    private void Update()
    {
        if (player != null)
        {
            animator.SetBool("PlayerNear", true);
        }
        else
        {
            animator.SetBool("PlayerNear", false);
        }
    }

    public override void Use()
    {
        player.ChangeTime();
    }
}
