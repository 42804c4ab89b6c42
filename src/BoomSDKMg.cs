using UnityEngine;

public class BoomSDKMg : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Initialises the SDK once when the component starts. Nothing runs per frame.
        BoomSDK.SDKInit("YOUR_BOOM_APP_ID", true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
