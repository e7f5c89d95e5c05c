using UnityEngine;

/// <summary>
/// Marks a shop item: objectID is "shop_mod", "shop_atom" or "shop_liquid", and numberID is the
/// item's index. The scene sets both.
/// </summary>
public class ObjectID : MonoBehaviour
{
    public string objectID;
    public int numberID;
}
