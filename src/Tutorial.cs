/*
 * Runs the opening tutorial as a step machine advanced from Update. The steps are timed pauses,
 * text lines opened once each, key hints shown after the text finishes, and checks that wait for
 * movement, an interaction, an item, the inventory key and the rift. Each step moves on by
 * incrementing state, and the last step only shows its text and then stays.
 */
using UnityEngine;

public class Tutorial : TextInteractable
{

    [SerializeField] private PlayerController player1;
    [SerializeField] private PlayerController player2;
    [SerializeField] private GameObject portal;
    [SerializeField] private GameObject wasd;
    [SerializeField] private GameObject spaceKey;
    [SerializeField] private GameObject iKey;

    /// <summary>
    /// Static, so the step is shared by every Tutorial instance and is not reset when a new one is
    /// created.
    /// </summary>
    private static int state = 0;
    private float asleepTime = 3f;
    /// <summary>
    /// Set when a step opens its text so the text is sent once; the step before each text step
    /// clears it first.
    /// </summary>
    private bool sendText = false;

    private void Update()
    {

        switch (state)
        {
            case 0:
                // asleepTime counts down by frame time; for example, 3 seconds at 60 frames per
                // second takes about 180 frames before the step advances.
                if(asleepTime  > 0)
                {
                    asleepTime -= Time.deltaTime;
                }
                else
                {
                    state++;
                }
                break;
            case 1:
                if (!sendText)
                {
                    sendText = true;
                    textField.OpenText("Where am I? I should try to move around a bit with:");
                }
                if (textField.TextFinished())
                {
                    wasd.SetActive(true);
                    state++;
                }
                break;
            case 2:
                // Any nonzero movement axis wakes and unlocks both players; they stay locked until
                // here, since PlayerController starts locked.
                if(Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0)
                {
                    player1.UnlockMovement();
                    player1.WakeUp();
                    player2.UnlockMovement();
                    player2.WakeUp();
                    wasd.SetActive(false);
                    sendText = false;
                    asleepTime = 2.5f;
                    state++;
                }
                break;
            case 3:
                if (asleepTime > 0)
                {
                    asleepTime -= Time.deltaTime;
                }
                else
                {
                    state++;
                }
                break;
            case 4:
                if (!sendText)
                {
                    sendText = true;
                    textField.OpenText("Ok, I'm in some kind of Room. Maybe I get some better Information if I inspect some Objects with:");
                }
                if (textField.TextFinished())
                {
                    spaceKey.SetActive(true);
                    state++;
                }
                break;
            case 5:
                // The Space press only counts when player1 has an interactable, the same condition
                // PlayerController.Update needs to call Use.
                if(player1.HasInteractable() && Input.GetKeyDown(KeyCode.Space))
                {
                    spaceKey.SetActive(false);
                    sendText = false;
                    state++;
                }
                break;
            case 6:
                // Waits for any item in player1's inventory, not a specific one.
                if(player1.HasCollectedItem())
                {
                    sendText = false;
                    state++;
                }
                break;
            case 7:
                if (!sendText)
                {
                    sendText = true;
                    textField.OpenText("I put the Bucket into my Jacket. If I wanna have a look at it later, I can look into my Pocket with:");
                }
                if (textField.TextFinished())
                {
                    iKey.SetActive(true);
                    state++;
                }
                break;
            case 8:
                if(Input.GetKeyDown(KeyCode.I))
                {
                    iKey.SetActive(false);
                    // Reuses asleepTime as a 3 second pause after the inventory key.
                    asleepTime = 3f;
                    state++;
                }
                break;
            case 9:
                if (asleepTime > 0)
                {
                    asleepTime -= Time.deltaTime;
                }
                else
                {
                    sendText = false;
                    state++;
                }
                break;
            case 10:
                if(!sendText)
                {
                    sendText = true;
                    textField.OpenText("Wait, what's that in the lower left Corner of the Room? I wonder what happends if I try to interact with it.");
                    // The portal object is only switched on here, together with the text.
                    portal.SetActive(true);
                }
                if (textField.TextFinished())
                {
                    spaceKey.SetActive(true);
                    state++;
                }
                break;
            case 11:
                // HasTeleported returns whether player2 is the active player, so this waits until
                // the rift's time change has given it focus.
                if(player2.HasTeleported())
                {
                    spaceKey.SetActive(false);
                    sendText = false;
                    state++;
                }
                break;
            case 12:
                if(!sendText)
                {
                    sendText = true;
                    textField.OpenText("Where am I now? It looks like the same Room but new? My first Goal should be to get out of here.");
                }
                break;

        }
        
    }

}
