using UnityEngine;

public class ShareOrEvaluate : MonoBehaviour
{
    /// <summary>
    /// Awake stores this component here. If several exist, the last one awakened is kept.
    /// </summary>
    public static ShareOrEvaluate instance;
    // Start is called before the first frame update
    void Awake()
    {
        instance = this;
    }
}
