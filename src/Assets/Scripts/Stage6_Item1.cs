/*
 * Makes a stage-6 banana icon draggable, following the mouse while it is dragged. When released
 * over a collider tagged man4 or woman1, it tells Stage6Manager to give the banana to that
 * character, updates the item-list slot named by its own tag and destroys itself. Released
 * anywhere else, it snaps back to the local position where the drag began.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Stage6_Item1 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Set and cleared by the 2D trigger callbacks. If both are true on release, the man4 branch
    /// wins.
    /// </summary>
    bool inMan4, inWoman1;//当たっていたら反応
    Vector3 startR;
    RectTransform r;

    public void OnBeginDrag(PointerEventData e)
    {
        r = GetComponent<RectTransform>();
        startR = r.localPosition;
    }

    public void OnDrag(PointerEventData e)
    {
        // マウスポジションのワールド座標への変換
        var position = Input.mousePosition;
        // ScreenToWorldPoint treats z as the distance in front of the camera, so the icon is
        // placed 10 units from it.
        position.z = 10f;
        this.transform.position = Camera.main.ScreenToWorldPoint(position);
    }

    public void OnEndDrag(PointerEventData e)
    {
        if (inMan4)
        {
            Stage6Manager stageManager = GameObject.Find("StageManager").GetComponent<Stage6Manager>();
            stageManager.BananaToMan();
            TagCheck();
            Destroy(gameObject);
        }
        else if (inWoman1)
        {
            Stage6Manager stageManager = GameObject.Find("StageManager").GetComponent<Stage6Manager>();
            stageManager.BananaToWoman();
            TagCheck();
            Destroy(gameObject);
        }
        else
        {
            // startR was captured in OnBeginDrag, so a missed drop restores the icon's slot
            // position.
            r.localPosition = startR;
        }

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "man4")
        { inMan4 = true; }
        else if (other.gameObject.tag == "woman1")
        { inWoman1 = true; }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "man4")
        { inMan4 = false; }
        else if (other.gameObject.tag == "woman1")
        { inWoman1 = false; }
    }

    //アイテムリスト
    private void TagCheck()
    {
        ItemlistManager itemlist = GameObject.Find("UIManager").GetComponent<ItemlistManager>();
        // A tag other than space1 to space4 sends no update to the item list.
        if (this.tag == "space1")
        {
            itemlist.SpaceUpdate("space1");
        }
        else if (this.tag == "space2")
        {
            itemlist.SpaceUpdate("space2");
        }
        else if (this.tag == "space3")
        {
            itemlist.SpaceUpdate("space3");
        }
        else if (this.tag == "space4")
        {
            itemlist.SpaceUpdate("space4");
        }
    }
}
