/*
 * Plays appear and fade effects on groups of XGUI containers. On enable it hides every observed
 * container and, after one frame, starts the ByStart groups; PlayFx starts the ByUnityMessage
 * groups. Starting a group shows its containers. For Appearance or Alpha it also runs a coroutine
 * that scales their size or fades their alpha along the group's curve, while Motion and Rotation
 * only show them. Starting rects and colours are kept per group in two dictionaries until the
 * effect ends, and OnDisable writes them back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XGUISolution.Helpers;

public class XGUIMotionFx : MonoBehaviour
{
    #region Types

    public enum WorkBy
    {
        ByStart,
        ByUnityMessage
    }

    public enum WorkAs
    {
        Appearance,
        Alpha,
        Motion,
        Rotation
    }

    /// <summary>
    /// Settings for one group of containers that are animated together.
    /// </summary>
    [System.Serializable]
    public class TargetContainerSettings
    {
        public string name;
        public List<XGUIContainer> containers;
        /// <summary>
        /// Chooses whether StartFX on enable or a PlayFx call starts this group.
        /// </summary>
        public WorkBy workBy;
        /// <summary>
        /// Delay in seconds before the curve starts, counted after the containers are shown.
        /// </summary>
        public float waitBeforeAction;
        public WorkAs workAs;
        /// <summary>
        /// Scales the curve's duration, with 0 treated as 1.
        /// </summary>
        public float curveTimeMultiplier;
        /// <summary>
        /// A nonzero value lowers this group's wave delay, as computed in PlayFx and StartFX.
        /// </summary>
        public int customTimeWaveOrder;
        /// <summary>
        /// Wave delay in seconds, computed when the group starts and zeroed after its single pause.
        /// </summary>
        internal float timeWaveFactor;
        /// <summary>
        /// The default curve rises from 0 to 1 over one second.
        /// </summary>
        public AnimationCurve curve = AnimationCurve.EaseInOut(0, 0, 1, 1);
    }

    #endregion Types

    #region Fields

    public List<TargetContainerSettings> observed;

    /// <summary>
    /// Seconds added to the delay of each later group started in one pass; its sign is ignored.
    /// </summary>
    public float timeWaveFactor;
    public bool fxInProgress;

    /// <summary>
    /// Number of Appearance and Alpha effects now running, so fxInProgress clears only when the
    /// last one ends.
    /// </summary>
    private int runningFx;

    /// <summary>
    /// Original rect per container slot for each running Appearance group, kept for the final set
    /// and for OnDisable.
    /// </summary>
    private Dictionary<TargetContainerSettings, List<Rect>> AppieranceData = new Dictionary<TargetContainerSettings, List<Rect>>();

    private Dictionary<TargetContainerSettings, List<Color>> AlphaData = new Dictionary<TargetContainerSettings, List<Color>>();

    #endregion Fields

    /// <summary>
    /// Starts every non-null ByUnityMessage group in list order, staggering them by timeWaveFactor.
    /// </summary>
    public void PlayFx()
    {
        var order = 0;

        for(int i = 0, count = observed.Count; i < count; i++)
        {
            TargetContainerSettings cnts = observed[i];

            if(cnts != null && cnts.workBy == WorkBy.ByUnityMessage)
            {
                if(Mathf.Abs(timeWaveFactor) > 0)
                {
                    // Each started group waits timeWaveFactor times its order, so a factor of 0.2
                    // gives 0, 0.2 and 0.4 seconds for three groups; order grows only when the
                    // factor is nonzero.
                    cnts.timeWaveFactor = Mathf.Abs(timeWaveFactor) * order;

                    if(Mathf.Abs(cnts.customTimeWaveOrder) > 0)
                    {
                        // A custom order subtracts |custom - 1| times the order. A factor of 0.5
                        // at order 2 gives 1.0: custom 1 keeps 1.0, custom 2 gives -1.0, and a
                        // result of zero or less means no pause.
                        cnts.timeWaveFactor -= (Mathf.Abs(cnts.customTimeWaveOrder - 1) * order);
                    }

                    order++;
                }

                StartExecution(cnts);
            }
        }
    }

    /// <summary>
    /// Hiding every container first means groups appear only when StartExecution shows them.
    /// </summary>
    private void OnEnable()
    {
        foreach(var settings in this.observed)
        {
            foreach(var container in settings.containers)
            {
                if(container)
                {
                    container.gameObject.SetActive(false);
                }
            }
        }

        StartCoroutine("StartFX");
    }

    private void OnDisable()
    {
        // Reset before restoring, since the coroutines stopped below never decrement the counter.
        this.fxInProgress = false;
        this.runningFx = 0;

        #region Appierance

        // Stopped effects leave containers part-way through their animation, so the rects saved at
        // their start are written back.
        foreach(var kvp in this.AppieranceData)
        {
            TargetContainerSettings cnts = kvp.Key;

            if(cnts != null)
            {
                // The saved list holds one entry per container slot, so the container index matches.
                for(int i = 0, count = cnts.containers.Count; i < count; i++)
                {
                    XGUIContainer cnt = cnts.containers[i];

                    if(cnt != null)
                    {
                        cnt.containerSettings.position.SetRect(kvp.Value[i]);
                    }
                }
            }
        }

        // Cleared so that a later enable saves fresh rects instead of reusing these.
        this.AppieranceData.Clear();

        #endregion Appierance

        #region Alpha

        // Colours saved by Alpha effects are restored the same way, matched by container index.
        foreach(var kvp in this.AlphaData)
        {
            TargetContainerSettings cnts = kvp.Key;

            if(cnts != null)
            {
                for(int i = 0, count = cnts.containers.Count; i < count; i++)
                {
                    XGUIContainer cnt = cnts.containers[i];

                    if(cnt != null)
                    {
                        cnt.guiColor = kvp.Value[i];
                    }
                }
            }
        }

        this.AlphaData.Clear();

        #endregion Alpha

        // Runs after restoring and ends every coroutine started by name here.
        StopAllCoroutines();
    }

    private IEnumerator StartFX()
    {
        //We need 1 frame to update settings before start workaround.
        yield return new WaitForEndOfFrame();

        var count = observed.Count;
        var order = 0;

        for(int i = 0; i < count; i++)
        {
            TargetContainerSettings cnts = observed[i];

            // A missing curve is replaced by the default ease from 0 to 1.
            if(cnts.curve == null)
            {
                cnts.curve = AnimationCurve.EaseInOut(0, 0, 1, 1);
            }

            // Same staggering as in PlayFx but for ByStart groups; order starts from 0 again in
            // each method.
            if(cnts != null && cnts.workBy == WorkBy.ByStart)
            {
                if(Mathf.Abs(timeWaveFactor) > 0)
                {
                    cnts.timeWaveFactor = Mathf.Abs(timeWaveFactor) * order;

                    if(Mathf.Abs(cnts.customTimeWaveOrder) > 0)
                    {
                        cnts.timeWaveFactor -= (Mathf.Abs(cnts.customTimeWaveOrder - 1) * order);
                    }

                    order++;
                }

                StartExecution(cnts);
            }
        }
    }

    /// <summary>
    /// fxInProgress is raised before the switch for every kind of effect, and only the Appearance
    /// and Alpha coroutines lower it when they end.
    /// </summary>
    private void StartExecution(TargetContainerSettings cnts)
    {
        // Shows the containers of the group being started only.
        foreach(var container in cnts.containers)
        {
            if(container)
            {
                container.gameObject.SetActive(true);
            }
        }

        this.fxInProgress = true;

        switch(cnts.workAs)
        {
            case WorkAs.Appearance:
                StartCoroutine("Appierance", cnts);
                break;

            case WorkAs.Alpha:
                StartCoroutine("Alpha", cnts);
                break;

            case WorkAs.Motion:

                break;

            case WorkAs.Rotation:

                break;
        }
    }

    #region Chain commands

    private IEnumerator Appierance(TargetContainerSettings target)
    {
        if(target == null)
        {
            yield break;
        }

        // Counted at once, before the wait, so fxInProgress covers the delay too.
        this.runningFx++;

        if(target.waitBeforeAction > 0)
        {
            yield return new WaitForSeconds(target.waitBeforeAction);
        }

        // A zero multiplier falls back to 1. The run lasts the curve's last key time times the
        // multiplier, so a last key at 1 with multiplier 2 lasts 2 seconds.
        var multiplier = (target.curveTimeMultiplier > 0.0f || target.curveTimeMultiplier < 0.0f) ? target.curveTimeMultiplier : 1;

        float timeLenght = target.curve.keys[target.curve.length - 1].time * multiplier;

        // The end is measured in scaled time, like the curve's Time.deltaTime and WaitForSeconds.
        var endTime = Time.time + timeLenght;

        var count = target.containers.Count;

        var targetSettings = new List<Rect>();

        for(int i = 0; i < count ; i++)
        {
            var cnt = target.containers[i];

            // An empty slot keeps a placeholder, so the list stays aligned with the container index.
            targetSettings.Add(cnt != null ? cnt.containerSettings.position.GetRect() : new Rect());
        }
        // A group started again before it ends keeps the rects saved by its first run, since the
        // current ones are already scaled.
        if(this.AppieranceData.ContainsKey(target))
        {
            targetSettings = this.AppieranceData[target];
        }
        else
        {
            this.AppieranceData.Add(target, targetSettings);
        }

        float currentTime = 0.0f;

        while(Time.time < endTime)
        {
            // The first evaluation happens one frame after the start.
            yield return null;

            // Curve time advances at 1/multiplier speed so it reaches the last key as the run
            // ends. A negative multiplier puts endTime in the past, so the loop is skipped and the
            // saved rects are set at once.
            currentTime += Time.deltaTime / multiplier;

            for(int i = 0; i < count; i ++)
            {
                var cnt = target.containers[i];

                if(cnt != null)
                {
                    // The curve value scales the saved width and height, so 0.5 turns a 200x100
                    // rect into 100x50.
                    var delta = target.curve.Evaluate(currentTime);

                    cnt.containerSettings.position.width.value = targetSettings[i].width * delta;
                    cnt.containerSettings.position.height.value = targetSettings[i].height * delta;

                    Rect pos = cnt.containerSettings.position.GetRect();
                    Rect rRect = targetSettings[i];
                    rRect.width *= delta;
                    rRect.height *= delta;

                    // x and y come from CalculateXGUILayouts, given the layout anchor and the
                    // scaled saved rect.
                    pos = pos.CalculateXGUILayouts(cnt.containerSettings.layoutAnchor, rRect);

                    cnt.containerSettings.position.x.value = pos.x;
                    cnt.containerSettings.position.y.value = pos.y;
                }
            }

            // The wave delay is one pause after the first step. It is added to endTime so the
            // curve still gets its full length, and zeroing it keeps it from repeating.
            if(target.timeWaveFactor > 0)
            {
                yield return new WaitForSeconds(target.timeWaveFactor);

                endTime += target.timeWaveFactor;

                target.timeWaveFactor = 0.0f;
            }
        }

        // Setting the saved rects at the end makes the group finish at its exact size, whatever
        // the last curve value was.
        for(int i = 0; i < count; i ++)
        {
            var cnt = target.containers[i];

            if(cnt != null)
            {
                cnt.containerSettings.position.SetRect(targetSettings[i]);
            }
        }

        if(this.AppieranceData.ContainsKey(target))
        {
            this.AppieranceData.Remove(target);
        }

        // Cleared only when the last running group ends.
        this.fxInProgress = --this.runningFx > 0;
    }

    private IEnumerator Alpha(TargetContainerSettings target)
    {
        if(target == null)
        {
            yield break;
        }

        this.runningFx++;

        if(target.waitBeforeAction > 0)
        {
            yield return new WaitForSeconds(target.waitBeforeAction);
        }

        var multiplier = (target.curveTimeMultiplier > 0.0f || target.curveTimeMultiplier < 0.0f) ? target.curveTimeMultiplier : 1;

        float timeLenght = target.curve.keys[target.curve.length - 1].time * multiplier;

        var endTime = Time.time + timeLenght;

        var count = target.containers.Count;

        var targetSettings = new List<Color>();

        for(int i = 0; i < count ; i++)
        {
            var cnt = target.containers[i];

            // Empty slots keep a placeholder colour so the list indices stay aligned with the
            // containers.
            targetSettings.Add(cnt != null ? cnt.guiColor : new Color());
        }

        if(this.AlphaData.ContainsKey(target))
        {
            targetSettings = this.AlphaData[target];
        }
        else
        {
            this.AlphaData.Add(target, targetSettings);
        }

        float currentTime = 0.0f;

        while(Time.time < endTime)
        {
            yield return null;

            currentTime += Time.deltaTime / multiplier;

            for(int i = 0; i < count; i ++)
            {
                var cnt = target.containers[i];

                if(cnt != null)
                {
                    var delta = target.curve.Evaluate(currentTime);

                    // Lerps from the current colour at zero alpha to the saved colour. The RGB
                    // starts equal to the saved RGB, so it stays unchanged while alpha becomes the
                    // saved alpha times the curve value; for example, 0.8 at 0.5 gives 0.4.
                    cnt.guiColor = Color.Lerp(
                                    new Color(  cnt.guiColor.r,
                                                cnt.guiColor.g,
                                                cnt.guiColor.b, 0f),
                                                targetSettings[i],
                                                delta);
                }
            }

            if(target.timeWaveFactor > 0)
            {
                yield return new WaitForSeconds(target.timeWaveFactor);

                endTime += target.timeWaveFactor;

                target.timeWaveFactor = 0.0f;
            }
        }

        // Setting the saved colours at the end makes alpha finish exactly at its starting value.
        for(int i = 0; i < count; i ++)
        {
            var cnt = target.containers[i];

            if(cnt != null)
            {
                cnt.guiColor = targetSettings[i];
            }
        }

        // Removing a key that is not present does nothing, so no ContainsKey check is needed.
        this.AlphaData.Remove(target);

        this.fxInProgress = --this.runningFx > 0;
    }

    #endregion Chain commands
}
