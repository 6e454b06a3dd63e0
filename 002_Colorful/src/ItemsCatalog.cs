/*
 * Exposes the inspector item list through a static array so items can be looked up by id without a
 * reference to this component.
 */
using UnityEngine;

public class ItemsCatalog : MonoBehaviour {

    public enum CategoryItem
    {
        Neon,
        Rims,
        BodyCustom,
    }

    [System.Serializable]
    public class GameItems
    {
        public string nameItem;
        public CategoryItem category;
        public int idItem;
        public int priceItem;
    }

    public GameItems[] _items;
    public static GameItems[] items;

    void Awake()
    {
        items = _items;
    }

    /// <summary>
    /// Linear search by id; an unknown id returns a new empty item with id 0 and price 0 rather
    /// than null, and Awake must have run first.
    /// </summary>
    public static GameItems GetItemByID(int id)
    {
        foreach(var item in items)
        {
            if (item.idItem == id) return item;
        }
        return new GameItems();
    }
}
