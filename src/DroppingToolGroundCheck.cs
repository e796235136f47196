/*
 * Records in GameManager the dropping tool's first contact with a Ground-tagged collider.
 */
using UnityEngine;

public class DroppingToolGroundCheck : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Ground" && !GameManager.droppingHasHitGround)
        {
            GameManager.droppingHasHitGround = true;
            // A drop that missed every item shakes the camera, plays the roof particles and pauses
            // the game; durability is zeroed only when no bolt booster time remains.
            if (!GameManager.droppingHasHitItem)
            {
                GameManager.instance.cameraShakeAnimator.SetTrigger("Shake");
                GameManager.instance.roofParticles.Play();
                if (GameManager.boltBoosterDuration <= 0f)
                {
                    GameManager.method3durability = 0f;
                }
                GameManager.instance.PauseGame();
            }
        }
    }

}
