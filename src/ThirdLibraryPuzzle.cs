/*
 * Holds the third library puzzle's state, five lever flags and eleven wall flags, where each lever
 * toggles a fixed set of walls. UpdateWalls mirrors the flags onto two matching sets of wall
 * objects. Use opens a Puzzle3Interface while none exists and locks the player. On every call it
 * hands the panel the current levers and this object, so flips come back through PullLever.
 */
using UnityEngine;

public class ThirdLibraryPuzzle : InterfaceInteractable
{
    [SerializeField] private GameObject[] physicalWalls = new GameObject[11];
    [SerializeField] private GameObject[] otherPhysicalWalls = new GameObject[11];

    private bool[] levers = new bool[5];
    /// <summary>
    /// Starting wall layout, where index i drives physicalWalls[i] and otherPhysicalWalls[i], so
    /// both arrays need at least 11 entries.
    /// </summary>
    private bool[] walls = {true,true,true,true,
                            false,false,false,false,
                            true,false,true};

    public void PullLever(int position)
    {
        levers[position] = !levers[position];

        // Each toggle is its own inverse, so pulling a lever twice restores the walls; for
        // example, lever 2 on the start layout turns walls 2, 3, 4 and 10 from true, true, false,
        // true to false, false, true, false.
        switch (position)
        {
            case 0:
                walls[1] = !walls[1];
                walls[6] = !walls[6];
                walls[8] = !walls[8];
                break;
            case 1:
                walls[0] = !walls[0];
                walls[2] = !walls[2];
                walls[3] = !walls[3];
                walls[4] = !walls[4];
                walls[5] = !walls[5];
                walls[6] = !walls[6];
                walls[9] = !walls[9];
                break;
            case 2:
                walls[2] = !walls[2];
                walls[3] = !walls[3];
                walls[4] = !walls[4];
                walls[10] = !walls[10];
                break;
            case 3:
                walls[1] = !walls[1];
                walls[7] = !walls[7];
                walls[9] = !walls[9];
                break;
            case 4:
                walls[0] = !walls[0];
                walls[2] = !walls[2];
                walls[4] = !walls[4];
                walls[7] = !walls[7];
                walls[8] = !walls[8];
                walls[10] = !walls[10];
                break;
        }

        UpdateWalls();
    }

    public void UpdateWalls()
    {
        for (int lockcounter = 0; lockcounter < walls.Length; lockcounter++)
        {
            physicalWalls[lockcounter].SetActive(walls[lockcounter]);
            otherPhysicalWalls[lockcounter].SetActive(walls[lockcounter]);
        }
    }

    public override void Use()
    {
        if (instance == null)
        {
            player.LockMovement();

            textField.OpenInterface();

            instance = Instantiate(InterfacePrefab, player.transform.position + Vector3.back * 5, Quaternion.identity);
            instance.SetPlayerAndTextBox(player, textField);
        }

        instance.GetComponent<Puzzle3Interface>().SetLevers(levers);
        instance.GetComponent<Puzzle3Interface>().SetMapObject(this);
    }
}
