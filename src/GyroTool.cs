/*
 * Polls the device every frame and reports two kinds of event through onGyroTrigger. A new
 * orientation is reported once it has held for triggerTime seconds, and a shake when the
 * accelerometer's y value jumps sharply three times within shakeTime seconds. Each orientation
 * change fires at most once, and after a shake further shakes are ignored for shakeTime.
 */
using UnityEngine;

public class GyroTool : MonoBehaviour
{
    public static GyroTool instance;

	//方向
	public enum GyroType
	{
		Unknown = 0,
		Portrait = 1,			// 竖屏
		PortraitUpsideDown = 2,			// 倒立竖屏
		LandscapeLeft = 3,	// 左横屏
		LandscapeRight = 4,		// 右横屏
		FaceUp = 5,				// 朝上
		FaceDown = 6,			// 朝下
		Shake = 7,
	}

	//陀螺仪的委托定义
	public delegate void GyroDelegate(GyroType gyroType);
	//委托的对象
	public GyroDelegate onGyroTrigger;


    DeviceOrientation nowOrientation;
	float timer;//记录放置时间
	/// <summary>
	/// Set to 1 on each orientation change and cleared after reporting, so a held orientation fires
	/// only once.
	/// </summary>
	int triggerNum;//用来控制一次只监听一条指令

    float old_y;
    float new_y;
    float d_y;
    int ycount; 

    float shaketimer;//震动时间
    /// <summary>
    /// While true, shake detection is off until shaketimer passes shakeTime.
    /// </summary>
    bool shakeMask;

    float triggerTime = 1.5f;
    float shakeTime = 2.0f;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
        //手机朝向
        timer += Time.deltaTime;
        // nowOrientation starts as DeviceOrientation.Unknown, so the first known reading counts as
        // a change; an Unknown reading restarts the wait but matches no callback.
        if (Input.deviceOrientation != nowOrientation)
        {
			nowOrientation = Input.deviceOrientation;           
			timer = 0;
			triggerNum = 1;
        }
        // E.g. turning to LandscapeLeft and holding fires at about 1.5 s; turning again before
        // then restarts the wait.
        if (timer > triggerTime && triggerNum > 0)
        {
			timer = 0;
			triggerNum = 0;
			//回调
			if(Input.deviceOrientation == DeviceOrientation.Portrait){
				if(onGyroTrigger!=null){
					onGyroTrigger(GyroType.Portrait);
				}
			}
			else if(Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown){
				if(onGyroTrigger!=null){
					onGyroTrigger(GyroType.PortraitUpsideDown);
				}
			}
			else if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft){
				if(onGyroTrigger!=null){
					onGyroTrigger(GyroType.LandscapeLeft);
				}
			}
			else if(Input.deviceOrientation == DeviceOrientation.LandscapeRight){
				if(onGyroTrigger!=null){
					onGyroTrigger(GyroType.LandscapeRight);
				}
			}
			else if(Input.deviceOrientation == DeviceOrientation.FaceUp){
				if(onGyroTrigger!=null){
					onGyroTrigger(GyroType.FaceUp);
				}
			}
			else if(Input.deviceOrientation == DeviceOrientation.FaceDown){
				if(onGyroTrigger!=null){
					onGyroTrigger(GyroType.FaceDown);
				}
			}
        }

        //晃动触发
        new_y = Input.acceleration.y;
        d_y = new_y - old_y;
        old_y = new_y;

        shaketimer += Time.deltaTime;
        if (shakeMask)
        {
            if (shaketimer > shakeTime)
            {
                shakeMask = false;
                shaketimer = 0;
                ycount = 0;
            }
        }
        else
        {
            if (shaketimer > shakeTime)
            {
                shaketimer = 0;
                ycount = 0;
            }
            else
            {
                // The window timer is held at zero until the first jump, so the 2 s window starts
                // at that jump.
                if (ycount == 0)
                {
                    shaketimer = 0;
                }

                // d_y is the change since the previous frame; three frames rising more than 0.8
                // inside one window fire Shake, e.g. at 0, 0.5 and 1.0 s.
                if (d_y > 0.8)
                {
                    ycount++;
                    if (ycount > 2)
                    {
                        shakeMask = true;//触发震动
                        shaketimer = 0;
                        ycount = 0;
                        if (onGyroTrigger != null)
                        {
                            onGyroTrigger(GyroType.Shake);
                        }
                    }
                }
            }
        }
    }
}
