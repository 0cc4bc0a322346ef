using UnityEngine;
using UnityStandardAssets.Utility;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Changes the follow-camera height from the vertical look axis, within min and max.
/// </summary>
public class look_control : MonoBehaviour
{

    public SmoothFollow SF;

    public float current_height;
    public float max_height;
    public float min_height;

    // Use this for initialization
    void Start()
    {
        current_height = SF.height;
    }

    // Update is called once per frame
    void Update()
    {
        // Pushing up lowers the camera; the input is scaled to one third: an axis value of 0.6
        // moves it by -0.2 per frame.
        float height_step = (-1) * CrossPlatformInputManager.GetAxis("lookV") / 3;
        // In range, one step may overshoot a limit; the next frame snaps it back to that limit.
        if (SF.height <= max_height && SF.height >= min_height)
        {
            SF.height += height_step;
        }
        else
        {
        	if(SF.height + height_step > max_height)
        	{
        		SF.height = max_height;
			}
			
			
			if(SF.height + height_step < min_height)
        	{
        		SF.height = min_height;
			}
		}      
    }
}
