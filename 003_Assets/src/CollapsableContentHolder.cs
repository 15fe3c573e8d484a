using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This component allows to expand or collapse any UI element
/// that has a fixed height (Content object)
/// This is mainly used when you want to make dynamic menus
/// where the amount of entries can be flexible.
/// 
/// /!\ Use it only for UGUI Game Objects and in conjunction
/// with the LayoutRebuilder, otherwise the collpased elements
/// will still be displayed.
/// 
/// </summary>
/// <code>
/// 
/// using // .../Scripts/UI/Form/FileMenu.cs
/// 
/// private void Start()
/// {
///     recordingLoader = Instantiate(recordingLoaderPrefab);
///     recordingLoader.transform.SetParent(fileExplorerCollapse.Content, false);
///     recordingLoader.SetRecordingName(recName);
/// }
/// 
/// private void Update()
/// {
///     fileExplorerCollapse.Expanded = !IsClosed && ActiveTab == Tabs.Load;
/// }
/// 
/// 
/// Check Assets/Prefabs/UI/FileMenu.prefab to see how this component
/// has been used.
/// </code>
public class CollapsableContentHolder : MonoBehaviour
{
    /// <summary>
    /// The content transform to expand or collapse
    /// </summary>
    public RectTransform Content;
    /// <summary>
    /// The initial Expaned state of that element, default false
    /// </summary>
    public bool Expanded;
    /// <summary>
    /// The expand or collapse speed, default 1000 meaning 1000 units per second
    /// </summary>
    public float ExpandSpeed;
    /// <summary>
    /// Event triggered whenever the element state is changed
    /// </summary>
    public event System.Action<bool> OnStateChange;

    /// <summary>
    /// Notifies every instance of this class about a state change
    /// </summary>
    private static event System.Action<CollapsableContentHolder, bool> OnGlobalStateChange;
    /// <summary>
    /// When creating a popup menu, this groups serves to close any other alreay opened menu
    /// except itself.
    /// 0 for no group which is the default setting.
    /// </summary>
    public int Group;
    /// <summary>
    /// Prevents flickering of the list elements. If on we disable the collapsed object on Start
    /// and collapse the menu during the first update.
    /// </summary>
    public bool CollapseOnEnable;
    
    /// <summary>
    /// Points right when expanded (identity rotation) and turns -90 degrees on Z when collapsed.
    /// </summary>
    [Space(10)] [Tooltip("Optional rotating image")] public Transform ExpansionIndicatorImage;

    private float _defaultHeight;
    private Quaternion _collapsedIndicatorQuaternion;
    private const float IndicatorRotationSpeed = 800F;
    private bool _prevState;

    private void Reset()
    {
        ExpandSpeed = 1000f;
        Group = 0;
    }
    
    private void Start()
    {
        // The content's design height is captured once at Start and is the height it expands back
        // to.
        _defaultHeight = Content.sizeDelta.y;
        _collapsedIndicatorQuaternion = Quaternion.Euler(new Vector3(0, 0, -90));
        _prevState = Expanded;
        // The subscription is static, so OnDestroy must unsubscribe or destroyed holders keep
        // receiving events.
        OnGlobalStateChange += GlobalStateChange;
    }

    private void OnEnable()
    {
        if (CollapseOnEnable)
        {
            Expanded = false;
        }
        
        if (Expanded == false)
        {
            // Collapsing waits one frame so that Start has already recorded the full height before
            // it is set to 0.
            StartCoroutine(CollapseNextFrame());
        }
    }
    
    private System.Collections.IEnumerator CollapseNextFrame()
    {
        yield return null;
        Content.sizeDelta = new Vector2(Content.sizeDelta.x, 0);
        LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform)transform);
        if (ExpansionIndicatorImage)
        {
            ExpansionIndicatorImage.localRotation = _collapsedIndicatorQuaternion;
        }
    }
    
    private void OnDestroy()
    {
        OnGlobalStateChange -= GlobalStateChange;
    }

    private void GlobalStateChange(CollapsableContentHolder holder, bool state)
    {
        // Opening one holder closes others in the same non-zero group; group 0 never takes part.
        if (state && holder != this && Group != 0 && holder.Group == Group)
        {
            Expanded = false;
        }
    }
    
    private void Update()
    {
        Vector2 size = Content.sizeDelta;
        float target = Expanded ? _defaultHeight : 0;
        // The layout is rebuilt only while the size is still moving, so idle frames skip the
        // costly rebuild.
        bool needsUpdate = !Mathf.Approximately(size.y, target);
        size.y = Mathf.MoveTowards(size.y, target, Time.deltaTime * ExpandSpeed);
        Content.sizeDelta = size;
        if (needsUpdate)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform)(transform));
        }

        if (ExpansionIndicatorImage)
        {
            ExpansionIndicatorImage.localRotation = Quaternion.RotateTowards(ExpansionIndicatorImage.localRotation,
                Expanded ? Quaternion.identity : _collapsedIndicatorQuaternion, Time.deltaTime * IndicatorRotationSpeed);
        }

        // Changes are detected by polling, so setting Expanded directly still raises both events
        // on the next frame.
        if (_prevState != Expanded)
        {
            if (OnStateChange != null)
            {
                OnStateChange(Expanded);
            }

            if (OnGlobalStateChange != null)
            {
                OnGlobalStateChange(this, Expanded);
            }

            _prevState = Expanded;
        }
    }

    public void Toggle()
    {
        Expanded = !Expanded;
    }
}
