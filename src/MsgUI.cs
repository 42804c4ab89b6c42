/*
 * Shows a text toast under msgBgm and hides it time seconds later; Init looks up the objects once,
 * guarded by isInit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MsgUI : MonoBehaviour
{
    public static MsgUI instance;

    private GameObject msgGo;
    private Text msgLabel;

    private bool isInit;
    private Coroutine closeIE;

    [Range(1, 4)]//滑动条区间
    public float time = 2;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        Init();
        msgGo.SetActive(false);
    }

    void Init()
    {
        if (isInit)
        {
            return;
        }
        msgGo = transform.Find("msgBgm").gameObject;
        msgLabel = transform.Find("msgBgm/Msg").GetComponent<Text>();

        isInit = true;
    }

    public void ShowMessage(string msg)
    {
        // Stopping the pending close gives a new message its full display time instead of letting
        // the old timer hide it.
        if (closeIE != null)
        {
            StopCoroutine(closeIE);
        }

        msgLabel.text = msg;
        msgGo.SetActive(true);
        closeIE = StartCoroutine("CloseMsg");
    }

    IEnumerator CloseMsg()
    {
        yield return new WaitForSeconds(time);
        msgGo.SetActive(false);
    }
}
