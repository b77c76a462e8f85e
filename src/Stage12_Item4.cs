/*
 * Lets the item be dragged freely and always returns it to its start on release. TagCheck, called
 * by Stage12Manager once all three dress-set parts are held, removes it from the item list.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage12_Item4 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private Vector3 startR;
    private RectTransform r;

    public void OnBeginDrag(PointerEventData e)
    {
        // The start position comes from the RectTransform at each drag start.
        r = GetComponent<RectTransform>();
        startR = r.localPosition;
    }

    public void OnDrag(PointerEventData e)
    {
        Vector3 TouchPos = Input.mousePosition;
        TouchPos.z = 10.0f;
        transform.position = Camera.main.ScreenToWorldPoint(TouchPos);
    }

    public void OnEndDrag(PointerEventData e)
    {
        // Because no target is tested, releasing anywhere restores the start position.
        r.localPosition = startR;
    }

    /// <summary>
    /// Hands its space tag (space1 to space5) to SpaceUpdate, ignoring any other tag, and then
    /// destroys this object. Unity applies the Destroy at the end of the frame.
    /// </summary>
    public void TagCheck()
    {
        ItemlistManager itemlistManager = GameObject.Find("UIManager").GetComponent<ItemlistManager>();
        if(gameObject.tag == "space1") {
            itemlistManager.SpaceUpdate("space1");
        }else if(gameObject.tag == "space2") {
            itemlistManager.SpaceUpdate("space2");
        }else if(gameObject.tag == "space3") {
            itemlistManager.SpaceUpdate("space3");
        }else if(gameObject.tag == "space4") {
            itemlistManager.SpaceUpdate("space4");
        }else if(gameObject.tag == "space5") {
            itemlistManager.SpaceUpdate("space5");
        }
        Destroy(gameObject);
    }
}
