/*
 * A fuel panel spawned by Reactor: BucketContent records the fuel and feeds the gauge, and Update
 * polls the exit and OK buttons each frame. OK succeeds only with oil, the gauge at 7 and the
 * lever at 2; success advances the reactor and removes the bucket, otherwise a message lists which
 * of fuel, amount and lever were right. Either button frees the player and destroys the panel.
 */
using UnityEngine;

public class Reactor_panel : InterfaceObject
{
    [SerializeField] private FuelGauge fuelgauge;
    [SerializeField] private LeverLevel1 lever;
    [SerializeField] private Button okButton;
    [SerializeField] private Button exitButton;
    private Reactor reactor;
    /// <summary>
    /// Empty until BucketContent runs, so with no fuel recorded OK reports wrong fuel.
    /// </summary>
    private string fuel = "";
    private string text = " ";


    private void Update()
    {
        // gotPressed clears each button's flag, so one click is acted on once.
        if (exitButton.gotPressed()){
            player.UnlockMovement();
            textfield.CloseText();
            Destroy(gameObject);
        }
        if (okButton.gotPressed())
        {
            if (lever.CurrentState() == 2 && fuelgauge.CurrentState() == 7 && fuel.Equals("oil"))
            {
                text = "It's working, now I just have to activate the Doorcontrols.";
                reactor.ReactorReactivated();
                // Takes the empty bucket the reactor gave back after removing the fuel.
                player.RemoveItem(Item.ItemType.bucket);
            } else
            {
                if (fuel.Equals("oil"))
                {
                    text = "I added the right Fuel.";
                    if (fuelgauge.CurrentState() == 7)
                    {
                        text += " And also the perfect Amount.";
                    } else
                    {
                        text += " But it was the wrong Amount.";
                    }
                } else
                {
                    text = "I added the wrong Fuel.";
                    if (fuelgauge.CurrentState() == 7)
                    {
                        text += " But also the perfect Amount.";
                    }
                    else
                    {
                        text += " And it was the wrong Amount.";
                    }
                }
                if (lever.CurrentState() == 2)
                {
                    text += " The Lever was in the right Position";
                } else
                {
                    text += " The Lever was in the wrong Position";
                }
            }
            player.UnlockMovement();
            textfield.OpenText(text);
            Destroy(gameObject);
        }
    }

    public void SetReactor(Reactor reactor)
    {
        this.reactor = reactor;
    }

    public void BucketContent(string content)
    {
        switch (content) {
            case "water":
                fuelgauge.AddWater();
                break;
            case "oil":
                fuelgauge.AddOil();
                break;
            case "gunpowder":
                fuelgauge.AddGunpowder();
                break;
        }
        fuel = content;
    }

    /// <summary>
    /// Called by Reactor right after spawning when the player has no filled bucket, so the panel
    /// closes before any button is used.
    /// </summary>
    public void NoFuel()
    {
        player.UnlockMovement();
        text = "I have nothing I could use as Fuel.";
        textfield.OpenText(text);
        Destroy(gameObject);
    }
}
