/*
 * Manages a five-slot item bar for five fixed item objects found by name. Awake finds Item1 to
 * Item5 and hides them, so they must be active in the scene at that moment, because
 * GameObject.Find skips inactive objects. DisplayItem puts the item into the leftmost free slot,
 * marks that slot taken and tags the item with the slot's name. SpaceUpdate takes such a tag back
 * and frees the slot for the next item. The five ItemNSet methods share one slot-search body and
 * differ only in which object they move.
 */
using UnityEngine;

public class ItemlistManager : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake; a name not found leaves null, and the SetActive calls below would then
    /// throw.
    /// </summary>
    private GameObject item1;
    private GameObject item2;
    private GameObject item3;
    private GameObject item4;
    private GameObject item5;

    //スペース埋まり確認用
    private bool inSpace1;
    /// <summary>
    /// true means the slot is occupied. Each flag starts false, the default for bool, so all five
    /// slots are free at first.
    /// </summary>
    private bool inSpace2;
    private bool inSpace3;
    private bool inSpace4;
    private bool inSpace5;

    void Awake()
    {
        item1 = GameObject.Find("Item1");
        item2 = GameObject.Find("Item2");
        item3 = GameObject.Find("Item3");
        item4 = GameObject.Find("Item4");
        item5 = GameObject.Find("Item5");

        // The items stay hidden until DisplayItem places one after it has been collected.
        item1.SetActive(false);
        item2.SetActive(false);
        item3.SetActive(false);
        item4.SetActive(false);
        item5.SetActive(false);
    }

    //アイテムを配置する
    public void DisplayItem(int itemNo)
    {
        // Values outside 1 to 5 fall to default and change nothing.
        switch(itemNo)
        {
            case 1: 
                // Placement happens on every call. Displaying item 1 twice takes slots 1 and 2,
                // leaves item 1 in slot 2 tagged space2, and keeps slot 1 marked occupied.
                Item1Set();
                item1.SetActive(true);
                break;

            case 2: 
                Item2Set();
                item2.SetActive(true);
                break;

            case 3: 
                Item3Set();
                item3.SetActive(true);
                break;

            case 4: 
                Item4Set();
                item4.SetActive(true);
                break;

            case 5: 
                Item5Set();
                item5.SetActive(true);
                break;

            default: break;
        }
    }

    private void Item1Set()
    {
        if(inSpace1 == false)
        {
            // Slot k sits at x = 136 × (k − 3), with y fixed at 50: slot 1 is at -272, and slot 4
            // is at 136 × 1 = 136.
            item1.transform.localPosition = new Vector3(-272, 50, 0);
            inSpace1 = true;
            // Unity throws if a tag is assigned that is not defined in the project's tag list, so
            // space1 to space5 must exist there.
            item1.tag = "space1";
        }
        else if(inSpace2 == false)
        {
            item1.transform.localPosition = new Vector3(-136, 50, 0);
            inSpace2 = true;
            item1.tag = "space2";
        }
        else if(inSpace3 == false)
        {
            item1.transform.localPosition = new Vector3(0, 50, 0);
            inSpace3 = true;
            item1.tag = "space3";
        }
        else if(inSpace4 == false)
        {
            item1.transform.localPosition = new Vector3(136, 50, 0);
            inSpace4 = true;
            item1.tag = "space4";
        }
        else if(inSpace5 == false)
        {
            // When all five flags are true, no branch runs: the item keeps its old position and
            // tag, yet DisplayItem still activates it.
            item1.transform.localPosition = new Vector3(272, 50, 0);
            inSpace5 = true;
            item1.tag = "space5";
        }
    }

    /// <summary>
    /// Same leftmost-free-slot search as Item1Set, applied to item2.
    /// </summary>
    private void Item2Set()
    {
        if(inSpace1 == false)
        {
            item2.transform.localPosition = new Vector3(-272, 50, 0);
            inSpace1 = true;
            item2.tag = "space1";
        }
        else if(inSpace2 == false)
        {
            item2.transform.localPosition = new Vector3(-136, 50, 0);
            inSpace2 = true;
            item2.tag = "space2";
        }
        else if(inSpace3 == false)
        {
            item2.transform.localPosition = new Vector3(0, 50, 0);
            inSpace3 = true;
            item2.tag = "space3";
        }
        else if(inSpace4 == false)
        {
            item2.transform.localPosition = new Vector3(136, 50, 0);
            inSpace4 = true;
            item2.tag = "space4";
        }
        else if(inSpace5 == false)
        {
            item2.transform.localPosition = new Vector3(272, 50, 0);
            inSpace5 = true;
            item2.tag = "space5";
        }
    }

    /// <summary>
    /// Same search, applied to item3.
    /// </summary>
    private void Item3Set()
    {
        if(inSpace1 == false)
        {
            item3.transform.localPosition = new Vector3(-272, 50, 0);
            inSpace1 = true;
            item3.tag = "space1";
        }
        else if(inSpace2 == false)
        {
            item3.transform.localPosition = new Vector3(-136, 50, 0);
            inSpace2 = true;
            item3.tag = "space2";
        }
        else if(inSpace3 == false)
        {
            item3.transform.localPosition = new Vector3(0, 50, 0);
            inSpace3 = true;
            item3.tag = "space3";
        }
        else if(inSpace4 == false)
        {
            item3.transform.localPosition = new Vector3(136, 50, 0);
            inSpace4 = true;
            item3.tag = "space4";
        }
        else if(inSpace5 == false)
        {
            item3.transform.localPosition = new Vector3(272, 50, 0);
            inSpace5 = true;
            item3.tag = "space5";
        }
    }

    /// <summary>
    /// Same search, applied to item4.
    /// </summary>
    private void Item4Set()
    {
        if(inSpace1 == false)
        {
            item4.transform.localPosition = new Vector3(-272, 50, 0);
            inSpace1 = true;
            item4.tag = "space1";
        }
        else if(inSpace2 == false)
        {
            item4.transform.localPosition = new Vector3(-136, 50, 0);
            inSpace2 = true;
            item4.tag = "space2";
        }
        else if(inSpace3 == false)
        {
            item4.transform.localPosition = new Vector3(0, 50, 0);
            inSpace3 = true;
            item4.tag = "space3";
        }
        else if(inSpace4 == false)
        {
            item4.transform.localPosition = new Vector3(136, 50, 0);
            inSpace4 = true;
            item4.tag = "space4";
        }
        else if(inSpace5 == false)
        {
            item4.transform.localPosition = new Vector3(272, 50, 0);
            inSpace5 = true;
            item4.tag = "space5";
        }
    }

    /// <summary>
    /// Same search, applied to item5.
    /// </summary>
    private void Item5Set()
    {
        if(inSpace1 == false)
        {
            item5.transform.localPosition = new Vector3(-272, 50, 0);
            inSpace1 = true;
            item5.tag = "space1";
        }
        else if(inSpace2 == false)
        {
            item5.transform.localPosition = new Vector3(-136, 50, 0);
            inSpace2 = true;
            item5.tag = "space2";
        }
        else if(inSpace3 == false)
        {
            item5.transform.localPosition = new Vector3(0, 50, 0);
            inSpace3 = true;
            item5.tag = "space3";
        }
        else if(inSpace4 == false)
        {
            item5.transform.localPosition = new Vector3(136, 50, 0);
            inSpace4 = true;
            item5.tag = "space4";
        }
        else if(inSpace5 == false)
        {
            item5.transform.localPosition = new Vector3(272, 50, 0);
            inSpace5 = true;
            item5.tag = "space5";
        }
    }

    //アイテムが動かされたときのスペースチェック
    public void SpaceUpdate(string tag)
    {
        // Only the exact strings space1 to space5 free a slot. The item's own tag is not changed
        // here, and an unknown tag is ignored.
        switch(tag)
        {
            case "space1": inSpace1 = false; break;
            case "space2": inSpace2 = false; break;
            case "space3": inSpace3 = false; break;
            case "space4": inSpace4 = false; break;
            case "space5": inSpace5 = false; break;
            default: break;
        }
    }
}
