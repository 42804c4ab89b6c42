/*
 * Shared static helpers; CleanChildren destroys every child of a transform.
 */
using UnityEngine;

public class GameTools : MonoBehaviour
{
    public static GameTools instance;
    void Awake()
    {
        instance = this;
    }


    // Start is called before the first frame update
    void Start()
    {
        
    }

    #region 静态方法集
    public static void CleanChildren(Transform go)
    {
        int child = go.childCount;
        for (int i = child - 1; i >= 0; i--)
        {
            // Destroy takes effect at frame end, so childCount still includes these children this
            // frame.
            Destroy(go.GetChild(i).gameObject);
        }
    }
    #endregion


}
