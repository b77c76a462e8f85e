/*
 * Makes the sign item draggable, following the pointer during a drag. A drop while overlapping a
 * collider tagged "hole" calls Stage17Manager.SignToHole, frees the item's inventory slot and
 * destroys the item. Any other drop snaps it back. The trigger callbacks keep inHole current
 * during the drag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage17_Item1 : MonoBehaviour, IDragHandler , IBeginDragHandler, IEndDragHandler
{
    Vector3 startR;
    RectTransform r;

    bool inHole;
    
    public void OnBeginDrag(PointerEventData e)
    {
        r = GetComponent<RectTransform>();
        startR = r.localPosition;
    }

    public void OnDrag(PointerEventData e)
    {
        Vector3 p = Input.mousePosition;
        // ScreenToWorldPoint takes z as the distance in front of the camera, so the item is placed
        // 10 units out.
        p.z = 10f;
        transform.position = Camera.main.ScreenToWorldPoint(p);
    }

    public void OnEndDrag(PointerEventData e)
    {
        if(inHole)
        {
            Stage17Manager m = GameObject.Find("StageManager").GetComponent<Stage17Manager>();
            m.SignToHole();
            TagCheck();
            Destroy(gameObject);
        }else
        {
            r.localPosition = startR;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "hole")
        {
            inHole = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.tag == "hole")
        {
            inHole = false;
        }
    }

    void TagCheck()
    {
        ItemlistManager im = GameObject.Find("UIManager").GetComponent<ItemlistManager>();
        // The item's own tag names its inventory slot. Tags other than space1 to space4 free
        // nothing.
        if(tag == "space1")
        {
            im.SpaceUpdate("space1");
        }else if(tag == "space2")
        {
            im.SpaceUpdate("space2");
        }else if(tag == "space3")
        {
            im.SpaceUpdate("space3");
        }else if(tag == "space4")
        {
            im.SpaceUpdate("space4");
        }
    }
}
