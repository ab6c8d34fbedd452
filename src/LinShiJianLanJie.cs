/*
 * Passes pointer down, up and click events on this UI object through to every other object under
 * the pointer, so the object on top does not block the ones beneath it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
public class LinShiJianLanJie : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IEndDragHandler, IDragHandler
{

    // Start is called before the first frame update
    void Start()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        PassEvent(eventData, ExecuteEvents.pointerDownHandler);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        PassEvent(eventData, ExecuteEvents.pointerUpHandler);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        PassEvent(eventData, ExecuteEvents.submitHandler);
        // A click is re-sent twice, first as a submit event and then as a pointer click.
        PassEvent(eventData, ExecuteEvents.pointerClickHandler, true);
    }

    public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function, bool myTargetClickType = false) where T : IEventSystemHandler
    {
        Debug.LogError("把事件透下去");

        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(data, results); //获取所有射线射到的ui物体（可能是ui也可能是3d物体）


        GameObject current = data.pointerCurrentRaycast.gameObject;
        foreach (RaycastResult result in results)
        {
            // The topmost hit has already received the event. Skipping it avoids a second delivery
            // and, when that hit is this object, stops these handlers from being entered again.
            if (result.gameObject != current)
            {
                ExecuteEvents.Execute(result.gameObject, data, function);
            }
        }
    }




    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }
}
