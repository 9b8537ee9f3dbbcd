/*
 * Drives one of two linked player characters. While unlocked, Update reads input and feeds the
 * animator, and FixedUpdate moves the active character by velocity while the inactive one is
 * pinned to its counterpart. Interactables report themselves with a distance, and only the nearest
 * is kept for Space to use. Items go through the serialized inventory box, and time switching is
 * passed to the camera, which activates or deactivates the players.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    
    [SerializeField] private float movementSpeed = 5f;
    [SerializeField] private int timeZone;
    [SerializeField] private CameraFollow mainCamera;
    [SerializeField] private PlayerController otherPlayer;
    [SerializeField] private Animator animator;
    [SerializeField] private Inventorybox inventory;

    private Rigidbody2D rb;
    private InteractableObject interactable;
    /// <summary>
    /// Distance of the current interactable; 10000 stands for none, so the first report under it is
    /// accepted.
    /// </summary>
    private float interactableDistance = 10000f;
    private float verticalInput;
    private float horizontalInput;
    private bool isActivePlayer;
    /// <summary>
    /// Starts locked, so no input is read and the active character stays still until UnlockMovement
    /// is called.
    /// </summary>
    private bool isLocked = true;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        if (!isLocked)
        {
            horizontalInput = Input.GetAxisRaw("Horizontal");
            verticalInput = Input.GetAxisRaw("Vertical");

            if (Input.GetKeyDown(KeyCode.Space))
            {
                // Only the active character acts on Space and I, since both controllers read the
                // same keys.
                if (isActivePlayer && interactable != null)
                {
                    interactable.Use();
                }
            }
            if (Input.GetKeyDown(KeyCode.I))
            {
                if (isActivePlayer)
                {
                    inventory.ToggleInventory();
                }
            }

            animator.SetFloat("horizontalMovement", horizontalInput);
            animator.SetFloat("verticalMovement", verticalInput);
        }  
    }

    private void FixedUpdate()
    {
        if (isActivePlayer)
        {
            if (!isLocked)
            {
                // Normalizing keeps diagonal speed equal to straight speed; for example, input
                // (1,1) becomes about (0.71,0.71) times movementSpeed.
                rb.velocity = (Vector2.up * verticalInput + Vector2.right * horizontalInput).normalized * movementSpeed;
            }
            else
            {
                rb.velocity = Vector2.zero;
            }
        }
        else
        {
            // The inactive character follows the other one, offset along x by timeZone, so the two
            // keep the same relative position.
            rb.position = otherPlayer.transform.position + Vector3.right * timeZone;
        }
    }

    public void AddInteractable(InteractableObject newInteractable, float distance)
    {
        if (distance < interactableDistance)
        {
            interactable = newInteractable;
            interactableDistance = distance;
        }
    }

    public void AddItem(Item.ItemType name)
    {
        inventory.AddItem(new Item {itemtype = name});
    }

    /// <summary>
    /// Only clears when the removed object is the current one, and the distance goes back to the
    /// none value.
    /// </summary>
    public void RemoveInteractable(InteractableObject removedInteractable)
    {
        if (removedInteractable == interactable)
        {
            interactable = null;
            interactableDistance = 10000f;
        }
    }

    public void RemoveItem(Item.ItemType name)
    {
        if (inventory.HasItemWithName(name))
        {
            inventory.RemoveItem(name);
        }
    }

    public bool HasItem(Item.ItemType name)
    {
        return inventory.HasItemWithName(name);
    }

    /// <summary>
    /// Updates the stored distance if the reporting object is the current one, and otherwise takes
    /// it over when it is closer. A current object that moves away keeps its place until it is
    /// removed.
    /// </summary>
    public void NewDistance(InteractableObject movedInteractable, float distance)
    {
        if (movedInteractable == interactable)
        {
            interactableDistance = distance;
        }
        else if (distance < interactableDistance)
        {
            AddInteractable(movedInteractable, distance);
        }
    }

    public void ChangeTime()
    {
        mainCamera.ChangeFocus();
    }

    public void ActivatedPlayer()
    {
        isActivePlayer = true;
        foreach(BoxCollider2D child in GetComponents<BoxCollider2D>())
        {
            child.enabled = true;
        }
        
    }

    public void DeactivatedPlayer()
    {
        isActivePlayer = false;
        foreach (BoxCollider2D child in GetComponents<BoxCollider2D>())
        {
            child.enabled = false;
        }
    }

    public void LockMovement()
    {
        isLocked = true;
        verticalInput = 0;
        horizontalInput = 0;
    }

    public void UnlockMovement()
    {
        isLocked = false;
    }

    public void WakeUp()
    {
        animator.SetTrigger("IsAwake");
    }

    public bool HasInteractable()
    {
        if(interactable != null)
        {
            return true;
        }
        return false;
    }

    public bool HasTeleported()
    {
        return isActivePlayer;
    }

    public bool HasCollectedItem()
    {
        return inventory.HasItems();
    }
}
