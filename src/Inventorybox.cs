/*
 * Holds up to four items in the order added and mirrors them into the slot sprites, newest first.
 * The box is shown by moving it: adding an item raises it briefly to show the newest slot for 2.5
 * seconds until Update closes it, while ToggleInventory opens it to a height that grows with the
 * item count, or closes it.
 */
using UnityEngine;

public class Inventorybox : MonoBehaviour
{
    [SerializeField] private GameObject[] slots;

    /// <summary>
    /// Items fill indices 0 to countitems minus 1 with no gaps; RemoveItem shifts later items down
    /// to keep it that way.
    /// </summary>
    private Item[] items = new Item[4];
    private int countitems = 0;
    private float showCooldown;
    private bool isOnShowCooldown;
    private bool showInventory = false;

    private void Update()
    {
        if (showCooldown > 0 && isOnShowCooldown)
        {
            showCooldown -= Time.deltaTime;
        }
        else if (isOnShowCooldown)
        {
            isOnShowCooldown = false;
            CloseInventory();
        } 
    }

    public void AddItem(Item newItem)
    {
        items[countitems] = newItem;
        countitems++;
        RefreshInventory();
        ShowFirstItem();
    }

    public void RemoveItem(Item.ItemType name)
    {
        bool foundItem = false;
        // The last item has nothing after it to shift; the count drop below takes it off.
        for (int i = 0; i < countitems - 1; i++)
        {
            if (!foundItem)
            {
                if (items[i].itemtype == name)
                {
                    // The match is overwritten by its successor and that slot cleared, so later
                    // steps see a null and pull each next item down; for example removing key from
                    // [key, bucket, oil] gives [bucket, null, oil] and then [bucket, oil, null].
                    items[i] = items[i + 1];
                    items[i + 1] = null;
                    foundItem = true;
                }
            }
            else
            {
                if (items[i] == null)
                {
                    items[i] = items[i + 1];
                    items[i + 1] = null;
                }
            }
        }
        countitems--;
        RefreshInventory();
    }

    public bool HasItemWithName(Item.ItemType name)
    {
        for (int i = 0; i < countitems; i++)
        {
            if (items[i].itemtype == name)
            {
                return true;
            }
        }
        return false;
    }

    public bool HasItems()
    {
        if (countitems > 0)
        {
            return true;
        }
        return false;
    }

    private void RefreshInventory()
    {
        int count = 0;
        // Walks backwards so the newest item lands in slot 0; with items [key, bucket], slot 0
        // gets the bucket and slot 1 the key.
        for (int i = countitems - 1; i >= 0; i--)
        {
            slots[count].GetComponent<SpriteRenderer>().sprite = items[i].GetSprite();
            count++;
        }
    }

    //showInventory with userInput
    public void ToggleInventory()
    {
        // A running pop-up counts as open, so the toggle cancels it and shows the full view
        // instead of closing.
        if (showCooldown > 0)
        {
            showCooldown = 0;
            isOnShowCooldown = false;
            showInventory = true;
            ShowInventory();
        } else
        {
            if (showInventory)
            {
                showInventory = false;
                CloseInventory();
            }
            else
            {
                showInventory = true;
                ShowInventory();
            }
        }
    }


    private void ShowFirstItem()
    {
        transform.localPosition = new Vector3(-7.8f, -6.48f, 10);
        isOnShowCooldown = true;
        showCooldown = 2.5f;
    }

    public void ShowInventory()
    {
        // Each item raises the box by 1.49 units; with 2 items y is -7.97 + 2.98 = -4.99.
        transform.localPosition = new Vector3(-7.8f, -7.97f + 1.49f * countitems, 10);
    }

    private void CloseInventory()
    {
        transform.localPosition = new Vector3(-7.8f, -7.675f, 10);
    }
}
