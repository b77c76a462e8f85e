/*
 * Makes an item draggable onto a collider tagged "crack_R". A drop while inCrack is set calls
 * Stage19Manager.ScoopToCrack, frees the item's inventory slot and destroys it. Otherwise the item
 * snaps back to the local position saved when the drag began.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage19_Item2 : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {

    Vector3 startR;
    RectTransform r;

    bool inCrack;

    public void OnBeginDrag(PointerEventData e)
    {
        r = GetComponent<RectTransform>();
        // Captured on each drag, so the snap-back in OnEndDrag returns to where this drag started.
        startR = r.localPosition;
    }

    public void OnDrag(PointerEventData e)
    {
        Vector3 p = Input.mousePosition;
        p.z = 10f;
        transform.position = Camera.main.ScreenToWorldPoint(p);
    }

    public void OnEndDrag(PointerEventData e)
    {
        if(inCrack)
        {
            Stage19Manager m = GameObject.Find("StageManager").GetComponent<Stage19Manager>();
            m.ScoopToCrack();
            TagCheck();
            Destroy(gameObject);
        }else
        {
            r.localPosition = startR;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "crack_R")
        {
            inCrack = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.tag == "crack_R")
        {
            inCrack = false;
        }
    }

    void TagCheck()
    {
        ItemlistManager im = GameObject.Find("UIManager").GetComponent<ItemlistManager>();
        // Each check compares the item's own tag, so only the matching slot among space1 to space4
        // is updated. Any other tag updates none.
        if(tag == "space1")
        {
            im.SpaceUpdate("space1");
        }if(tag == "space2")
        {
            im.SpaceUpdate("space2");
        }if(tag == "space3")
        {
            im.SpaceUpdate("space3");
        }if(tag == "space4")
        {
            im.SpaceUpdate("space4");
        }
    }
}
