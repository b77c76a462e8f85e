/*
 * Drag-and-drop item that targets an object tagged "bench". A hit calls
 * Stage2Manager.PaperToBench, which starts the clearing walk, then frees the item's slot and
 * destroys the item. A miss puts the item back at the local position saved when the drag began.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Stage2_Item2 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// The local position at drag start, restored when the release misses the bench.
    /// </summary>
    Vector3 startR;
    RectTransform r;

    private bool inBench;

    public void OnBeginDrag(PointerEventData e)
    {
        r = GetComponent<RectTransform>();
        startR = r.localPosition;
    }

    public void OnDrag(PointerEventData e)
    {
        Vector3 mousePos = Input.mousePosition;
        mousePos.z = 10f;//カメラの手前に出てる

        // Places the item under the pointer in world space; the restore uses the saved local
        // value.
        transform.position = Camera.main.ScreenToWorldPoint(mousePos);
    }

    public void OnEndDrag(PointerEventData e)
    {
        if (inBench)
        {
            //ここに当たった時の挙動を入れる
            Stage2Manager sm = GameObject.Find("StageManager").GetComponent<Stage2Manager>();
            // Needs a Stage2Manager on the object named StageManager.
            sm.PaperToBench();

            //空きマス数更新
            TagCheck();
            //呼び出したスクリプト元のキャラを削除
            Destroy(this.gameObject);
        }
        else
        {
            r.localPosition = startR;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "bench")
        {
            // True only between enter and exit for "bench", so a release off the bench falls back
            // to the start.
            inBench = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "bench")
        {
            inBench = false;
        }
    }

    /// <summary>
    /// Calls SpaceUpdate with the item's tag for space1 to space4; any other tag changes no slot.
    /// </summary>
    void TagCheck()
    {
        ItemlistManager im = GameObject.Find("UIManager").GetComponent<ItemlistManager>();

        if (tag == "space1")
        {
            im.SpaceUpdate("space1");
        }
        else if (tag == "space2")
        {
            im.SpaceUpdate("space2");
        }
        else if (tag == "space3")
        {
            im.SpaceUpdate("space3");
        }
        else if (tag == "space4")
        {
            im.SpaceUpdate("space4");
        }
    }
}
