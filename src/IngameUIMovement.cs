/*
 * Coroutines that grow the two triangular panels held by the UIManager singleton to a slightly
 * enlarged scale and then ease them back to normal size. Each coroutine reads the current scales,
 * lerps them toward a target every frame and writes them back. A MonoBehaviour must start them
 * with StartCoroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class IngameUiMovement
{
    private const float RIGHT = 10f, LEFT = -10f, SCALE = 10f;
    private Transform uiGame;
    private UIManager uis;
    private static IngameUiMovement _instance = null;
    /// <summary>
    /// Creates the shared instance on first access and returns that same instance afterwards.
    /// </summary>
    public static IngameUiMovement getInstance
    {
        get
        {
            if (_instance == null)
                _instance = new IngameUiMovement();
            return _instance;
        }
    }
    public IEnumerator MoveBoost()
    {
        var t_pr = MonoSingleton<UIManager>.instance._triangularPanel_PR;
        var tScale_pr = t_pr.localScale;
        var t_ls = MonoSingleton<UIManager>.instance._triangularPanel_LS;
        var tScale_ls = t_ls.localScale;

        // The counter falls by ten times the frame time, so the loop runs about 0.1 seconds, which
        // is about six frames at 60 fps.
        for (float i = 1; i > 0; i -= Time.deltaTime * 10f)
        {
            // Each step closes a Time.deltaTime*SCALE share of the remaining gap (about 0.17 at 60
            // fps), so the scale approaches 1.010 but need not reach it.
            tScale_pr = Vector3.Lerp(tScale_pr, new Vector3(1.010f, 1.010f, 1.010f), Time.deltaTime * SCALE);
            t_pr.localScale = tScale_pr;

            tScale_ls = Vector3.Lerp(tScale_ls, new Vector3(1.010f, 1.010f, 1.010f), Time.deltaTime * SCALE);
            t_ls.localScale = tScale_ls;
            yield return new WaitForEndOfFrame();
        }
        yield return 0;
    }



    public IEnumerator MoveBoostOut()
    {
        var t_pr = MonoSingleton<UIManager>.instance._triangularPanel_PR;
        var tScale_pr = t_pr.localScale;
        var t_ls = MonoSingleton<UIManager>.instance._triangularPanel_LS;
        var tScale_ls = t_ls.localScale;

        // Falling by three times the frame time, this loop lasts about a third of a second while
        // the panels settle toward Vector3.one.
        for (float j = 1; j > 0; j -= Time.deltaTime * 3f)
        {
            tScale_pr = Vector3.Lerp(tScale_pr, Vector3.one, Time.deltaTime * SCALE);
            t_pr.localScale = tScale_pr;

            tScale_ls = Vector3.Lerp(tScale_ls, Vector3.one, Time.deltaTime * SCALE);
            t_ls.localScale = tScale_ls;
            yield return new WaitForEndOfFrame();
        }

        yield return 0;
    }
}
