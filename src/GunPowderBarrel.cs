/*
 * A barrel that is pushed aside on the first use and afterwards fills an empty bucket with
 * gunpowder. ActivateCable flips whether the power is on, and the barrel explodes once it has been
 * moved and the power is on. The explosion tells the reactor, plays its animation, hides the
 * second barrel and the rubble, shows both holes, and switches the barrel off after a short delay.
 */
using UnityEngine;

public class GunPowderBarrel : TextInteractable
{
    [SerializeField] private Animator animator;
    [SerializeField] private GameObject otherBarrel;
    [SerializeField] private Reactor reactor;
    [SerializeField] private GameObject hole1;
    [SerializeField] private GameObject hole2;
    [SerializeField] private GameObject rubble;
    private bool hasBeenMoved = false;
    private bool shouldExplode = false;
    /// <summary>
    /// Seconds the barrel stays active after exploding, counted down in Update before it is
    /// deactivated.
    /// </summary>
    private float explodeTime = .35f;
    private bool exploded = false;

    private void Update()
    {
        if (exploded)
        {
            if (explodeTime > 0)
            {
                explodeTime -= Time.deltaTime;
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    public override void Use()
    {
        if (!hasBeenMoved)
        {
            // While the power is on, moving is refused, so the barrel can only explode through
            // ActivateCable after it has been moved.
            if (!shouldExplode)
            {
                transform.localPosition = new Vector3(-8.75f, -7.5f, 0);
                otherBarrel.transform.localPosition = new Vector3(-8.75f, -7.5f, 0);
                player.transform.position = transform.position + Vector3.right;
                hasBeenMoved = true;
            } else
            {
                text = "I shouldn't move the barrel now. With the Electricity running, it would blow me up as well.";
                textField.OpenText(text);
            }
        } else
        {
            if (player.HasItem(Item.ItemType.bucket))
            {
                player.RemoveItem(Item.ItemType.bucket);
                player.AddItem(Item.ItemType.bucket_gunpowder);
                text = "This Barrel is full of Gunpowder. I took some.";
            } else
            {
                text = "This Barrel is full of Gunpowder.";
            }
            textField.OpenText(text);
        }
    }

    private void Explode()
    {
        exploded = true;
        reactor.Exploded();
        animator.SetTrigger("explode");
        otherBarrel.SetActive(false);
        hole1.SetActive(true);
        hole2.SetActive(true);
        rubble.SetActive(false);
    }

    public void ActivateCable()
    {
        // Each call flips the power state, so calls from the reactor alternate on and off; only a
        // flip to on after the move makes it explode.
        shouldExplode = !shouldExplode;
        if (hasBeenMoved && shouldExplode)
        {
            Explode();
        }
    }
}
