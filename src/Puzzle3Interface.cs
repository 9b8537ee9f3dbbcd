/*
 * Lever panel for the third library puzzle, where A and D move a selector across five levers and W
 * and S flip the selected one. Every flip is reported through map.PullLever, so SetMapObject must
 * have been called before a flip. SetLevers copies the map's lever states and shows the matching
 * sprites. Moving the selector redraws the markings for the selected lever. Escape unlocks the
 * player, closes the text field and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;


public class Puzzle3Interface : InterfaceObject
{
    [SerializeField] private GameObject selector;
    [SerializeField] private GameObject[] leverUp = new GameObject[5];
    [SerializeField] private GameObject[] leverDown = new GameObject[5];
    [SerializeField] private GameObject[] markings = new GameObject[11];

    /// <summary>
    /// A true value means the lever is down, the same meaning the map's array has, since SetLevers
    /// copies it directly.
    /// </summary>
    private bool[] leverPositions = new bool[5];
    private ThirdLibraryPuzzle map;

    private int currentPosition = 0;


    public void SetLevers(bool[] levers)
    {
        for (int levercounter = 0; levercounter < levers.Length; levercounter++)
        {
            leverPositions[levercounter] = levers[levercounter];

            if (leverPositions[levercounter])
            {
                leverDown[levercounter].SetActive(true);
            }
            else
            {
                leverUp[levercounter].SetActive(true);
            }
        }
    }

    public void SetMapObject(ThirdLibraryPuzzle newMap)
    {
        map = newMap;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            player.UnlockMovement();
            textfield.CloseText();
            Destroy(gameObject);
        }

        if (currentPosition < leverUp.Length - 1 && Input.GetKeyDown(KeyCode.D))
        {
            currentPosition++;

            // Lever slots are 1.25 local units apart, so position 3 sits 3.75 units right of
            // position 0.
            selector.transform.localPosition += Vector3.right * 1.25f;

            SwitchMarkings();
        }
        if (currentPosition > 0 && Input.GetKeyDown(KeyCode.A))
        {
            currentPosition--;

            selector.transform.localPosition += Vector3.left * 1.25f;

            SwitchMarkings();
        }

        // A lowered (true) lever only answers W and a raised one only answers S, so a lever flips
        // at most once per frame.
        if (leverPositions[currentPosition] == true )
        {
            if (Input.GetKeyDown(KeyCode.W))
            {
                leverPositions[currentPosition] = false;
                leverDown[currentPosition].SetActive(false);
                leverUp[currentPosition].SetActive(true);

                map.PullLever(currentPosition);
            }

        }
        else
        {
            if (Input.GetKeyDown(KeyCode.S))
            {
                leverPositions[currentPosition] = true;
                leverUp[currentPosition].SetActive(false);
                leverDown[currentPosition].SetActive(true);

                map.PullLever(currentPosition);
            }
        }
    }


    public void SwitchMarkings()
    {
        // All markings are hidden first, so only the current lever's set remains.
        for (int markingcounter = 0; markingcounter < markings.Length; markingcounter++)
        {
            markings[markingcounter].SetActive(false);
        }

        // Marking indices per lever mirror the walls that ThirdLibraryPuzzle.PullLever toggles for
        // the same position; for example, lever 0 lights markings 1, 6 and 8.
        switch (currentPosition)
        {
            case 0:
                markings[1].SetActive(true);
                markings[6].SetActive(true);
                markings[8].SetActive(true);
                break;
            case 1:
                markings[0].SetActive(true);
                markings[2].SetActive(true);
                markings[3].SetActive(true);
                markings[4].SetActive(true);
                markings[5].SetActive(true);
                markings[6].SetActive(true);
                markings[9].SetActive(true);
                break;
            case 2:
                markings[2].SetActive(true);
                markings[3].SetActive(true);
                markings[4].SetActive(true);
                markings[10].SetActive(true);
                break;
            case 3:
                markings[1].SetActive(true);
                markings[7].SetActive(true);
                markings[9].SetActive(true);
                break;
            case 4:
                markings[0].SetActive(true);
                markings[2].SetActive(true);
                markings[4].SetActive(true);
                markings[7].SetActive(true);
                markings[8].SetActive(true);
                markings[10].SetActive(true);
                break;
        }
    }
}
