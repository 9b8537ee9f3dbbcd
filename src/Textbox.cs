/*
 * A typewriter text box. OpenText splits a message into pages of at most 55 characters, breaking
 * at spaces where it can, and locks both players. Update reveals one more letter per frame, turns
 * the page on any key, and after the last page a key closes the box and unlocks both players 0.1
 * seconds later. Unrevealed letters are already placed but drawn transparent, so the lines do not
 * shift while text appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class Textbox : MonoBehaviour
{
    [SerializeField] private Text instance;

    [SerializeField] private PlayerController player1;
    [SerializeField] private PlayerController player2;


    private bool textOnScreen = false;
    private float screenTime = 0;
    private int charactersPerPage = 55;
    /// <summary>
    /// Pages built by OpenText; currentPage and currentLetter index into it.
    /// </summary>
    private string[] text;
    private bool pageFinished = false;
    private bool textFinished = false;
    private string currentText = "";
    private int currentPage = 0;
    private int currentLetter = 0;
    /// <summary>
    /// With playerCanMoveAgain, this delays the unlock after a close by 0.1 seconds.
    /// </summary>
    private float movedelay = .1f;
    private bool playerCanMoveAgain = false;

    private void Update()
    {
        if (playerCanMoveAgain)
        {
            if (movedelay > 0)
            {
                movedelay -= Time.deltaTime;
            }
            else
            {
                playerCanMoveAgain = false;
                player1.UnlockMovement();
                player2.UnlockMovement();
            }
        }
        if (textOnScreen && !pageFinished)
        {
            WriteText(currentPage, currentLetter);
        }

        if (textOnScreen && pageFinished)
        {
            // A page counts as finished once its last letter is written; on the last page this
            // sets textFinished, so the next key closes the box instead of turning the page.
            if (currentPage == text.Length - 1)
            {
                textFinished = true;
            }
            if (textFinished)
            {
                if (Input.anyKeyDown)
                {
                    textOnScreen = false;
                    pageFinished = false;
                    textFinished = false;

                    instance.text = "";

                    movedelay = .1f;

                    playerCanMoveAgain = true;

                    CloseText();
                }
            }
            else if (Input.anyKeyDown)
            {
                currentPage++;
                pageFinished = false;
                currentLetter = 0;
            }
        }
    }

    public void OpenText(string textToDisplay)
    {
        // An empty text has no page to show.
        if (textToDisplay.Length == 0)
        {
            return;
        }
        ShowText();
        // Cancels a pending unlock, so a text opened within the 0.1 second delay keeps the players
        // locked.
        playerCanMoveAgain = false;
        int pages = 0;
        int length;
        int substring = 0;

        length = textToDisplay.Length;
        // This pass only counts pages, eating the text from the front with length as the
        // characters left; the loop below makes the same cuts to fill the array.
        while (length > 0)
        {
            pages++;
            // A full 55-character cut is taken when the rest fits or the character right after the
            // cut is a space; otherwise the cut ends at the last space in the next 55. For 60
            // characters with a space at index 50 and none at 55, page one is characters 0 to 49
            // and page two starts with that space.
            if (textToDisplay.Length <= (textToDisplay.Length - length) + charactersPerPage 
                || textToDisplay.Length > (textToDisplay.Length - length) + charactersPerPage
                && textToDisplay[(textToDisplay.Length - length) + charactersPerPage] == ' ')
            {
                length -= charactersPerPage;
            }
            else
            {
                //take substring from text BE AWARE:this could lead to Problems with whitespace
                length -= FindLastSpace(textToDisplay.Substring(textToDisplay.Length - length,
                    length >= charactersPerPage ? charactersPerPage : length));
            }
        }

        text = new string[pages];

        substring = 0;
        length = 0;
        for (int i = 0; i < pages; i++)
        {
            if ((textToDisplay.Length - length) >= charactersPerPage)
            {
                if (textToDisplay.Length <= (length + charactersPerPage) 
                    || textToDisplay.Length > (length + charactersPerPage)
                    && textToDisplay[length + charactersPerPage] == ' ')
                {
                    substring = charactersPerPage;
                }
                else
                {
                    //take substring from text BE AWARE:this could lead to Problems with whitespace
                    substring = FindLastSpace(textToDisplay.Substring(length, charactersPerPage));
                }
                text[i] = textToDisplay.Substring(length, substring);
            }
            else
            {
                // The remainder, shorter than a page, becomes the final page.
                if ((textToDisplay.Length - length) > 0)
                {
                    substring = (textToDisplay.Length - length);
                    text[i] = textToDisplay.Substring(length, substring);
                }
            }
            length += substring;
        }

        currentPage = 0;
        currentLetter = 0;
        textOnScreen = true;

        player1.LockMovement();
        player2.LockMovement();
    }

    private void WriteText(int page, int letter)
    {
        // Letters before the index are drawn opaque white and the rest fully transparent, using
        // rich text color tags.
        currentText = "<color=#ffffffff>" + text[page].Substring(0, letter) + ""
                    + "</color><color=#ffffff00>" + text[page].Substring(letter, 
                    text[page].Length - letter) + "</color>";
        instance.text = currentText;
        currentLetter++;

        // letter runs up to the page length, so the page is fully shown on the frame it is marked
        // finished.
        if (letter == text[page].Length)
        {
            pageFinished = true;
        }
    }

    private int FindLastSpace(string lastString)
    {
        // A piece shorter than a page is the end of the text and is taken whole; a piece with no
        // space is cut at its full length.
        if (lastString.Length < charactersPerPage)
        {
            return lastString.Length;
        }
        for (int i = lastString.Length - 1; i >= 0; i--)
        {
            if (lastString[i] == ' ')
            {
                return i;
            }
        }
        return lastString.Length;
    }

    public bool TextFinished()
    {
        return textFinished;
    }

    public void ShowText()
    {
        transform.localPosition = new Vector3(0, -8, 10);
    }

    public void OpenInterface()
    {
        transform.localPosition = new Vector3(0, 0, 10);
    }

    public void CloseText()
    {
        transform.localPosition = new Vector3(0, -10f, 10);
    }

}
