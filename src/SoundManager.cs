/*
 * Plays the game's sounds through AudioSources assigned from outside. Each one-shot effect
 * restarts its own source. clipSource takes a requested clip or a random crush clip, and
 * voiceSource plays a random intro or reaction. The cutting and slicing sources start on entry and
 * stop through EndSlicingSoundFunction or StopToolSounds. Other scripts reach all of this through
 * the static instance set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays every sound of the game, each from its own AudioSource. The cutting and slicing sources
/// loop while their tool works.
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the SoundManager that woke last; until then it is null.
    /// </summary>
    public static SoundManager instance;

    public AudioSource clipSource;
    public AudioSource cuttingLoopSource;
    public AudioSource slicingLoopSource;
    public AudioSource voiceSource;
    public List<AudioClip> crushClips = new List<AudioClip>();
    public List<AudioClip> introClips = new List<AudioClip>();
    public List<AudioClip> reactionClips = new List<AudioClip>();

    public AudioSource ashesSource, burnSource, slicingEndSource, collectBombSource, collectSideBonusSource;
    public AudioSource sideBonusAppearSource, sideBonusDisappearSource, demonetisationSource, completeTutorialSource;
    public AudioSource ropeSnapSource, tableBoxSource, tutorialSwitchSource, curtainSource, loseCommentStreakSource;
    public AudioSource receiveCollabSource, notificationSource, piggyBankBreakSource;

    private void Awake()
    {
        instance = this;
    }

    public void PlayRequestedClip(AudioClip clip)
    {
        // Replacing the clip and calling Play restarts clipSource from the beginning, so a
        // requested clip cuts off a crush sound that is still playing, and the reverse.
        clipSource.clip = clip;
        clipSource.Play();
    }

    void PlayRandom(AudioSource source, List<AudioClip> clips)
    {
        // Random.Range with ints excludes its upper bound, so three clips give index 0, 1 or 2
        // with equal chance. The list needs at least one clip.
        source.clip = clips[Random.Range(0, clips.Count)];
        source.Play();
    }

    public void PlayRandomCrushSound()
    {
        PlayRandom(clipSource, crushClips);
    }

    public void PlayRandomIntro()
    {
        PlayRandom(voiceSource, introClips);
    }

    public void PlayRandomReaction()
    {
        // Intros and reactions share voiceSource, so starting one stops the other.
        PlayRandom(voiceSource, reactionClips);
    }

    public void EnterCutting()
    {
        cuttingLoopSource.Play();
    }

    public void EnterSlicing()
    {
        slicingLoopSource.Play();
    }

    public void EndSlicingSoundFunction()
    {
        // The loop stops before the end sound starts, so the two never overlap; the cutting loop
        // keeps running.
        slicingLoopSource.Stop();
        slicingEndSource.Play();
    }

    public void StopToolSounds()
    {
        cuttingLoopSource.Stop();
        slicingLoopSource.Stop();
    }

    public void AshesSoundFunction() { ashesSource.Play(); }
    public void BurnSoundFunction() { burnSource.Play(); }
    public void CollectBombSoundFunction() { collectBombSource.Play(); }
    public void CollectSideBonusSound() { collectSideBonusSource.Play(); }
    public void SideBonusAppearFunction() { sideBonusAppearSource.Play(); }
    public void SideBonusDisappearFunction() { sideBonusDisappearSource.Play(); }
    public void UsedDemonetisation() { demonetisationSource.Play(); }
    public void CompleteTutorialFunction() { completeTutorialSource.Play(); }
    public void RopeSnapSoundFunction() { ropeSnapSource.Play(); }
    public void TableBoxSounds() { tableBoxSource.Play(); }
    public void TutorialSwitchSoundFunction() { tutorialSwitchSource.Play(); }
    public void CurtainSoundFunction() { curtainSource.Play(); }
    public void LoseCommentStreakSoundFunction() { loseCommentStreakSource.Play(); }
    public void ReceiveCollabFunction() { receiveCollabSource.Play(); }
    public void NotificationSoundFunction() { notificationSource.Play(); }
    public void PiggyBankBreakSoundFunction() { piggyBankBreakSource.Play(); }
}
