/*
 * Drives a panel between shown and hidden by playing every NGUI UITweener on this object and on
 * remoteTweenObjects, forward to show and in reverse to hide. Awake registers onTweenFinished on
 * each tweener and disables it. Show activates the GameObject before animating, and Hide may
 * deactivate it when the last tween ends. Completion is detected by counting still-enabled
 * tweeners. Completion events also fire at once when Show or Hide asks for the state already held.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// Attach this to components which include animations via <see cref="UITweener"/>
/// 
/// Manages runtime animating between/into 'open' (shown) and 'closed' (hidden) states.
/// </summary>
public class UITweenToggle : MonoBehaviour
{
    public delegate void OnToggleCompleteHandler(UITweenToggle sender);

    /// <summary>
    /// If <see langword="true"/>, GameObject is shown on <see cref="Start()"/>, otherwise it is hidden. 
    /// </summary>
    public bool showAtStart;

    /// <summary>
    /// Holds the target state, which flips at the start of Show or Hide, before any animation has
    /// finished.
    /// </summary>
    private bool show;

    /// <summary>
    /// List of <see cref="GameObject"/>'s (each with their own <see cref="UITweener"/> components attached) to use in addition to our own tweeners.
    /// </summary>
    public List<GameObject> remoteTweenObjects;

    //cached helper list for convenience
    private List<UITweener> _tweens;


    /// <summary>
    /// Fired after <see cref="Show(bool)"/> and all our <see cref="tweens"/> have completed animating.
    /// </summary>
    public event OnToggleCompleteHandler OnShowComplete;

    /// <summary>
    /// Fired after <see cref="Hide(bool)"/> and all our <see cref="tweens"/> have completed animating.
    /// <seealso cref="disableOnHide"/>
    /// </summary>
    public event OnToggleCompleteHandler OnHideComplete;


    /// <summary>
    /// Your custom delegate to run after <see cref="Show(bool)"/> and all our tweeners have completed animating.
    /// </summary>
    public EventDelegate onShow = new EventDelegate();

    /// <summary>
    /// Your custom delegate to run after <see cref="Hide(bool)"/> and all our tweeners have completed animating.
    /// </summary>
    public EventDelegate onHide = new EventDelegate();


    /// <summary>
    /// If <see langword="true"/>, the GameObject is deactivated once <see cref="Hide(bool)"/> has completed.
    /// 
    /// Animations will still run. After all animations and delegates have ran, 
    /// the GameObject the script is attached to will be disabled.
    /// 
    /// <seealso cref="Awake()"/>, <seealso cref="Hide(bool)"/>, <seealso cref="onHide"/>, <seealso cref="OnHideComplete"/>, <seealso cref="CallOnHideComplete"/>, <seealso cref="onTweenFinished"/>
    /// </summary>
    public bool disableOnHide = true;

    /// <summary>
    /// Initial visibility of component at runtime -> <see langword="true"/>= shown, <see langword="false"/>= hidden.
    /// </summary>
    public bool startInShowState = true;


    /// <summary>
    /// Is a <see cref="Show(bool)"/> or <see cref="Hide(bool)"/> currently in progress?
    /// Will be <see langword="true"/> if <see cref="Show(bool)"/> 'immediate' parameter = <see langword="false"/> or <see cref="Hide(bool)"/> 'immediate' parameter = <see langword="false"/>.
    /// Otherwise, will be <see langword="false"/>.
    /// </summary>
    public bool isTweening
    {
        get;
        private set;
    }

    /// <summary>
    /// Is the component currently showing?
    /// </summary>
    public bool isShown
    {
        get
        {
            return show;
        }
    }

    /// <summary>
    /// The combined list drives both ToggleAll and the completion count, so local and remote
    /// tweeners finish together as one toggle.
    /// </summary>
    private List<UITweener> tweens
    {
        get
        {
            if (_tweens == null)
            {
                // The list is built once on first access, so tweeners added later to this object
                // or the remote objects are never included.
                _tweens = new List<UITweener>(GetComponents<UITweener>());

                if (remoteTweenObjects != null && remoteTweenObjects.Count > 0)
                    foreach (var obj in remoteTweenObjects)
                        _tweens.AddRange(obj.GetComponents<UITweener>());
            }

            return _tweens;
        }
    }

    void CallOnShowComplete()
    {
        // Code-side subscribers run before the inspector-assigned EventDelegate.
        if (OnShowComplete != null)
            OnShowComplete(this);

        onShow.Execute();
    }

    void CallOnHideComplete()
    {
        if (OnHideComplete != null)
            OnHideComplete(this);

        onHide.Execute();
    }

    private void Awake()
    {
        show = startInShowState;
        // Reading tweens here builds the cached list, so remoteTweenObjects must be assigned
        // before Awake runs.
        foreach (var tween in tweens)
        {
            //set the callback for after each animation is completed
            tween.SetOnFinished(new EventDelegate.Callback(this.onTweenFinished));
            //begin disabled if not already
            tween.enabled = false;
        }
    }

    /// <summary>
    /// Shows or hides the component according to <see cref="showAtStart"/> if it differs from <see cref="startInShowState"/>.
    /// 
    /// <seealso cref="Show(bool)"/>, <seealso cref="Hide(bool)"/>
    /// </summary>

    private void Start()
    {
        if (showAtStart)
        {
            // Passing false animates the first transition rather than snapping, so the panel
            // visibly opens or closes when the scene starts.
            if (!startInShowState)
                Show(false);
        }
        else
        {
            if (startInShowState)
                Hide(false);
        }
    }

    /// <summary>
    /// Animates or immediately switches GameObject to hidden state.
    /// 
    /// <seealso cref="Show(bool)"/>, <seealso cref="disableOnHide"/>
    /// </summary>

    public void Hide(bool instantly = false)
    {
        // Hiding an already hidden panel skips the tweens but still raises the hide-complete
        // notifications, without deactivating the object.
        if (show)
        {
            show = false;

            ToggleAll(instantly);
        }
        else
            CallOnHideComplete();
    }

    /// <summary>
    /// Animates or immediately switches GameObject to 'shown' state.
    /// 
    /// <seealso cref="Hide(bool)"/>
    /// </summary>
    public void Show(bool instantly = false)
    {
        if (!show)
        {
            show = true;
            // The object must be active before tweening, since a panel deactivated by an earlier
            // hide could not run its tweeners.
            gameObject.SetActive(show);

            ToggleAll(instantly);
        }
        else
            CallOnShowComplete();
    }

    /// <summary>
    /// Executed after each animation finishes. 
    /// Registered with each of <see cref="tweens"/> in <see cref="Awake()"/>.
    /// 
    /// <seealso cref="UITweener.SetOnFinished(EventDelegate.Callback)"/>
    /// </summary>
    private void onTweenFinished()
    {

        //get tweener count still enabled
        var count = 0;
        // With three tweeners, the first two callbacks see more than one still enabled and do
        // nothing; the call that sees one or none completes the toggle.
        foreach (var t in tweens)
        {
            if (t.enabled)
                count += 1;
        }

        if (count <= 1) //wait for our last animation
            isTweening = false;

        if (count <= 1)
        {
            // The direction is read from show at completion time, so a toggle reversed
            // mid-animation reports the newer state.
            if (show)
                CallOnShowComplete();
            else
            {
                // Notifications fire before deactivation, so listeners still see the object
                // active.
                CallOnHideComplete();
                if (disableOnHide)
                    gameObject.SetActive(false);
            }
        }
    }

    void ToggleAll(bool immediate)
    {
        if (tweens.Count == 0)
        {
            // With no tweeners the toggle completes synchronously, and isTweening is never set.
            onTweenFinished();
            return;
        }

        isTweening = true;

        foreach (var t in tweens)
        {
            if (!immediate)
            {

                // Showing plays forward and hiding plays in reverse, so both directions use the
                // same tween settings.
                if (show)
                {
                    //hide and animate showing
                    t.enabled = false;
                    t.PlayForward();
                    // Each tweener is left enabled so the completion count in onTweenFinished sees
                    // it as running.
                    t.enabled = true;
                }
                else
                {
                    //show and animate hiding
                    t.enabled = false;
                    t.PlayReverse();
                    t.enabled = true;
                }
            }
            else
            {
                // Immediate mode clears isTweening right away instead of waiting for
                // onTweenFinished.
                isTweening = false;
                if (show)
                {
                    t.PlayReverse();//pullback to initial-state
                    t.ResetToBeginning();//pullback to initial-state

                    t.Toggle();
                }
                else
                {
                    t.PlayForward();//popdown to final-state
                    t.ResetToBeginning();//popdown to final-state

                    t.Toggle();      //disable
                }
            }
        }
    }
}
