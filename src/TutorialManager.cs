/*
 * Runs a timed ready-steady-go countdown when the menu's play event fires, and exposes each stage
 * as a flag for other code to read. The countdown coroutine sets the flags in order, then marks
 * the tutorial done and saves that it has been played. A game-over event clears every flag so the
 * next play starts fresh.
 */
using UnityEngine;
using System.Collections;
using Com.EpixCode.Util.Events;
using System.Collections.Generic;

public class TutorialManager : MonoBehaviour {

    const string isPlayed = "IS_PLAYED";

    public static TutorialManager instance = null;
    
    bool tutorialDone;
    bool showReady, showSteady, showGo;
    bool setEmpty;

    //accesor methods
    public bool TutorialDone 
    {
        get { return tutorialDone; }
        set { tutorialDone = value; }
    }
    public bool ShowReady { get { return showReady; } }
    public bool ShowSteady { get { return showSteady; } }
    public bool ShowGo { get { return showGo; } }
    public bool SetEmpty { get { return setEmpty; } }

    void Awake()
    {
        // The last instance to wake replaces any earlier one in the static field.
        instance = this;

        SaveData.getInstance.addBoolData(isPlayed, false);

        showReady = showSteady = showGo = setEmpty = false;
        
        tutorialDone = false;

        this.AddGlobalEventListener("EVENT_PLAY", PlayButtonPressedInMenu, 1);
        this.AddGlobalEventListener("EVENT_GAMEOVER", GameOverTriggered, 1);
    }

    void PlayButtonPressedInMenu(EpixEvents.EventObject eventObject)
    {
        // Stopping by name first means a second play event restarts the countdown instead of
        // running two at once.
        StopCoroutine("FirstSceneTutorial");
        StartCoroutine("FirstSceneTutorial");
    }

    IEnumerator FirstSceneTutorial()
    {
        showReady = true;
        yield return new WaitForSeconds(2.0f);
        showSteady = true;
        yield return new WaitForSeconds(2.0f);
        showGo = true;
        yield return new WaitForSeconds(1.0f);
        // setEmpty is true for only a tenth of a second, a short pulse after go.
        setEmpty = true;
        yield return new WaitForSeconds(.1f);
        setEmpty = false;

        TutorialFinished();
    }

    IEnumerator RetryScene()
    {
        yield return new WaitForSeconds(2.0f);
        tutorialDone = true;
        showGo = true;
    }

    void TutorialFinished()
    {
        tutorialDone = true;
        SaveData.getInstance.setBoolData(isPlayed, true);
    }

    void GameOverTriggered(EpixEvents.EventObject eventObject)
    {
        tutorialDone = showReady = showSteady = showGo = setEmpty = false;
    }
}
