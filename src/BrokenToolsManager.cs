using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the wear of the dropping tool: its sprites go from new to broken as method3durability
/// falls from 100 to 0.
/// </summary>
public class BrokenToolsManager : MonoBehaviour
{
    public static BrokenToolsManager instance;

    public SpriteRenderer droppingToolRenderer;
    public List<Sprite> droppingToolWearSprites = new List<Sprite>();

    private void Awake()
    {
        instance = this;
    }

    public void UpdateDroppingVisuals()
    {
        float wear = 1f - GameManager.method3durability / 100f;
        droppingToolRenderer.sprite = droppingToolWearSprites[(int)(wear * (droppingToolWearSprites.Count - 1) + 0.5f)];
    }
}
