/*
 * Acts on a state shared by every Reactor: 0 not running, 1 running, 2 power on with doors open.
 * In state 0 the past copy spawns the fuel panel, loads the first filled bucket found and gives
 * back an empty one, and the panel raises the state to 1 on success. In state 1 only the past copy
 * turns the power on; in state 2 either copy turns it off unless the barrel has exploded.
 */
using UnityEngine;

public class Reactor : InterfaceInteractable
{
    /// <summary>
    /// Static, so progress made through one Reactor is seen by all others, including the
    /// present-time copy.
    /// </summary>
    protected static int state = 0;
    [SerializeField] private GunPowderBarrel barrel;
    [SerializeField] private DoorLevel1 door1;
    [SerializeField] private DoorLevel1 door2;
    [SerializeField] private bool presentTime;
    private bool exploded = false;

    public override void Use()
    {
        switch (state)
        {
            case 0:
                if (presentTime)
                {
                    text = "It doesn't seem to work.";
                }
                else
                {
                    player.LockMovement();
                    textField.OpenInterface();
                    instance = Instantiate(InterfacePrefab, player.transform.position + Vector3.back * 5f, Quaternion.identity);
                    instance.GetComponent<Reactor_panel>().SetReactor(this);
                    instance.SetPlayerAndTextBox(player, textField);
                    // Checked in the order water, oil, gunpowder; only the first match is loaded
                    // and removed, then replaced by an empty bucket at the end of this case.
                    if (player.HasItem(Item.ItemType.bucket_water))
                    {
                        instance.GetComponent<Reactor_panel>().BucketContent("water");
                        player.RemoveItem(Item.ItemType.bucket_water);
                    }
                    else if (player.HasItem(Item.ItemType.bucket_oil))
                    {
                        instance.GetComponent<Reactor_panel>().BucketContent("oil");
                        player.RemoveItem(Item.ItemType.bucket_oil);
                    }
                    else if (player.HasItem(Item.ItemType.bucket_gunpowder))
                    {
                        instance.GetComponent<Reactor_panel>().BucketContent("gunpowder");
                        player.RemoveItem(Item.ItemType.bucket_gunpowder);
                    }
                    else
                    {
                        // NoFuel closes the panel at once; an empty bucket is taken and then added
                        // again, so it moves to the newest position.
                        instance.GetComponent<Reactor_panel>().NoFuel();
                        if (player.HasItem(Item.ItemType.bucket))
                        {
                            player.RemoveItem(Item.ItemType.bucket);
                        }
                        else
                        {
                            // No bucket at all, so there is none to give back.
                            break;
                        }
                    }
                    player.AddItem(Item.ItemType.bucket);
                }
                break;
            case 1:
                if (presentTime)
                {
                    text = "I think I can see Fuel in the Tank, but it's still not working. I think the Machine is broken.";
                } else
                {
                    // Turning the power on toggles the barrel's cable, which makes it explode if
                    // it has already been moved.
                    barrel.ActivateCable();
                    state++;
                    door1.OpenDoor();
                    door2.OpenDoor();
                    text = "The Door is open. I should be able to leave now.";
                }
                break;
            case 2:
                if (!exploded)
                {
                    barrel.ActivateCable();
                    state--;
                    door1.CloseDoor();
                    door2.CloseDoor();
                    text = "I turned the Electricity off again.";
                } else
                {
                    text = "The Cable is destroyed. There is no use in trying to reactivating it.";
                }
                break;
        }
        // In state 0 the past copy's text comes from the panel, so nothing opens here; states 1
        // and 2 and every present-time use show the text chosen above.
        if (state != 0 || presentTime) {textField.OpenText(text);}
    }

    public void Exploded()
    {
        exploded = true;
    }

    /// <summary>
    /// Called by the fuel panel on a correct setup, moving the state from 0 to 1.
    /// </summary>
    public void ReactorReactivated()
    {
        state++;
    }
}
