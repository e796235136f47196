/*
 * Plays an entry animation on a list element as it nears the vertical middle of the screen. Awake
 * arms only the first sibling and sets a band of one eighth of half the screen height. Each frame
 * inside the band, an armed element sets Animator State to 1 once and disarms. Outside the band,
 * State goes back to 0 and the element is re-armed.
 */
using UnityEngine;

public class ListObjectScript : MonoBehaviour {
    public bool thisElementHasWeapon = false, thisElementHasAccessory=false, thisElementHasIapStoreItem=false,thisElementHasBackground=false;

    public string backgroundRequirementString;

    public int backgroundRequirementAmount;

    public bool playAnim;

    float    middleOfScreen;
    float    distanceLimit;
    int      siblingIndex;

    void Awake()
    {
        siblingIndex = this.gameObject.transform.GetSiblingIndex();
        playAnim = false;
        if(siblingIndex == 0) playAnim = true;
        // Screen.height is an int, so the halving truncates first: a height of 1080 gives 540 and
        // a band of 67.5.
        middleOfScreen = Screen.height / 2;
        distanceLimit = middleOfScreen / 8;
    }

    void Update()
    {
        float distance = Mathf.Abs( transform.position.y - middleOfScreen);
        if(distance < distanceLimit)
        {
            if(thisElementHasWeapon)
            {
            }
            if(thisElementHasAccessory)
            {
            }
            if(thisElementHasIapStoreItem)
            {
            }

            if(thisElementHasBackground)
            {
            }
            if(playAnim)
            {
                playAnim = false;
                this.gameObject.GetComponent<Animator>().SetInteger("State", 1);
            }
        } else {
            
            if(transform.position.y > middleOfScreen)
            {
                this.gameObject.GetComponent<Animator>().SetInteger("State", 0);
            }else {
                this.gameObject.GetComponent<Animator>().SetInteger("State", 0);
            }
            playAnim = true;
        }
    }
}
