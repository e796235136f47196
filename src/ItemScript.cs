/*
 * Runs one destructible item through whichever of five destruction methods
 * GameManager.currentDestructionMethod selects: 1 cutting, 2 burning, 3 dropping, 4 shredding, 5
 * slicing, going by the branches below and the threshold lists they pick. ResetItem restores
 * colliders, sprites, scales and event counters for a new attempt. Update then advances the active
 * method each frame while GameManager.gameOn holds, turns its progress into itemDurability (1
 * intact, 0 broken) and calls BreakItem at the breaking point. After that it fires
 * threshold-driven objects, shakes, sounds, particles and sprite swaps, and publishes durability
 * through GameManager's static fields. Update reads the breaking point, threshold list and start
 * indices that only ResetItem sets, so ResetItem runs first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ItemScript : MonoBehaviour
{
    public int itemRarity;
    public int itemCategory;
    /// <summary>
    /// Slows cutting, raises cutting tool wear and divides the dropping crush amount in Update.
    /// </summary>
    public int itemToughness;
    /// <summary>
    /// 0 means not explosive; BreakItem maps 1 to 5 to the camera triggers "Shake1" to "Shake5" and
    /// hides the item's sprites for any value above 0.
    /// </summary>
    public int itemExplosive;
    /// <summary>
    /// Each point adds 50% to the burning rate in Update.
    /// </summary>
    public int itemFlamable;
    public bool collaborationItem;

    public Sprite itemImageSpriteUI;
    public Sprite itemSprite;

    /// <summary>
    /// Indexed by destruction method minus one, so it needs an entry for every method number used.
    /// The chosen entry is the fraction of the original size, radius or height at which the item
    /// counts as broken.
    /// </summary>
    public List<float> itemBreakingPoints;
    private float selectedBreakingPoint;

    /// <summary>
    /// Scales how much wider the item gets when crushed by dropping: up to itemWidener * 0.05 extra
    /// X scale at full crush.
    /// </summary>
    public float itemWidener;

    public string itemName;
    public string itemDescription;

    public string collabSender;
    public string collabMessage;

    public List<string> cuttingPositiveComments;
    public List<string> cuttingNegativeComments;
    public List<string> burningPositiveComments;
    public List<string> burningNegativeComments;
    public List<string> droppingPositiveComments;
    public List<string> droppingNegativeComments;
    public List<string> shreddingPositiveComments;
    public List<string> shreddingNegativeComments;
    public List<string> slicingPositiveComments;
    public List<string> slicingNegativeComments;

    /// <summary>
    /// Durability thresholds for shakes, sounds, particles and sprite swaps, one list per method.
    /// ResetItem copies the current method's list into additionalEventAtDurasSelected. Entry i is
    /// the threshold for the i-th shake, the i-th sound, the i-th particle system and the i-th
    /// sprite, so that list needs at least as many entries as the longest of those four lists.
    /// </summary>
    public List<float> additionalEventAtDurasCutting;
    public List<float> additionalEventAtDurasBurning;
    public List<float> additionalEventAtDurasDropping;
    public List<float> additionalEventAtDurasShredding;
    public List<float> additionalEventAtDurasSlicing;
    private List<float> additionalEventAtDurasSelected;

    /// <summary>
    /// Only the count is used: every entry fires the same "Shake1" trigger when its threshold is
    /// reached.
    /// </summary>
    public List<int> additionalShakes;
    /// <summary>
    /// Each next* index points at the next pending event in its list, or is -1 when the list is
    /// empty or used up, which makes Update skip it.
    /// </summary>
    private int nextShake;

    public List<AudioClip> additionalSounds;
    private int nextSound;

    public List<ParticleSystem> additionalParticles;
    private int nextParticles;

    public List<Sprite> additionalSprites;
    private int nextSprite;

    public List<AudioClip> breakSounds;
    public List<ParticleSystem> breakParticles;

    /// <summary>
    /// Played once, on the first frame a dropped tool touches the item.
    /// </summary>
    public List<AudioClip> crushedSounds;
    public GameObject crushedParticlesHolder;

    /// <summary>
    /// Paired by index with addItemsAtDuras: objects are hidden on reset and shown as durability
    /// falls past each threshold.
    /// </summary>
    public List<GameObject> itemsToAdd;
    public List<float> addItemsAtDuras;
    private int nextItemToAdd;

    /// <summary>
    /// Paired by index with disableItemsAtDuras: objects are shown on reset and hidden as
    /// durability falls past each threshold.
    /// </summary>
    public List<GameObject> itemsToDisable;
    public List<float> disableItemsAtDuras;
    private int nextItemToDisable;

    public SpriteRenderer mainSprite;
    public SpriteRenderer splitSprite;

    /// <summary>
    /// Burning progress from 0 upward; it also darkens the sprite by the same amount.
    /// </summary>
    private float burntPercentage;
    private float shredderPercentage;
    /// <summary>
    /// Burn progress at which the next burn spot is tried. It advances in steps of 1/(spot count +
    /// 1).
    /// </summary>
    private float nextBurnSpotAt;

    public GameObject burnSpotsHolder;
    public GameObject burntAshesParticles;
    public GameObject slicedRemains;

    public GameObject remains;

    /// <summary>
    /// Per-method switches that suppress remains, break sounds and break particles in BreakItem.
    /// </summary>
    public bool banCuttingSpecialBreak;
    public bool banBurningSpecialBreak;
    public bool banDroppingSpecialBreak;
    public bool banShreddingSpecialBreak;
    public bool banSlicingSpecialBreak;

    /// <summary>
    /// Reset to 1. Cutting, burning and dropping derive it so it reaches 0 at the breaking point.
    /// Shredding and slicing copy it from GameManager.
    /// </summary>
    public float itemDurability;

    /// <summary>
    /// Set by the first ResetItem so original collider geometry and slice part positions are
    /// captured only once.
    /// </summary>
    private bool startStuffMade;

    /// <summary>
    /// Current and target X/Y scale of the crush animation; 1 means unsquashed.
    /// </summary>
    private float crushedX;
    private float crushedY;
    private float targetCrushedX;
    private float targetCrushedY;
    public bool gettingCrushed;

    /// <summary>
    /// The collider tested against the tool. ResetItem re-points it to the box or circle component
    /// on its own object, matching the collider it enables.
    /// </summary>
    public Collider2D colliderAny;
    public BoxCollider2D colliderBox;
    public CircleCollider2D colliderCircle;
    public GameObject colliderMasterHolder; 
    public GameObject colliderHolder;
    public GameObject colliderTestingObject;
    /// <summary>
    /// Working box geometry that cutting shrinks each frame and writes back to colliderBox.
    /// </summary>
    public float boxColliderOffsetX;
    public float boxColliderOffsetY;
    public float boxColliderSizeX;
    public float boxColliderSizeY;

    /// <summary>
    /// Recomputed every cutting frame: the rate in units per second at which collider size or
    /// radius shrinks.
    /// </summary>
    private float cuttingSpeed;

    public List<Color> shreddingColors;
    public Color cuttingColor;

    /// <summary>
    /// Captured once from the collider, so every reset restores the uncut shape rather than a
    /// shrunken one.
    /// </summary>
    private float boxColliderOriginalOffsetX;
    private float boxColliderOriginalOffsetY;
    private float boxColliderOriginalSizeX;
    private float boxColliderOriginalSizeY;

    /// <summary>
    /// Working circle geometry that cutting shrinks each frame and writes back to colliderCircle.
    /// </summary>
    public float circleColliderOffsetX;
    public float circleColliderOffsetY;
    public float circleColliderRadius;
    private float circleColliderOriginalOffsetX;
    private float circleColliderOriginalOffsetY;
    private float circleColliderOriginalRadius;

    /// <summary>
    /// Resting local positions of the four slice pieces, captured once and restored when slicing
    /// starts again.
    /// </summary>
    private Vector2 slicedPart1position;
    private Vector2 slicedPart2position;
    private Vector2 slicedPart3position;
    private Vector2 slicedPart4position;

    public GameObject slicedPart1Object, slicedPart2Object, slicedPart3Object, slicedPart4Object;

    /// <summary>
    /// When above 0, replaces the sprite texture height used to place the collider holders.
    /// </summary>
    public int overrideItemHeigth;

    /// <summary>
    /// Returns every piece of per-attempt state to its start for the current destruction method. It
    /// restores collider geometry from the captured originals and enables one collider type. It
    /// picks the breaking point and the threshold list, hides or shows threshold objects and burn
    /// spots, and places the tutorial ring on the collider centre.
    /// </summary>
    public void ResetItem()
    {
        // Each event index starts at 0 if its list has entries, else -1, so Update never indexes
        // an empty list.
        if (itemsToAdd.Count > 0)
        {
            nextItemToAdd = 0;
        }
        else
        {
            nextItemToAdd = -1;
        }
        if (itemsToDisable.Count > 0)
        {
            nextItemToDisable = 0;
        }
        else
        {
            nextItemToDisable = -1;
        }
        if (additionalShakes.Count > 0)
        {
            nextShake = 0;
        }
        else
        {
            nextShake = -1;
        }
        if (additionalSounds.Count > 0)
        {
            nextSound = 0;
        }
        else
        {
            nextSound = -1;
        }
        if (additionalParticles.Count > 0)
        {
            nextParticles = 0;
        }
        else
        {
            nextParticles = -1;
        }
        if (additionalSprites.Count > 0)
        {
            nextSprite = 0;
        }
        else
        {
            nextSprite = -1;
        }

        //init item stuff
        if (startStuffMade == false)
        {
            startStuffMade = true;
            slicedPart1position = slicedPart1Object.transform.localPosition;
            slicedPart2position = slicedPart2Object.transform.localPosition;
            slicedPart3position = slicedPart3Object.transform.localPosition;
            slicedPart4position = slicedPart4Object.transform.localPosition;
            // Both lookups run on colliderAny's own object. A type not found there leaves that
            // field as assigned.
            if (colliderAny.GetComponent<BoxCollider2D>() != null)
            {
                colliderBox = colliderAny.GetComponent<BoxCollider2D>();
            }
            if (colliderAny.GetComponent<CircleCollider2D>() != null)
            {
                colliderCircle = colliderAny.GetComponent<CircleCollider2D>();
            }
            if (colliderBox != null)
            {
                boxColliderOriginalOffsetX = colliderBox.offset.x;
                boxColliderOriginalOffsetY = colliderBox.offset.y;
                boxColliderOriginalSizeX = colliderBox.size.x;
                boxColliderOriginalSizeY = colliderBox.size.y;
            }
            if (colliderCircle != null)
            {
                circleColliderOriginalOffsetX = colliderCircle.offset.x;
                circleColliderOriginalOffsetY = colliderCircle.offset.y;
                circleColliderOriginalRadius = colliderCircle.radius;
            }
        }
        // Writes the originals into both the working fields and the live collider. Update shrinks
        // the working fields and copies them out, so both must start equal.
        if (colliderBox != null)
        {
           
            boxColliderOffsetX = boxColliderOriginalOffsetX;
            boxColliderOffsetY = boxColliderOriginalOffsetY;
            boxColliderSizeX = boxColliderOriginalSizeX;
            boxColliderSizeY = boxColliderOriginalSizeY;
            colliderBox.offset = new Vector2(boxColliderOffsetX, boxColliderOffsetY);
            colliderBox.size = new Vector2(boxColliderSizeX, boxColliderSizeY);
        }
        if (colliderCircle != null)
        {
            circleColliderOffsetX = circleColliderOriginalOffsetX;
            circleColliderOffsetY = circleColliderOriginalOffsetY;
            circleColliderRadius = circleColliderOriginalRadius;
            colliderCircle.radius = circleColliderRadius;
            colliderCircle.offset = new Vector2(circleColliderOffsetX, circleColliderOffsetY);
        }

        // Texture height in pixels divided by 200 gives the holder offsets. For example, a
        // 400-pixel texture puts colliderMasterHolder at y 2 and colliderHolder at y -2.
        int itemSpriteHeigth = itemSprite.texture.height;

        if (overrideItemHeigth > 0)
        {
            itemSpriteHeigth = overrideItemHeigth;
        }

        colliderMasterHolder.transform.localPosition = new Vector2(0, itemSpriteHeigth / 200f);
        colliderHolder.transform.localPosition = new Vector2(0, -(itemSpriteHeigth / 200f));

        // Methods 1, 2, 4 and 5 run the box block and then the circle block, so an item with both
        // colliders ends with only the circle enabled and colliderAny pointing at it.
        if (GameManager.currentDestructionMethod == 1)
        {
            if (colliderBox != null)
            {
                colliderBox.enabled = true;
                if (colliderCircle != null)
                {
                    colliderCircle.enabled = false;
                }
                colliderAny = colliderAny.GetComponent<BoxCollider2D>();
            }
            if (colliderCircle != null)
            {
                colliderCircle.enabled = true;
                if (colliderBox != null)
                {
                    colliderBox.enabled = false;
                }
                colliderAny = colliderAny.GetComponent<CircleCollider2D>();
            }

            additionalEventAtDurasSelected = additionalEventAtDurasCutting;
        }
        if (GameManager.currentDestructionMethod == 2)
        {
            if (colliderBox != null)
            {
                colliderBox.enabled = true;
                if (colliderCircle != null)
                {
                    colliderCircle.enabled = false;
                }
                colliderAny = colliderAny.GetComponent<BoxCollider2D>();
            }
            if (colliderCircle != null)
            {
                if (colliderBox != null)
                {
                    colliderBox.enabled = false;
                }
                colliderCircle.enabled = true;
                colliderAny = colliderAny.GetComponent<CircleCollider2D>();
            }
            additionalEventAtDurasSelected = additionalEventAtDurasBurning;

        }
        // Dropping only picks its threshold list here. Its collider choice comes in the later
        // method 3 block.
        if (GameManager.currentDestructionMethod == 3)
        {
            additionalEventAtDurasSelected = additionalEventAtDurasDropping;

        }
        if (GameManager.currentDestructionMethod == 4)
        {
            if (colliderBox != null)
            {
                colliderBox.enabled = true;
                if (colliderCircle != null)
                {
                    colliderCircle.enabled = false;
                }
                colliderAny = colliderAny.GetComponent<BoxCollider2D>();
            }
            if (colliderCircle != null)
            {
                if (colliderBox != null)
                {
                    colliderBox.enabled = false;
                }
                colliderCircle.enabled = true;
                colliderAny = colliderAny.GetComponent<CircleCollider2D>();
            }
            // Shredding zeroes both holder positions, cancelling the height-based offsets set
            // above.
            colliderMasterHolder.transform.localPosition = new Vector2(0, 0);
            colliderHolder.transform.localPosition = new Vector2(0, 0);
            additionalEventAtDurasSelected = additionalEventAtDurasShredding;
        }
        // Slicing puts the four pieces back at their recorded positions with zero rotation.
        if (GameManager.currentDestructionMethod == 5)
        {
            slicedPart1Object.transform.localPosition = slicedPart1position;
            slicedPart2Object.transform.localPosition = slicedPart2position;
            slicedPart3Object.transform.localPosition = slicedPart3position;
            slicedPart4Object.transform.localPosition = slicedPart4position;

            slicedPart1Object.transform.rotation = Quaternion.Euler(0, 0, 0);
            slicedPart2Object.transform.rotation = Quaternion.Euler(0, 0, 0);
            slicedPart3Object.transform.rotation = Quaternion.Euler(0, 0, 0);
            slicedPart4Object.transform.rotation = Quaternion.Euler(0, 0, 0);

            if (colliderBox != null)
            {
                colliderBox.enabled = true;
                if (colliderCircle != null)
                {
                    colliderCircle.enabled = false;
                }
                colliderAny = colliderAny.GetComponent<BoxCollider2D>();
            }
            if (colliderCircle != null)
            {
                if (colliderBox != null)
                {
                    colliderBox.enabled = false;
                }
                colliderCircle.enabled = true;
                colliderAny = colliderAny.GetComponent<CircleCollider2D>();
            }
            additionalEventAtDurasSelected = additionalEventAtDurasSlicing;
        }

        // Dropping runs the circle block first and the box block second, so an item with both
        // colliders ends with the box enabled, the opposite of the other methods.
        if(GameManager.currentDestructionMethod == 3)
        {
            if (colliderCircle != null)
            {
                if (colliderBox != null)
                {
                    colliderBox.enabled = false;
                }
                colliderCircle.enabled = true;
                colliderAny = colliderAny.GetComponent<CircleCollider2D>();
            }
            if (colliderBox != null)
            {
                colliderBox.enabled = true;
                if (colliderCircle != null)
                {
                    colliderCircle.enabled = false;
                }
                colliderAny = colliderAny.GetComponent<BoxCollider2D>();
            }
        }

        // Restored because a dropping impact may turn this collider solid.
        colliderHolder.GetComponent<BoxCollider2D>().isTrigger = true;
        colliderHolder.transform.localScale = new Vector2(1, 1);
        // Child 0 is the object the crush animation squashes, so its scale returns to 1 here.
        gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
        gettingCrushed = false;

        // Method numbers 1 to 5 map to list indices 0 to 4.
        selectedBreakingPoint = itemBreakingPoints[GameManager.currentDestructionMethod - 1];

        itemDurability = 1;
        crushedX = 1;
        crushedY = 1;

        if (remains != null)
        {
            remains.SetActive(false);
        }

        // Threshold objects return to their start state: objects to add hidden, objects to disable
        // shown.
        foreach (GameObject itemToAdd in itemsToAdd)
        {
            itemToAdd.SetActive(false);
        }
        foreach (GameObject itemToDisable in itemsToDisable)
        {
            itemToDisable.SetActive(true);
        }

        mainSprite.enabled = true;
        splitSprite.enabled = false;
        mainSprite.sprite = itemSprite;
        mainSprite.color = new Color(1, 1, 1);
        burntAshesParticles.SetActive(false);
        slicedRemains.SetActive(false);
        colliderMasterHolder.gameObject.transform.localScale = new Vector2(1, 1);
        GameManager.cuttingForce = 0;

        burntPercentage = 0;
        shredderPercentage = 0;
        nextBurnSpotAt = 0;

        // The first burn spot is due at 1/(n+1) of full burn. With 4 spots, tries come due at 0.2,
        // 0.4, 0.6 and 0.8.
        nextBurnSpotAt += 1f / (burnSpotsHolder.transform.childCount + 1f);

        foreach (Transform burnSpot in burnSpotsHolder.transform)
        {
            burnSpot.gameObject.SetActive(false);
        }
        // The testing object marks the collider centre: the circle's if present, otherwise the
        // box's. The tutorial ring is placed there.
        if (colliderCircle != null)
        {
            colliderTestingObject.transform.localPosition = new Vector2(circleColliderOffsetX, circleColliderOffsetY);
        }
        else if(colliderBox != null)
        {
            colliderTestingObject.transform.localPosition = new Vector2(boxColliderOffsetX, boxColliderOffsetY);
        }
        GameManager.destroyingTutorialRingPosition = colliderTestingObject.transform.position;
        GameManager.instance.destroyingTutorialRing.transform.position = colliderTestingObject.transform.position;
    }

    /// <summary>
    /// Advances only the active method while GameManager.gameOn is true, and keeps itemDurability
    /// current. The threshold events and the global durability update below run every frame, even
    /// when the game is off.
    /// </summary>
    void Update()
    {
        if (GameManager.gameOn)
        {
            // The testing object follows the shrinking collider's centre each frame, so the
            // blade-side checks below compare against the current shape.
            if (GameManager.currentDestructionMethod == 1)
            {
                if (colliderCircle != null)
                {
                    colliderTestingObject.transform.localPosition = new Vector2(circleColliderOffsetX, circleColliderOffsetY);
                }
                else if (colliderBox != null)
                {
                    colliderTestingObject.transform.localPosition = new Vector2(boxColliderOffsetX, boxColliderOffsetY);
                }
                GameManager.destroyingTutorialRingPosition = colliderTestingObject.transform.position;
                // While touching, timeWithOutDestroying is reset to 0 if above 0.1 and then counts
                // down. While not touching it counts up.
                if (colliderAny.IsTouching(GameManager.instance.currentToolCollider))
                {
                    if (GameManager.timeWithOutDestroying > 0.1f)
                    {
                        GameManager.timeWithOutDestroying = 0;
                    }

                    // Touching adds 0.5 per frame and releasing subtracts 0.5. From 0, frames give
                    // 0.5, 1.0, then 1.5, so the cutting sound starts on the third touching frame
                    // and the value is capped at 1.4. After release it goes 0.9, 0.4, -0.1, so the
                    // flag clears on the third frame off.
                    GameManager.cuttingInProgressFloat += 0.5f;

                    if (GameManager.cuttingInProgressFloat > 1f)
                    {
                        if (GameManager.cuttingInProgressBool == false)
                        {
                            SoundManager.instance.EnterCutting();
                        }
                        GameManager.cuttingInProgressBool = true;
                        if (GameManager.cuttingInProgressFloat > 1.4f)
                        {
                            GameManager.cuttingInProgressFloat = 1.4f;
                        }
                    }

                    // For example, toughness 5 and cuttingLevel 0 give (0.05 - 0.02) * 3 * 1 =
                    // 0.09, then * 1.5 = 0.135, then * 0.75 = 0.10125 units per second. An
                    // incomplete tutorial multiplies this by 1.33 and an active bolt booster
                    // doubles it.
                    cuttingSpeed = (0.05f - (0.004f * itemToughness)) * 3f * (1f + (GameManager.cuttingLevel * 0.2f));
                    cuttingSpeed *= 1.5f;
                    cuttingSpeed *= 1 - (0.05f * itemToughness);
                    if (GameManager.tutorialCompleted == false)
                    {
                        cuttingSpeed *= 1.33f;
                    }
                    if (GameManager.boltBoosterDuration > 0)
                    {
                        cuttingSpeed *= 2;
                    }

                    // Circles cut at a third of the speed. Each axis moves the centre 1.5 speed
                    // away from the blade and shrinks the radius by one speed, so the radius can
                    // lose up to two speeds per second. The near edge recedes 2.5 speeds and the
                    // far edge 0.5.
                    if (colliderCircle != null)
                    {
                        cuttingSpeed *= 0.33f;
                        if (circleColliderRadius > 0.01f)
                        {
                            if (GameManager.instance.selectedCuttingBlade.transform.position.x > colliderTestingObject.transform.position.x)
                            {
                                circleColliderOffsetX -= cuttingSpeed * 1.5f * Time.deltaTime;
                                circleColliderRadius -= cuttingSpeed * Time.deltaTime;
                            }
                            else
                            {
                                circleColliderOffsetX += cuttingSpeed * 1.5f * Time.deltaTime;
                                circleColliderRadius -= cuttingSpeed * Time.deltaTime;
                            }
                        }
                        if (circleColliderRadius > 0.01f)
                        {
                            if (GameManager.instance.selectedCuttingBlade.transform.position.y > colliderTestingObject.transform.position.y)
                            {
                                circleColliderOffsetY -= cuttingSpeed * 1.5f * Time.deltaTime;
                                circleColliderRadius -= cuttingSpeed * Time.deltaTime;
                            }
                            else
                            {
                                circleColliderOffsetY += cuttingSpeed * 1.5f * Time.deltaTime;
                                circleColliderRadius -= cuttingSpeed * Time.deltaTime;
                            }
                        }
                        colliderCircle.offset = new Vector2(circleColliderOffsetX, circleColliderOffsetY);
                        colliderCircle.radius = circleColliderRadius;
                        // Only the live collider is clamped to 0.01; the working radius can end
                        // just below it.
                        if(colliderCircle.radius < 0.01f)
                        {
                            colliderCircle.radius = 0.01f;
                        }
                    }
                    else if (colliderBox != null)
                    {
                        // The centre moves half the size reduction away from the blade, so the
                        // edge far from the blade stays fixed and only the near edge recedes. For
                        // example, blade to the right and a shrink of 0.1 move the right edge by
                        // -0.1 and the left edge by 0.
                        if (boxColliderSizeX > 0.01f)
                        {
                            if (GameManager.instance.selectedCuttingBlade.transform.position.x > colliderTestingObject.transform.position.x)
                            {
                                boxColliderOffsetX -= cuttingSpeed / 2f * Time.deltaTime;
                                boxColliderSizeX -= (cuttingSpeed) * Time.deltaTime;

                            }
                            else
                            {
                                boxColliderOffsetX += cuttingSpeed / 2f * Time.deltaTime;
                                boxColliderSizeX -= (cuttingSpeed) * Time.deltaTime;
                            }
                        }
                        if (boxColliderSizeY > 0.01f)
                        {
                            if (GameManager.instance.selectedCuttingBlade.transform.position.y > colliderTestingObject.transform.position.y)
                            {
                                boxColliderOffsetY -= cuttingSpeed / 2f * Time.deltaTime;
                                boxColliderSizeY -= (cuttingSpeed) * Time.deltaTime;
                            }
                            else
                            {
                                boxColliderOffsetY += cuttingSpeed / 2f * Time.deltaTime;
                                boxColliderSizeY -= (cuttingSpeed) * Time.deltaTime;
                            }
                        }
                        colliderBox.offset = new Vector2(boxColliderOffsetX, boxColliderOffsetY);
                        colliderBox.size = new Vector2(boxColliderSizeX, boxColliderSizeY);

                        if(colliderBox.size.x < 0.01f)
                        {
                            colliderBox.size = new Vector2(0.01f, colliderBox.size.y);
                        }
                        if(colliderBox.size.y < 0.01f)
                        {
                            colliderBox.size = new Vector2(colliderBox.size.x, 0.01f);
                        }
                    }
                    // Cutting force rises 0.6 per second while touching, up to 4, and falls 1 per
                    // second otherwise. Tool wear per second is 3 * (1 + force) * (1 + 0.3 *
                    // toughness) * (1 - 0.1 * cuttingLevel). With toughness 5 and level 0 that is
                    // 7.5 at force 0 and 37.5 at force 4. An active bolt booster stops the wear.
                    GameManager.instance.selectedCuttingParticleSystem.enableEmission = true;
                    GameManager.cuttingForce += 0.6f * Time.deltaTime;
                    if (GameManager.cuttingForce >= 4f)
                    {
                        GameManager.cuttingForce = 4f;
                        
                    }
                    if (GameManager.boltBoosterDuration <= 0f)
                    {
                        float method1durabilityDecrease = 3f * (1f + GameManager.cuttingForce);
                        method1durabilityDecrease *= 1 + (itemToughness * 0.3f);
                        method1durabilityDecrease *= 1 - (GameManager.cuttingLevel * 0.1f);
                        GameManager.method1durability -= method1durabilityDecrease * Time.deltaTime;
                    }
                    
                    if (GameManager.method1durability < 0)
                    {
                        GameManager.method1durability = 0;
                    }
                    GameManager.timeWithOutDestroying -= 1 * Time.deltaTime;
                }
                else
                {
                    GameManager.timeWithOutDestroying += 1 * Time.deltaTime;
                    GameManager.cuttingInProgressFloat -= 0.5f;
                    if (GameManager.cuttingInProgressFloat < 0f)
                    {
                        GameManager.cuttingInProgressFloat = 0f;
                        GameManager.cuttingInProgressBool = false;
                    }
                    GameManager.cuttingForce -= 1 * Time.deltaTime;
                    if (GameManager.cuttingForce < 0)
                    {
                        GameManager.cuttingForce = 0;
                    }
                    GameManager.instance.selectedCuttingParticleSystem.enableEmission = false;
                }

                // Each axis is 1 at the original size and 0 at the breaking fraction. With
                // original width 2 and breaking point 0.25, a width of 1.25 gives 1 - 0.75/1.5 =
                // 0.5. Both axes are clamped at 0, so their average reaches 0 only when both axes
                // are at or below the breaking fraction.
                if (colliderBox != null)
                {

                    bool itemIsBroken = false;
                    float colliderBoxWidthBroken = 1 - ((boxColliderOriginalSizeX - colliderBox.size.x) / (boxColliderOriginalSizeX - boxColliderOriginalSizeX * selectedBreakingPoint));
                    float colliderBoxHeightBroken = 1 - ((boxColliderOriginalSizeY - colliderBox.size.y) / (boxColliderOriginalSizeY - boxColliderOriginalSizeY * selectedBreakingPoint));

                    if (colliderBoxWidthBroken < 0f)
                    {
                        colliderBoxWidthBroken = 0f;
                    }
                    if (colliderBoxHeightBroken < 0f)
                    {
                        colliderBoxHeightBroken = 0f;
                    }

                    
                    itemDurability = (colliderBoxWidthBroken + colliderBoxHeightBroken) / 2f;

                    if (itemDurability <= 0f)
                    {
                        itemIsBroken = true;
                    }

                    if (itemIsBroken)
                    {
                        if (GameManager.gameOn)
                        {
                            BreakItem();
                        }
                    }
                }
                // Uses the same formula on the radius. When both colliders exist this value is
                // computed second, so it is the one kept.
                if (colliderCircle != null)
                {

                    float colliderCircleBroken = 1 - ((circleColliderOriginalRadius - colliderCircle.radius) / (circleColliderOriginalRadius - circleColliderOriginalRadius * selectedBreakingPoint));

                    if (colliderCircleBroken < 0f)
                    {
                        colliderCircleBroken = 0f;
                    }

                    itemDurability = colliderCircleBroken;


                    if (itemDurability <= 0f)
                    {
                        // The split animation state and split sprite are shown before BreakItem,
                        // which sets them again for cutting unless the item is explosive.
                        mainSprite.GetComponent<Animator>().SetInteger("State", 1);
                        splitSprite.enabled = true;

                        if (GameManager.gameOn)
                        {
                            BreakItem();
                        }
                    }
                }
            }
            // Burning progress rises only while the tool touches, but the burn-spot and break
            // checks below run every frame.
            if (GameManager.currentDestructionMethod == 2)
            {
                if (colliderAny.IsTouching(GameManager.instance.currentToolCollider))
                {
                    if (GameManager.timeWithOutDestroying > 0.1f)
                    {
                        GameManager.timeWithOutDestroying = 0;
                    }
                    GameManager.timeWithOutDestroying -= 1 * Time.deltaTime;

                    
                    // Burn rate per second is 0.02 * (1 + 0.5 * flamable) * (1 + 0.15 *
                    // burningLevel), times 1.33 during the tutorial and 2 with the booster. For
                    // example, flamable 2 and level 0 give 0.04, a full burn of 1.0 in 25 seconds.
                    // Tool wear is 6 * (1 - 0.1 * burningLevel) per second unless the booster is
                    // active.
                    float burnSpeed = 0.02f;
                    if (GameManager.tutorialCompleted == false)
                    {
                        burnSpeed *= 1.33f;
                    }
                    if (GameManager.boltBoosterDuration > 0)
                    {
                        burnSpeed *= 2;
                    }
                    burntPercentage += burnSpeed * (1f + (itemFlamable * 0.5f)) * (1f + (GameManager.burningLevel * 0.15f)) * Time.deltaTime;
                    
                    mainSprite.color = new Color(1 - burntPercentage, 1 - burntPercentage, 1 - burntPercentage);
                    if (GameManager.boltBoosterDuration <= 0f)
                    {
                        float method2durabilityDecrease = 6f;
                        method2durabilityDecrease *= 1 - (GameManager.burningLevel * 0.1f);
                        GameManager.method2durability -= method2durabilityDecrease * Time.deltaTime;
                    }
                    if (GameManager.method2durability < 0)
                    {
                        GameManager.method2durability = 0;
                    }
                }
                else
                {
                    GameManager.timeWithOutDestroying += 1 * Time.deltaTime;
                }

                if (burntPercentage >= nextBurnSpotAt)
                {
                    nextBurnSpotAt += 1f / (burnSpotsHolder.transform.childCount + 1f);

                    // A random spot is picked. If it is already lit nothing shows, but the next
                    // threshold has already advanced, so that try is used up.
                    GameObject burnSpot = burnSpotsHolder.transform.GetChild(Random.Range(0, burnSpotsHolder.transform.childCount)).gameObject;
                    if (!burnSpot.activeInHierarchy)
                    {
                        burnSpot.SetActive(true);
                        SoundManager.instance.BurnSoundFunction();
                    }
                }

                // This reduces to 1 - burnt / (1 - breakingPoint). With breaking point 0.2,
                // burning 0.4 gives 0.5 and the item breaks at 0.8.
                itemDurability = 1 - ((0 - burntPercentage) / (0 - (1 - selectedBreakingPoint)));

                if (burntPercentage >= 1 - selectedBreakingPoint)
                {
                    if (GameManager.gameOn)
                    {
                        BreakItem();
                    }
                }
            }
            if (GameManager.currentDestructionMethod == 3)
            {
                if (colliderAny.IsTouching(GameManager.instance.currentToolCollider))
                {
                    // Impact effects, tool wear and the crush target are all computed once, on the
                    // first touching frame. gettingCrushed blocks repeats.
                    if (gettingCrushed == false)
                    {
                        foreach (AudioClip crushedSound in crushedSounds)
                        {
                            SoundManager.instance.PlayRequestedClip(crushedSound);
                        }
                        if (crushedParticlesHolder != null)
                        {
                            foreach (Transform crushedParticle in crushedParticlesHolder.transform)
                            {
                                crushedParticle.GetComponent<ParticleSystem>().Play();
                            }
                        }

                        SoundManager.instance.PlayRandomCrushSound();
                        GameManager.droppingHasHitItem = true;
                        gettingCrushed = true;
                        GameManager.instance.cameraShakeAnimator.SetTrigger("Shake");
                        GameManager.instance.roofParticles.Play();

                        // Wear uses GameManager.currentItemToughness rather than this item's
                        // field. Toughness 5 and droppingLevel 0 cost 25 * 2.5 = 62.5 per impact,
                        // skipped while the booster is active.
                        float method3durabilityDecrease = 25f * (1f +(GameManager.currentItemToughness * 0.3f)) * (1 - (GameManager.droppingLevel * 0.1f));
                        if (GameManager.boltBoosterDuration <= 0f)
                        {
                            GameManager.method3durability -= method3durabilityDecrease;
                        }
                        
                        if (GameManager.method3durability <= 0)
                        {
                            GameManager.method3durability = 0;
                        }

                        BrokenToolsManager.instance.UpdateDroppingVisuals();

                        // The share of height that may be crushed before breaking: 1 minus the
                        // breaking point.
                        float totalPossibleCrush = 1f - selectedBreakingPoint;

                        // A tool at x 0 doubles the crush, at x 0.5 multiplies it by 1.5, and at
                        // |x| 1 or more adds no bonus.
                        float distanceEffect = 2f - (Mathf.Abs(GameManager.instance.selectedDroppingTool.transform.position.x));
                        if (distanceEffect <= 1f)
                        {
                            distanceEffect = 1f;
                        }

                        // For example, breaking point 0.3, toughness 5, droppingLevel 2 and tool x
                        // 0.5 give 0.7 / 5 * 2 = 0.28, then * 1.5 = 0.42. The result is capped at
                        // 0.95.
                        float crushAmount = ((totalPossibleCrush / (itemToughness)) * GameManager.droppingLevel);
                        crushAmount *= distanceEffect;

                        if (crushAmount >= 0.95f)
                        {
                            crushAmount = 0.95f;
                        }                   

                        // Any squash an earlier impact already gave colliderHolder since the last
                        // reset is subtracted again, so impacts stack. After a reset this is 0.
                        float tempScaleY = 1 - colliderHolder.transform.localScale.y;

                        Debug.Log(tempScaleY);

                        // With the 0.42 example and no earlier squash, the target height is 0.58,
                        // floored at 0.05. The target width is 1 + itemWidener * 0.05 * (0.42 /
                        // 0.7), which is 1 + itemWidener * 0.03.
                        targetCrushedY = 1 - crushAmount - tempScaleY;
                        if (targetCrushedY < 0.05f)
                        {
                            targetCrushedY = 0.05f;
                        }

                        targetCrushedX = 1 + itemWidener * 0.05f * ((crushAmount / totalPossibleCrush));
                       
                        colliderHolder.transform.localScale = new Vector2(targetCrushedX, targetCrushedY);

                        // The crushed collider turns solid unless the item has remains, in which
                        // case it stays a trigger.
                        colliderHolder.GetComponent<BoxCollider2D>().isTrigger = false;

                        if (remains != null)
                        {
                            colliderHolder.GetComponent<BoxCollider2D>().isTrigger = true;
                        }

                        StartCoroutine(DroppingAfterMath());

                    }
                }
                // Each frame the animation widens 1 per second toward targetCrushedX and drops 6
                // per second toward targetCrushedY, so a fall from 1 to 0.58 takes about 0.07
                // seconds. Durability is 1 - (1 - crushedY) / (1 - breakingPoint), so 0.58 with
                // breaking point 0.3 gives 0.4.
                if (gettingCrushed)
                {
                    crushedX += 1 * Time.deltaTime;
                    if (crushedX > targetCrushedX)
                    {
                        crushedX = targetCrushedX;
                    }

                     crushedY -= 6 * Time.deltaTime;
                    

                    if (crushedY < targetCrushedY)
                    {
                        crushedY = targetCrushedY;
                    }

                    gameObject.transform.GetChild(0).transform.localScale = new Vector2(crushedX, crushedY);
                    itemDurability = 1 - ((1 - crushedY) / (1 - selectedBreakingPoint));
                    if (crushedY <= selectedBreakingPoint)
                    {
                        BreakItem();
                    }
                }
            }
            // Shredding and slicing progress come from GameManager; here they are only copied into
            // durability.
            if (GameManager.currentDestructionMethod == 4)
            {

                itemDurability = GameManager.shreddingPercentage;
            }
            if (GameManager.currentDestructionMethod == 5)
            {
                itemDurability = GameManager.slicingPercentage;

                if (colliderAny.IsTouching(GameManager.instance.currentToolCollider))
                {
                    // The slicing sound starts only on the frame contact begins; losing contact
                    // clears the flag.
                    if (GameManager.slicingInProgress == false)
                    {
                        SoundManager.instance.EnterSlicing();
                    }
                    GameManager.slicingInProgress = true;
                }
                else
                {
                    GameManager.slicingInProgress = false;
                }
            }
        }
        // Each list advances by at most one entry per frame, and an entry is checked only after
        // all earlier ones have fired.
        if (nextItemToAdd >= 0)
        {
            if (itemDurability <= addItemsAtDuras[nextItemToAdd])
            {
                if (GameManager.currentDestructionMethod != 4)
                {
                    itemsToAdd[nextItemToAdd].gameObject.SetActive(true);
                }
                // Shredding walks the objects from the end. With three objects the first threshold
                // acts on the last one.
                if (GameManager.currentDestructionMethod == 4)
                {
                    itemsToAdd[(itemsToAdd.Count - 1) - nextItemToAdd].gameObject.SetActive(true);
                }
                nextItemToAdd += 1;

                if (nextItemToAdd > itemsToAdd.Count - 1)
                {
                    nextItemToAdd = -1;
                }
            }
        }
        if (nextItemToDisable >= 0)
        {
            if (itemDurability <= disableItemsAtDuras[nextItemToDisable])
            {
                if (GameManager.currentDestructionMethod != 4)
                {
                    itemsToDisable[nextItemToDisable].gameObject.SetActive(false);
                }
                if (GameManager.currentDestructionMethod == 4)
                {
                    itemsToDisable[(itemsToDisable.Count - 1) - nextItemToDisable].gameObject.SetActive(false);
                }
                nextItemToDisable += 1;

                if (nextItemToDisable > itemsToDisable.Count - 1)
                {
                    nextItemToDisable = -1;
                }
            }
        }

        // These four counters share one threshold list but stop at their own list lengths. With
        // thresholds [0.8, 0.5], two sounds and one sprite, 0.8 plays sound 0 and swaps the
        // sprite, while 0.5 plays sound 1 only.
        if (nextShake >= 0)
        {
            if (itemDurability <= additionalEventAtDurasSelected[nextShake])
            {
                GameManager.instance.cameraExplosionShakeAnimator.SetTrigger("Shake1");
                nextShake += 1;
                if (nextShake > additionalShakes.Count - 1)
                {
                    nextShake = -1;
                }
            }
        }
        if (nextSound >= 0)
        {
            if (itemDurability <= additionalEventAtDurasSelected[nextSound])
            {
                SoundManager.instance.PlayRequestedClip(additionalSounds[nextSound]);
                nextSound += 1;
                if (nextSound > additionalSounds.Count - 1)
                {
                    nextSound = -1;
                }
            }
        }
        if (nextParticles >= 0)
        {
            if (itemDurability <= additionalEventAtDurasSelected[nextParticles])
            {
                additionalParticles[nextParticles].Play();
                nextParticles += 1;
                if (nextParticles > additionalParticles.Count - 1)
                {
                    nextParticles = -1;
                }
            }
        }
        if (nextSprite >= 0)
        {
            if (itemDurability <= additionalEventAtDurasSelected[nextSprite])
            {
                mainSprite.sprite = additionalSprites[nextSprite];
                nextSprite += 1;
                if (nextSprite > additionalSprites.Count - 1)
                {
                    nextSprite = -1;
                }
            }
        }
        // Publishes this frame's durability for other code through GameManager.
        GameManager.itemDurabilityGlobal = itemDurability;
    }

    /// <summary>
    /// Started on a dropping impact. The one-second wait covers the crush animation, which settles
    /// within about 0.16 seconds even from 1 to 0.05.
    /// </summary>
    IEnumerator DroppingAfterMath()
    {
        yield return new WaitForSeconds(1f);

        // If the item survived the drop, play resumes while the dropping tool still has
        // durability; otherwise the game pauses. A broken item leaves this to BreakItem.
        if (crushedY > selectedBreakingPoint)
        {
            if (GameManager.method3durability > 0)
            {
                GameManager.instance.ContinueGame(false);
            }
            else
            {
                GameManager.instance.PauseGame();
            }
        }
    }

    /// <summary>
    /// Ends the round through GameManager.EndGame first, then plays break effects. Remains, break
    /// sounds and break particles appear unless banned for the current method. After that,
    /// explosive items take the explosion path and non-explosive items take their method's branch;
    /// shredding has no branch of its own.
    /// </summary>
    public void BreakItem()
    {
        GameManager.instance.EndGame();
        bool doSpecialBreakingEffect = true;
        if (GameManager.currentDestructionMethod == 1 && banCuttingSpecialBreak)
        {
            doSpecialBreakingEffect = false;
        }
        if (GameManager.currentDestructionMethod == 2 && banBurningSpecialBreak)
        {
            doSpecialBreakingEffect = false;
        }
        if (GameManager.currentDestructionMethod == 3 && banDroppingSpecialBreak)
        {
            doSpecialBreakingEffect = false;
        }
        if (GameManager.currentDestructionMethod == 4 && banShreddingSpecialBreak)
        {
            doSpecialBreakingEffect = false;
        }
        if (GameManager.currentDestructionMethod == 5 && banSlicingSpecialBreak)
        {
            doSpecialBreakingEffect = false;
        }

        // With remains and no ban this sets "Shake1"; the cutting and burning branches below can
        // set it again.
        if (remains != null && doSpecialBreakingEffect)
        {
            remains.SetActive(true);
            mainSprite.enabled = false;
            GameManager.instance.cameraExplosionShakeAnimator.SetTrigger("Shake1");
        }
        if (breakSounds.Count > 0 && doSpecialBreakingEffect)
        {
            foreach (AudioClip breakSound in breakSounds)
            {
                SoundManager.instance.PlayRequestedClip(breakSound);
            }
        }
        if (breakParticles.Count > 0 && doSpecialBreakingEffect)
        {
            foreach (ParticleSystem breakParticle in breakParticles)
            {
                breakParticle.Play();
            }
        }
        // Any value above 0 hides both sprites, burn spots and added objects. Only values 1 to 5
        // also fire a shake trigger.
        if (itemExplosive > 0)
        {
            if (itemExplosive == 1)
            {
                GameManager.instance.cameraExplosionShakeAnimator.SetTrigger("Shake1");
            }
            if (itemExplosive == 2)
            {
                GameManager.instance.cameraExplosionShakeAnimator.SetTrigger("Shake2");
            }
            if (itemExplosive == 3)
            {
                GameManager.instance.cameraExplosionShakeAnimator.SetTrigger("Shake3");
            }
            if (itemExplosive == 4)
            {
                GameManager.instance.cameraExplosionShakeAnimator.SetTrigger("Shake4");
            }
            if (itemExplosive == 5)
            {
                GameManager.instance.cameraExplosionShakeAnimator.SetTrigger("Shake5");
            }

            mainSprite.enabled = false;
            splitSprite.enabled = false;
            foreach (Transform burnSpot in burnSpotsHolder.transform)
            {
                burnSpot.gameObject.SetActive(false);
            }
            foreach (GameObject itemToAdd in itemsToAdd)
            {
                itemToAdd.SetActive(false);
            }
        }
        else if (GameManager.currentDestructionMethod == 1)
        {
            GameManager.instance.cameraExplosionShakeAnimator.SetTrigger("Shake1");
            mainSprite.GetComponent<Animator>().SetInteger("State", 1);
            splitSprite.enabled = true;

            foreach (GameObject itemToAdd in itemsToAdd)
            {
                itemToAdd.SetActive(false);
            }
            // With remains, both sprites are hidden even when the special break effect is banned
            // for cutting.
            if (remains != null)
            {
                mainSprite.enabled = false;
                splitSprite.enabled = false;
            }
        }
        else if (GameManager.currentDestructionMethod == 2)
        {
            // Burning swaps the sprite for ash particles and clears burn spots and added objects.
            GameManager.instance.cameraExplosionShakeAnimator.SetTrigger("Shake1");
            SoundManager.instance.AshesSoundFunction();
            burntAshesParticles.SetActive(true);
            mainSprite.enabled = false;

            foreach (Transform burnSpot in burnSpotsHolder.transform)
            {
                burnSpot.gameObject.SetActive(false);
            }
            foreach (GameObject itemToAdd in itemsToAdd)
            {
                itemToAdd.SetActive(false);
            }
        }
        else if (GameManager.currentDestructionMethod == 3)
        {
            // Dropping adds nothing of its own; with remains it only hides the sprites.
            if (remains != null)
            {
                mainSprite.enabled = false;
                splitSprite.enabled = false;
            }
        }
        else if (GameManager.currentDestructionMethod == 5)
        {
            // Slicing stops its sound and replaces the sprite with the sliced remains object.
            SoundManager.instance.EndSlicingSoundFunction();
            mainSprite.enabled = false;
            slicedRemains.SetActive(true);
            foreach (GameObject itemToAdd in itemsToAdd)
            {
                itemToAdd.SetActive(false);
            }
        }
    }

}
