/*
 * Fills three comments with random lines from the current item's lists for the method just used,
 * remembers which came from the positive list, and scores the player's ratings against that.
 * GenerateComments must run before any rating, since it sets both the hidden answers and the rated
 * flags. Each comment can be rated once per generation: a right rating raises the saved streak and
 * pays that many subscribers, and a wrong one resets it to zero. Every rating is also counted by
 * DataManager and reported to GooglePlayCrap, and during tutorial phase 10 it moves the tutorial's
 * guides along.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The report's three comments on the video. The player rates each as positive or negative; a
/// right rating raises the saved "CommentStreak" and brings that many extra subscribers, a wrong
/// one ends the streak.
/// </summary>
public class CommentManager : MonoBehaviour
{
    public static CommentManager instance;

    public Text comment1Text, comment2Text, comment3Text;
    public Animator comment1Animator, comment2Animator, comment3Animator;
    public Text commentStreakText;
    public GameObject commentStreakWarningScreen;

    /// <summary>
    /// Whether each comment was drawn from the positive list; a rating is right when it equals
    /// this.
    /// </summary>
    bool[] commentIsPositive = new bool[3];
    /// <summary>
    /// Which comments have been rated since the last GenerateComments.
    /// </summary>
    bool[] rated = new bool[3];

    /// <summary>
    /// Read-only views of the rated flags; comment 1 is index 0.
    /// </summary>
    public bool ratedComment1 { get { return rated[0]; } }
    public bool ratedComment2 { get { return rated[1]; } }
    public bool ratedComment3 { get { return rated[2]; } }

    private void Awake()
    {
        instance = this;
    }

    //Picks the comments from the current item's lists for the method used
    public void GenerateComments()
    {
        ItemScript item = GameManager.instance.currentItem.GetComponent<ItemScript>();
        List<string>[] positive = { item.cuttingPositiveComments, item.burningPositiveComments, item.droppingPositiveComments, item.shreddingPositiveComments, item.slicingPositiveComments };
        List<string>[] negative = { item.cuttingNegativeComments, item.burningNegativeComments, item.droppingNegativeComments, item.shreddingNegativeComments, item.slicingNegativeComments };
        Text[] texts = { comment1Text, comment2Text, comment3Text };
        for (int i = 0; i < 3; i++)
        {
            // Random.Range with int bounds excludes the maximum, so each comment is positive or
            // negative with equal chance.
            commentIsPositive[i] = Random.Range(0, 2) == 0;
            // currentDestructionMethod counts from 1, so method 3 selects the dropping lists.
            List<string> comments = commentIsPositive[i] ? positive[GameManager.currentDestructionMethod - 1] : negative[GameManager.currentDestructionMethod - 1];
            // The pick is uniform over the list; an empty list would make this throw.
            texts[i].text = comments[Random.Range(0, comments.Count)];
            rated[i] = false;
        }
        commentStreakText.text = PlayerPrefs.GetInt("CommentStreak").ToString();
    }

    /// <summary>
    /// The comment number is 1 to 3, as in the field names.
    /// </summary>
    public void RateCommentPositive(int comment)
    {
        RateComment(comment, true);
    }

    public void RateCommentNegative(int comment)
    {
        RateComment(comment, false);
    }

    void RateComment(int comment, bool positive)
    {
        // A second rating of the same comment is ignored, so no comment is scored twice.
        if (rated[comment - 1])
        {
            return;
        }
        rated[comment - 1] = true;
        Animator[] animators = { comment1Animator, comment2Animator, comment3Animator };
        int streak = PlayerPrefs.GetInt("CommentStreak");
        // With a streak of 4, a right rating makes it 5 and adds 5 subscribers, and the highest
        // streak is raised only when beaten.
        if (positive == commentIsPositive[comment - 1])
        {
            streak += 1;
            GameManager.instance.ModifySubscribers(streak);
            if (streak > PlayerPrefs.GetInt(DataManager.HighestCommentStreak))
            {
                PlayerPrefs.SetInt(DataManager.HighestCommentStreak, streak);
            }
            animators[comment - 1].SetInteger("State", 2);
        }
        else
        {
            streak = 0;
            SoundManager.instance.LoseCommentStreakSoundFunction();
            animators[comment - 1].SetInteger("State", 3);
        }
        PlayerPrefs.SetInt("CommentStreak", streak);
        commentStreakText.text = streak.ToString();
        DataManager.instance.AddDataToPlayerPref(1, DataManager.CommentsRated);
        GooglePlayCrap.googlePlayInstance.HandleCommentStreakStuff();

        //The tutorial coaches the three ratings
        if (!GameManager.tutorialCompleted && TutorialManager.currentTutorialPhaseInt == 10)
        {
            TutorialManager tutorial = TutorialManager.instance;
            // Counting the flags keeps the tutorial steps right whatever order the comments are
            // rated in.
            int ratedCount = (rated[0] ? 1 : 0) + (rated[1] ? 1 : 0) + (rated[2] ? 1 : 0);
            if (ratedCount == 1)
            {
                tutorial.commentRatingComment1guide.SetActive(false);
                tutorial.commentRatingComment2guide.SetActive(true);
                tutorial.ChangeToCorrectRates();
            }
            if (ratedCount == 2)
            {
                tutorial.ChangeToRateTheLastComment();
            }
            if (ratedCount == 3)
            {
                tutorial.commentRatingComment2guide.SetActive(false);
                tutorial.NextTutorialPhase();
            }
        }
    }

    //Rated comments keep their result; the others are shown for rating
    public void OpenCommentsTabHandleAnimators()
    {
        Animator[] animators = { comment1Animator, comment2Animator, comment3Animator };
        for (int i = 0; i < 3; i++)
        {
            // Rated comments keep their result state, 2 or 3; only unrated ones go back to state
            // 1.
            if (!rated[i])
            {
                animators[i].SetInteger("State", 1);
            }
        }
    }

    public void OpenCommentStreakWarningScreen()
    {
        commentStreakWarningScreen.SetActive(true);
    }

    public void CloseCommentStreakWarningToMenu()
    {
        commentStreakWarningScreen.SetActive(false);
    }
}
