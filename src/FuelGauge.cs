/*
 * A clickable gauge that steps up one per click, up to 9, but only after one of the Add methods
 * has loaded a fuel; each Add also fires that fuel's animation trigger.
 */
using UnityEngine;

public class FuelGauge : MonoBehaviour
{
    [SerializeField] private Animator animator;
    private int state;
    private bool hasFuel;

    private void OnMouseDown()
    {
        if (state < 9 && hasFuel)
        {
            state++;
            animator.SetTrigger("pressed");
        }
    }

    public int CurrentState()
    {
        return state;
    }
    public void AddWater()
    {
        animator.SetTrigger("water");
        hasFuel = true;
    }
    public void AddOil()
    {
        animator.SetTrigger("oil");
        hasFuel = true;
    }
    public void AddGunpowder()
    {
        animator.SetTrigger("gunpowder");
        hasFuel = true;

    }
}
