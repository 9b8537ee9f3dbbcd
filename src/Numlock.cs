/*
 * A four-digit combination lock panel read from keys each frame. A and D move the selector between
 * digits with wraparound, W and S step the selected digit through 0 to 9 with wraparound, Escape
 * closes the panel, and Space checks the code. Each digit is shown by switching off the object at
 * the old index and on the one at the new index. A correct code hides the wall, marks the owning
 * NumlockObject finished, frees the player and destroys the panel, while a wrong code flashes an
 * error image. SetNumlockObject must be called after spawning, before Space is pressed.
 */
using UnityEngine;

public class Numlock : InterfaceObject
{
    //stuff for outside decisions
    private GameObject secretWall;

    //stuff for highlight
    [SerializeField] private GameObject selector;
    /// <summary>
    /// Local x of the selector for digits 1 to 4, indexed with currentNumber minus 1.
    /// </summary>
    private float[] selectorXCoordinate = new float[4] {- 2.8f, -1.05f, 1.05f, 2.8f };
    /// <summary>
    /// Selected digit, counted from 1 to 4 to match the switch cases below.
    /// </summary>
    private int currentNumber = 1;

    //stuff for Numbers
    //fits the production of this piece of code better
    [SerializeField] private GameObject[] firstNumber = new GameObject[10];
    [SerializeField] private GameObject[] secondNumber = new GameObject[10];
    [SerializeField] private GameObject[] thirdNumber = new GameObject[10];
    [SerializeField] private GameObject[] fourthNumber = new GameObject[10];

    /// <summary>
    /// Each digit value stays in 0 to 9 and indexes its object array; all start at 0.
    /// </summary>
    private int currentFirstNumber = 0;
    private int currentSecondNumber = 0;
    private int currentThirdNumber = 0;
    private int currentFourthNumber = 0;

    //stuff for checking
    NumlockObject numlockObject;

    /// <summary>
    /// Together with errorTime, this controls how long the wrong-password image stays visible.
    /// </summary>
    private bool showError = false;
    private float errorTime = 0;
    [SerializeField] private GameObject wrongPassword;

    public void SetNumlockObject(NumlockObject newNumlockObject, GameObject wall)
    {
        numlockObject = newNumlockObject;
        secretWall = wall;
    }

    // Update is called once per frame
    void Update()
    {
        //wrongPasswordStuff
        if (showError)
        {
            // Counts down the 0.25 seconds set by a wrong guess, then hides the image.
            if (errorTime > 0)
            {
                errorTime -= Time.deltaTime;
            } else
            {
                showError = false;
                wrongPassword.SetActive(false);
            }
        }

        //escape
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Leaving without solving restores movement, moves the textbox away and destroys the
            // panel while the puzzle stays unfinished, so a later use spawns a new panel; Destroy
            // takes effect at the end of the frame, so the checks below still run once.
            player.UnlockMovement();
            textfield.CloseText();
            Destroy(gameObject);
        }

        //numberHighlight
        if (Input.GetKeyDown(KeyCode.D))
        {
            // D moves right and wraps from the fourth digit to the first; at 4 it becomes 1 and
            // the selector goes to x = -2.8.
            if (currentNumber < 4)
            {
                currentNumber++;
            }
            else
            {
                currentNumber = 1;
            }

            selector.transform.localPosition = new Vector3(
                selectorXCoordinate[currentNumber - 1], 
                selector.transform.localPosition.y, 
                selector.transform.localPosition.z);
        }
        // A moves left and wraps from the first digit to the fourth.
        if (Input.GetKeyDown(KeyCode.A))
        {
            if (currentNumber > 1)
            {
                currentNumber--;
            }
            else
            {
                currentNumber = 4;
            }

            selector.transform.localPosition = new Vector3(
                selectorXCoordinate[currentNumber - 1], 
                selector.transform.localPosition.y, 
                selector.transform.localPosition.z);
        }

        //numbers^
        if (Input.GetKeyDown(KeyCode.W))
        {
            // W raises the selected digit, wrapping 9 to 0; the old digit's object is hidden
            // before the index changes and the new one shown after.
            switch (currentNumber)
            {
                case 1:
                    firstNumber[currentFirstNumber].SetActive(false);
                    if (currentFirstNumber < 9)
                    {
                        currentFirstNumber++;
                    }
                    else
                    {
                        currentFirstNumber = 0;
                    }
                    firstNumber[currentFirstNumber].SetActive(true);
                break;
                case 2:
                    secondNumber[currentSecondNumber].SetActive(false);
                    if (currentSecondNumber < 9)
                    {
                        currentSecondNumber++;
                    }
                    else
                    {
                        currentSecondNumber = 0;
                    }
                    secondNumber[currentSecondNumber].SetActive(true);
                    break;
                case 3:
                    thirdNumber[currentThirdNumber].SetActive(false);
                    if (currentThirdNumber < 9)
                    {
                        currentThirdNumber++;
                    }
                    else
                    {
                        currentThirdNumber = 0;
                    }
                    thirdNumber[currentThirdNumber].SetActive(true);
                    break;
                case 4:
                    fourthNumber[currentFourthNumber].SetActive(false);
                    if (currentFourthNumber < 9)
                    {
                        currentFourthNumber++;
                    }
                    else
                    {
                        currentFourthNumber = 0;
                    }
                    fourthNumber[currentFourthNumber].SetActive(true);
                    break;
            }
        }
        //numbers V
        if (Input.GetKeyDown(KeyCode.S))
        {
            // S lowers the selected digit, wrapping 0 to 9.
            switch (currentNumber)
            {
                case 1:
                    firstNumber[currentFirstNumber].SetActive(false);
                    if (currentFirstNumber > 0)
                    {
                        currentFirstNumber--;
                    }
                    else
                    {
                        currentFirstNumber = 9;
                    }
                    firstNumber[currentFirstNumber].SetActive(true);
                    break;
                case 2:
                    secondNumber[currentSecondNumber].SetActive(false);
                    if (currentSecondNumber > 0)
                    {
                        currentSecondNumber--;
                    }
                    else
                    {
                        currentSecondNumber = 9;
                    }
                    secondNumber[currentSecondNumber].SetActive(true);
                    break;
                case 3:
                    thirdNumber[currentThirdNumber].SetActive(false);
                    if (currentThirdNumber > 0)
                    {
                        currentThirdNumber--;
                    }
                    else
                    {
                        currentThirdNumber = 9;
                    }
                    thirdNumber[currentThirdNumber].SetActive(true);
                    break;
                case 4:
                    fourthNumber[currentFourthNumber].SetActive(false);
                    if (currentFourthNumber > 0)
                    {
                        currentFourthNumber--;
                    }
                    else
                    {
                        currentFourthNumber = 9;
                    }
                    fourthNumber[currentFourthNumber].SetActive(true);
                    break;
            }
        }

        //checkPassword
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Only one fixed digit combination passes.
            if (currentFirstNumber == 4
                && currentSecondNumber == 3 
                && currentThirdNumber == 5 && currentFourthNumber == 7)
            {
                // Relies on SetNumlockObject having set the wall and the owner.
                secretWall.SetActive(false);

                // Marks the owner finished, so its later uses show a message instead of spawning
                // the lock again.
                numlockObject.FinishedPuzzle();

                player.UnlockMovement();
                textfield.CloseText();

                Destroy(gameObject);
            } else
            {
                wrongPassword.SetActive(true);
                // A wrong guess shows the error for 0.25 seconds; another wrong guess restarts
                // that time.
                errorTime = .25f;
                showError = true;
            }
        }
    }
}
