/*
 * An inventory entry identified by its ItemType; GetSprite maps the type to the matching sprite on
 * the shared ItemAsset instance, which must have run Awake first, and returns null for any other
 * value.
 */
using UnityEngine;

public class Item
{
    public enum ItemType
    {
        key,
        bucket,
        bucket_water,
        bucket_oil,
        bucket_gunpowder
    }
    string itemName;
    public ItemType itemtype;

    public Sprite GetSprite()
    {
        switch (itemtype)
        {
            case ItemType.key:
                return ItemAsset.instance.key;
            case ItemType.bucket:
                return ItemAsset.instance.bucket;
            case ItemType.bucket_water:
                return ItemAsset.instance.bucket_water;
            case ItemType.bucket_oil:
                return ItemAsset.instance.bucket_oil;
            case ItemType.bucket_gunpowder:
                return ItemAsset.instance.bucket_gunpowder;
            default:
                return null;
        }
    }
}
