/*
 * Moves the object in three linear legs between four serialized points, each leg started by name
 * from the previous leg's iTween oncomplete callback. BeginSequence starts the chain at the first
 * point. After the third leg the object either deactivates itself or, when reportWhenComplete is
 * set, ReadyAnimationComplete is called on countdownController's game object, which must therefore
 * be assigned before then. Reset stops the tween and returns the object to the first point.
 */
using System.Collections;
using UnityEngine;
using System;

public class CountdownObject : MonoBehaviour
{
    #region Fields (9) 

    [SerializeField]
    private Transform tweenPosition1;
    [SerializeField]
    private Transform tweenPosition2;
    [SerializeField]
    private Transform tweenPosition3;
    [SerializeField]
    private Transform tweenPosition4;
    [SerializeField]
    private float part1Time;
    [SerializeField]
    private float part2Time;
    [SerializeField]
    private float part3Time;
    [SerializeField]
    private bool reportWhenComplete;

    private ChallengeCountdown countdownController;

    #endregion Fields 

    #region Properties (2) 

    public ChallengeCountdown CountdownController
    {
        get { return countdownController; }
        set { countdownController = value; }
    }

    public bool ReportWhenComplete
    {
        get { return reportWhenComplete; }
        set { reportWhenComplete = value; }
    }

    #endregion Properties 

    #region Methods (7) 

    public void BeginSequence()
    {
        TweenPart1();
    }

    void FullyComplete()
    {
        gameObject.SetActive(false);
    }

    public void Reset()
    {
        iTween.Stop(gameObject);
        transform.position = tweenPosition1.position;
    }

    /// <summary>
    /// Each leg stops any running tween and snaps to its start point first, so drift left by the
    /// previous tween never carries into the next leg.
    /// </summary>
    IEnumerator AddTween(Vector3 position1, Vector3 position2, float time, String onComplete = "", GameObject onCompleteObject = null)
    {
        iTween.Stop(gameObject);
        transform.position = position1;
        yield return new WaitForEndOfFrame();

        Hashtable hash = iTween.Hash("position", position2, "time", time, "easetype", iTween.EaseType.linear);

        // An empty callback name adds no oncomplete, so the chain stops after this leg.
        if (onComplete != String.Empty)
        {
            hash.Add("oncomplete", onComplete);
        }

        // Without an oncompletetarget, iTween sends the callback to this game object, which is how
        // the TweenPart methods and FullyComplete get called.
        if (onCompleteObject != null)
        {
            hash.Add("oncompletetarget", onCompleteObject);
        }

        iTween.MoveTo(gameObject, hash);
    }

    void TweenPart1()
    {
        StartCoroutine(AddTween(tweenPosition1.position, tweenPosition2.position, part1Time, "TweenPart2"));
    }

    void TweenPart2()
    {
        StartCoroutine(AddTween(tweenPosition2.position, tweenPosition3.position, part2Time, "TweenPart3"));
    }

    void TweenPart3()
    {
        if (reportWhenComplete)
        {
            // Here the callback goes to the countdown controller's object instead of this one, so
            // this object stays active at the last point.
            StartCoroutine(AddTween(tweenPosition3.position, tweenPosition4.position, part3Time, "ReadyAnimationComplete", countdownController.gameObject));
        }
        else
        {
            StartCoroutine(AddTween(tweenPosition3.position, tweenPosition4.position, part3Time, "FullyComplete"));
        }
    }
    #endregion Methods 
}
