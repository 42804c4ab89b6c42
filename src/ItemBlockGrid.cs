/*
 * Manages a five-slot item bar. Child transforms ItemBlock0 to ItemBlock4 hold the item objects,
 * and itemList mirrors each slot's item id, with -1 meaning empty. AddOneItem fills the first
 * empty slot with a draggable copy of itemPfb and raises the animator's uplist flag. RemoveOneItem
 * empties the slot holding a given id, and CleanItemList empties every slot and lowers the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBlockGrid : MonoBehaviour
{

    public static ItemBlockGrid instance;

    Transform[] blockList;
    Item[] itemList;

    public GameObject itemPfb;

    public Animator anim;
    const string upanimStr = "uplist";
    const int packetSize = 5;

    void Awake()
    {
        instance = this;
    }


    // Start is called before the first frame update
    void Start()
    {
        blockList = new Transform[packetSize];
        itemList = new Item[packetSize];
        for(int i = 0;i< packetSize; i++)
        {
            Transform block = transform.Find("ItemBlock" + i);
            blockList[i] = block;
            itemList[i] = new Item();
            itemList[i].id = -1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public bool AddOneItem(int id, Sprite imgsprite)
    {
        if(id < 0 || imgsprite == null)
        {
            Debug.LogError("添加物品失败 传入错误信息");
            return false;
        }
        // Slots whose child objects are gone are marked empty first, so a slot emptied by
        // destroying its item is reused; objects destroyed this frame still count until frame end.
        UpdateCleanItemList();

        for (int i = 0; i < packetSize; i++)
        {
            // Fills the lowest empty slot; when all five are taken, nothing is created and false
            // is returned.
            if(itemList[i].id < 0)
            {
                GameObject go = Instantiate(itemPfb,Vector3.zero, Quaternion.identity, blockList[i]);
                go.name = "item" + id;

                Image image = go.transform.GetComponentInChildren<Image>();
                image.sprite = imgsprite;
                image.SetNativeSize();

                DragItem item = go.GetComponent<DragItem>();
                item.itemId = id;


                itemList[i].id = id;
                itemList[i].sprite = imgsprite;
                go.transform.localPosition = Vector3.zero;
                go.SetActive(true);


                anim.SetBool(upanimStr, true);
                return true;
            }
        }

        return false;
    }

    public void RemoveOneItem(int id)
    {
        Transform targetChild = null;
        int index = 0;
        // Only the first slot with a matching id is cleared, so a duplicate id stays in a later
        // slot.
        for (int i = 0; i < packetSize; i++)
        {
            if (itemList[i].id == id)
            {
                targetChild = blockList[i];
                index = i;
                break;
            }
        }
        if (targetChild == null)
        {
            Debug.LogError("删除列表中物体失败 传入错误ID" );
            return;
        }
        GameTools.CleanChildren(targetChild);
        itemList[index].id = -1;
    }

    public void CleanItemList()
    {
        for (int i = 0; i < packetSize; i++)
        {
            Transform block = blockList[i];
            if (block != null)
            {
                GameTools.CleanChildren(block);
            }
            // Ids are reset even for slots whose block was not found.
            itemList[i].id = -1;
        }
        anim.SetBool(upanimStr, false);
    }

    void UpdateCleanItemList()
    {
        for (int i = 0; i < packetSize; i++)
        {
            if(blockList[i].childCount <= 0)
            {
                itemList[i].id = -1;
            }
        }
    }
}
