/*
 * Draws this sprite in front of or behind a player by comparing heights. When the player is above
 * this object's y minus positionCorrection, the sorting order is raised by 100; otherwise it is
 * lowered back.
 */
using UnityEngine;

public class SpriteLayerManager : MonoBehaviour
{
    [SerializeField] private PlayerController positionReference;
    [SerializeField] private float positionCorrection = 0.5f;


    private SpriteRenderer sprite;
    private float yReferenceCoordinate;
    private float yReferenceDirection;

    private void Awake()
    {
        sprite = gameObject.GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        yReferenceCoordinate = positionReference.transform.position.y;
        yReferenceDirection = positionReference.GetComponent<Rigidbody2D>().velocity.y;

        if (yReferenceCoordinate > transform.position.y - positionCorrection)
        {
            // The 100 guards keep the shift from stacking, so an order of 5 only moves between 5
            // and 105.
            if (sprite.sortingOrder < 100)
            {
                sprite.sortingOrder += 100;
            }

        }
        else
        {
            if (sprite.sortingOrder >= 100)
            {
                sprite.sortingOrder -= 100;
            }
        }
    }

}
