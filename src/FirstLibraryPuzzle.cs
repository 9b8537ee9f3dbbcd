/*
 * Book-pull sequence puzzle where each book has a position, and pulling books 1, 2 and 3 in order
 * opens the secret wall.
 */
using UnityEngine;

public class FirstLibraryPuzzle : TextInteractable
{

    [SerializeField] private GameObject secretWall;
    [SerializeField] private int sequencePosition;

    /// <summary>
    /// Static, so every book shares one progress counter, and a wrong book resets it to 1; for
    /// example, pulls 1 then 3 give state 2, then 1.
    /// </summary>
    private static int state = 1;

    public override void Use()
    {

        if(sequencePosition == state)
        {
            state++;
        }
        else
        {
            state = 1;
        }

        if (state == 4)
        {
            text = "I heard something move to the right.";
            secretWall.SetActive(false);
        }
        else
        {
            text = "I pulled the Book. I heard a sound.";
        }

        textField.OpenText(text);

    }
}
