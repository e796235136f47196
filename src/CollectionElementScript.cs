using UnityEngine;

/// <summary>
/// A card of the collection. universalIndex is the card's entry in GameManager.allItems; sorting
/// moves the card but keeps it.
/// </summary>
public class CollectionElementScript : MonoBehaviour
{
    public int universalIndex;
}
