/*
 * Tracks a single-pointer drag in world space each frame, which gameplay reads through isDragging,
 * dragDelta and dragOffset. LateUpdate takes the first touch or, if there is none, a held left
 * mouse button. A drag may only begin when UIDragInput reports dragging and a UI-camera raycast
 * hits its drag collider. After that it follows the pointer anywhere until release.
 */
using UnityEngine;

public class DragService : SingletonBehaviour<DragService>
{
    public Vector2 dragDelta
    {
        get;
        private set;
    }

    public Vector3 dragOffset
    {
        get;
        private set;
    }

    public Camera gameCamera;
    public Camera uiCamera;
    public UIDragInput dragInput;

    public bool isDragging
    {
        get
        {
            return lastDragPos.HasValue;
        }
    }

    Vector3? lastDragPos;
    Vector3? startDragPos;

    protected override void SingletonAwake()
    {
        lastDragPos = null;
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Returns before touching any state while input is disallowed, so an ongoing drag picks up
    /// again with its old positions.
    /// </summary>
    void LateUpdate()
    {
        if (!GameController.Instance.allowInput)
        {
            return;
        }

        Vector3? dragPos = null;

        // tap or left click
        if (Input.touchCount > 0)
        {
            dragPos = Input.touches[0].position;
        }
        else if (Input.GetMouseButton(0))
        {
            dragPos = Input.mousePosition;
        }

        if (dragPos.HasValue)
        {
            bool dragStart;

            if (lastDragPos.HasValue)
            {
                dragStart = true;
            }
            else
            {
                // a new drag only starts if it begins within the drag bounds
                if (dragInput.isDragging)
                {
                    RaycastHit hit;
                    var ray = uiCamera.ScreenPointToRay(dragPos.Value);

                    if (Physics.Raycast(ray, out hit))
                    {
                        dragStart = hit.collider == dragInput.dragCollider;
                    }
                    else
                    {
                        dragStart = false;
                    }
                }
                else
                {
                    dragStart = false;
                }
            }

            if (dragStart)
            {
                // Converted to world coordinates with the game camera before any differences are
                // taken. Delta is measured frame to frame and offset from the drag start:
                // positions (1,2), then (1.5,2), then (2,3) give deltas (0.5,0) and (0.5,1) and
                // offsets (0.5,0) and (1,1). As a Vector2, dragDelta drops z.
                dragPos = gameCamera.ScreenToWorldPoint(dragPos.Value);

                if (lastDragPos.HasValue)
                {
                    dragDelta = dragPos.Value - lastDragPos.Value;
                    dragOffset = dragPos.Value - startDragPos.Value;
                }
                else
                {
                    startDragPos = dragPos;
                    dragDelta = Vector2.zero;
                    dragOffset = Vector2.zero;
                }

                lastDragPos = dragPos;
            }
        }
        else
        {
            // Release clears both positions, so the next press must pass the collider test again,
            // while dragDelta and dragOffset keep their last values.
            lastDragPos = null;
            startDragPos = null;
        }
    }
}
