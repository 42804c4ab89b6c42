/*
 * Exposes the scene's UI canvas through a static instance set in Awake.
 */
using UnityEngine;

public class UIInfoConfig : MonoBehaviour
{
    public static UIInfoConfig instance;

    //UI的画布，在场景中设置
    public Canvas canvas;

    void Awake()
    {
        instance = this;
    }
}
