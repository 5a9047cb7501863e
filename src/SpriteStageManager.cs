/*
 * Drives a stage-select menu in which a slider picks a stage number, capped at the highest stage
 * reached as read from save data. Moving the slider updates the preview image at once. When a
 * StageManager exists, it also rebuilds the current stage and the energy slider from that stage.
 * The set, light and side-object sprites change later: each move starts a one-second Delay, and
 * Update applies ChangeMenuSprite only once that delay has marked the last value ready and the
 * mouse button is up. Global checkpoint and hit events also move sliderValue.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using Com.EpixCode.Util.Events.EpixEvents;
using Utilities;

public class SpriteStageManager : MonoBehaviour
{

    /// <summary>
    /// Length of each per-stage sprite array, and the stage number that turns on the endless text.
    /// </summary>
    private const int STAGE_COUNT = 16;
    /// <summary>
    /// Save key holding the highest stage reached; OnEnable uses it as the slider's maximum.
    /// </summary>
    private const string STAGE_LEVEL_REACHED = "Stage_Level_Reached";

    [SerializeField] private Image stageImage;
    [SerializeField] private Image stageSet;
    [SerializeField] private Image frontLight;
    [SerializeField] private Image rightObject;
    [SerializeField] private Image leftObject;
    /// <summary>
    /// Each sprite array is indexed by stage number minus one; an empty slot falls back to element
    /// 0 in ChangeMenuSprite.
    /// </summary>
    [SerializeField] private Sprite[] stageSetTextures = new Sprite[STAGE_COUNT];
    [SerializeField] private Sprite[] frontLightTextures = new Sprite[STAGE_COUNT];
    [SerializeField] private Sprite[] rightObjectTextures = new Sprite[STAGE_COUNT];
    [SerializeField] private Sprite[] leftObjectTextures = new Sprite[STAGE_COUNT];
    [SerializeField] private Slider stageSlider;
    [SerializeField] private RectTransform sliderHandlerArea;
    [SerializeField] private Image endlessText;
    [SerializeField] private Slider energySlider;
    public int SliderValue {
        get { return sliderValue; }
    }

    /// <summary>
    /// The selected stage, set by the slider, checkpoints and hits, and read by Update to pick the
    /// menu sprites.
    /// </summary>
    int sliderValue;
    [SerializeField] private Sprite[] stageImageSource;
    private StageManager stageManager;
    private int stageLevelUnlocked;

    private string nameTransform;

    private TerrainDisplayer terrainDisplayer;
    private StageSpecs stageSpecs;


    void Awake()
    {
        SaveData.getInstance.addIntData(STAGE_LEVEL_REACHED, 1);
        sliderValue = SaveData.getInstance.getIntData(STAGE_LEVEL_REACHED);
        // These listeners are registered once here; unlike the slider listener, they are not
        // removed in OnDisable.
        this.AddGlobalEventListener("EVENT_CHECKPOINT", CheckPoint, 1);
        this.AddGlobalEventListener("EVENT_HIT", CharacterHit, 1);
    }


    void OnEnable()
    {

        // Because the listener is added before LoadSlider, assigning stageSlider.value there
        // raises onValueChanged whenever the value changes, so the preview and stage data update
        // through OnSliderValueChanged.
        stageSlider.onValueChanged.AddListener(OnSliderValueChanged);
        stageLevelUnlocked = SaveData.getInstance.getIntData(STAGE_LEVEL_REACHED);
        // The object's name selects the width table in LoadSlider; only the name StagePreview gets
        // the preview widths.
        nameTransform = this.transform.name;
        LoadSlider(stageLevelUnlocked, nameTransform);
        // Read back from the slider, which clamps the cached stage to its range, so here
        // sliderValue does not exceed the unlocked maximum.
        sliderValue = (int)stageSlider.value;
        if (StageManager.instance) {
        // Expects a GameObject tagged Generator that carries a TerrainDisplayer.
        terrainDisplayer = GameObject.FindWithTag("Generator").GetComponent<TerrainDisplayer>();
        stageSpecs = new StageSpecs(terrainDisplayer);
        StageManager.instance.stageSpecs.currentStage = stageSpecs.InitializeStage(sliderValue);
        }
    }

    void OnDisable()
    {
        // Paired with the AddListener in OnEnable so that re-enabling does not register the
        // handler twice.
        stageSlider.onValueChanged.RemoveListener(OnSliderValueChanged);
    }

    void CheckPoint(EventObject eventObject)
    {
        // Moves the selection one stage forward per checkpoint; the slider itself is not moved.
        sliderValue++;
    }
    void CharacterHit(EventObject eventObject)
    {
        sliderValue = StageManager.instance.CurrentStageNumber;
    }
    
    private void Update() {
        // Sprites are swapped only while the left button is up, so they do not change mid-drag,
        // and clearing ready makes each settled value apply once.
        if (!Input.GetMouseButton(0)) {
            if (ready) {
                Debug.Log("Ready");
                ChangeMenuSprite(sliderValue);
                ready = false;
            }
            
        }
    }

    private void LoadSlider(int maxStage, string orientation)
    {
        // Returning here also skips setting the slider's maximum and value below.
        if (sliderHandlerArea == null) { return; }

        // Widens the handle area with the number of unlocked stages, using one table for the
        // StagePreview object and a narrower one otherwise, and the height stays 36. For example,
        // 4 unlocked stages give a width of 92 in the preview and 66.9 elsewhere. Any count
        // outside 1 to 15, such as 16, takes the default widths of 403 and 262.8.
        switch (maxStage)
        {
            case (1):
                if (orientation == "StagePreview")
                {
                    sliderHandlerArea.sizeDelta = new Vector2(35.4f, 36f);
                }
                else
                {
                    sliderHandlerArea.sizeDelta = new Vector2(41.4f, 36f);
                }
                break;
            case (2):
                if (orientation == "StagePreview")
                {
                    sliderHandlerArea.sizeDelta = new Vector2(41f, 36f);
                }
                else
                {
                    sliderHandlerArea.sizeDelta = new Vector2(41.4f, 36f);
                }
                break;
            case (3):
                if (orientation == "StagePreview")
                {
                    sliderHandlerArea.sizeDelta = new Vector2(69f, 36f);
                }
                else
                {
                    sliderHandlerArea.sizeDelta = new Vector2(56f, 36f);
                }
                break;
            case (4):
                if (orientation == "StagePreview")
                {
                    sliderHandlerArea.sizeDelta = new Vector2(92f, 36f);
                }
                else
                {
                    sliderHandlerArea.sizeDelta = new Vector2(66.9f, 36f);
                }
                break;
            case (5):
                if (orientation == "StagePreview")
                {
                    sliderHandlerArea.sizeDelta = new Vector2(115f, 36f);
                }
                else
                {
                    sliderHandlerArea.sizeDelta = new Vector2(87f, 36f);
                }
                break;
            case (6):
                if (orientation == "StagePreview")
                {
                    sliderHandlerArea.sizeDelta = new Vector2(139f, 36f);
                }
                else
                {
                    sliderHandlerArea.sizeDelta = new Vector2(103.8f, 36f);
                }
                break;
            case (7):
                if (orientation == "StagePreview")
                {
                    sliderHandlerArea.sizeDelta = new Vector2(163f, 36f);
                }
                else
                {
                    sliderHandlerArea.sizeDelta = new Vector2(118.5f, 36f);
                }
                break;
            case (8):
                if (orientation == "StagePreview")
                {
                    sliderHandlerArea.sizeDelta = new Vector2(188f, 36f);
                }
                else
                {
                    sliderHandlerArea.sizeDelta = new Vector2(134.9f, 36f);
                }
                break;
            case (9):
                if (orientation == "StagePreview")
                {
                    sliderHandlerArea.sizeDelta = new Vector2(207f, 36f);
                }
                else
                {
                    sliderHandlerArea.sizeDelta = new Vector2(147.1f, 36f);
                }
                break;
            case (10):
                if (orientation == "StagePreview")
                {
                    sliderHandlerArea.sizeDelta = new Vector2(237f, 36f);
                }
                else
                {
                    sliderHandlerArea.sizeDelta = new Vector2(163.7f, 36f);
                }
                break;
            case (11):
                if (orientation == "StagePreview")
                {
                    sliderHandlerArea.sizeDelta = new Vector2(258f, 36f);
                }
                else
                {
                    sliderHandlerArea.sizeDelta = new Vector2(178.5f, 36f);
                }
                break;
            case (12):
                if (orientation == "StagePreview")
                {
                    sliderHandlerArea.sizeDelta = new Vector2(287f, 36f);
                }
                else
                {
                    sliderHandlerArea.sizeDelta = new Vector2(192.2f, 36f);
                }
                break;
            case (13):
                if (orientation == "StagePreview")
                {
                    sliderHandlerArea.sizeDelta = new Vector2(311f, 36f);
                }
                else
                {
                    sliderHandlerArea.sizeDelta = new Vector2(208.4f, 36f);
                }
                break;
            case (14):
                if (orientation == "StagePreview")
                {
                    sliderHandlerArea.sizeDelta = new Vector2(336f, 36f);
                }
                else
                {
                    sliderHandlerArea.sizeDelta = new Vector2(223.6f, 36f);
                }
                break;
            case (15):
                if (orientation == "StagePreview")
                {
                    sliderHandlerArea.sizeDelta = new Vector2(359.4f, 36f);
                }
                else
                {
                    sliderHandlerArea.sizeDelta = new Vector2(239.3f, 36f);
                }
                break;
            default:
                if (orientation == "StagePreview")
                {
                    sliderHandlerArea.sizeDelta = new Vector2(403, 36);
                }
                else
                {
                    sliderHandlerArea.sizeDelta = new Vector2(262.8f, 36);
                }
                break;
        }

        stageSlider.maxValue = maxStage;
        // Restores the stage last cached by GameManager; the slider clamps it to its range.
        stageSlider.value = GameManager.instance.cachedStageNumber;
    }
    private int firstValue = 0;
    public void OnSliderValueChanged(float value)
    {
        // Truncates the float; with a whole-number slider this is the stage number.
        sliderValue = (int)value;
        // Each change starts its own Delay, and only a wait whose value is still selected marks
        // ready.
        StartCoroutine(Delay(sliderValue));
        // Stage numbers start at 1, so stage 1 shows element 0.
        stageImage.sprite = stageImageSource[sliderValue - 1];
        if(StageManager.instance){
         StageManager.instance.CurrentStageMoved(sliderValue);

        // The stage is rebuilt on every change, so StageManager holds the Stage for the value just
        // chosen before its fuel is read for the energy slider.
        terrainDisplayer = GameObject.FindWithTag("Generator").GetComponent<TerrainDisplayer>();
        stageSpecs = new StageSpecs(terrainDisplayer);
        StageManager.instance.stageSpecs.currentStage = stageSpecs.InitializeStage(sliderValue);
        ChangeEnergySliderValue(StageManager.instance.stageSpecs.currentStage, sliderValue);
        }
        
    }
    bool ready;
    /// <summary>
    /// Debounces the sprite change: after one second, ready is set only if the selection still
    /// equals the value this call started with. Dragging to 3, 4 and then 5 in quick succession
    /// starts three waits. The waits for 3 and 4 find sliderValue at 5 and do nothing, and only the
    /// last one sets ready.
    /// </summary>
    IEnumerator Delay(float value) {
        firstValue = sliderValue;
        yield return new WaitForSeconds(1);
        if (sliderValue == value) {
            ready = true;
        }
        
    }
    

    private void ChangeEnergySliderValue(Stage s, int sliderValue)
    {

        // The parameter shadows the field. It writes the chosen number into the Stage before
        // CachedStageStats takes its parameters, and the energy slider then shows the resulting
        // Fuel.
        s.stageNumber = sliderValue;
        CachedStageStats.getInstance.SetParamsToGame(s);
        energySlider.value = CachedStageStats.getInstance.Fuel;
    }

    private void ChangeMenuSprite(int _stageNum)
    {

        // Reads the field, not the parameter; Update passes the field, so both agree there. Only
        // the last stage, 16, shows the endless text.
        if (sliderValue == STAGE_COUNT)
        {
            endlessText.gameObject.SetActive(true);
        }
        else
        {
            endlessText.gameObject.SetActive(false);
        }

        // Stage 16 maps to index 15, the last slot of the 16-long arrays.
        int i = _stageNum - 1;

        // Each image is optional: an unassigned one is skipped, and a missing sprite for this
        // stage falls back to the first stage's sprite.
        if (stageSet != null)
        {
            if (stageSetTextures[i] == null)
            {
                stageSet.sprite = stageSetTextures[0];
            }
            else
            {
                stageSet.sprite = stageSetTextures[i];
            }
        }
        if (frontLight != null)
        {
            if (frontLightTextures[i] == null)
            {
                frontLight.sprite = frontLightTextures[0];
            }
            else
            {
                frontLight.sprite = frontLightTextures[i];
            }
        }

        if (rightObject != null)
        {
            if (rightObjectTextures[i] == null)
            {
                rightObject.sprite = rightObjectTextures[0];
            }
            else
            {
                rightObject.sprite = rightObjectTextures[i];
            }
        }
        if (leftObject != null)
        {
            if (leftObjectTextures[i] == null)
            {
                leftObject.sprite = leftObjectTextures[0];
            }
            else
            {
                leftObject.sprite = leftObjectTextures[i];
            }
        }
    }

}
