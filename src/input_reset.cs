using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Clears the virtual axes left over from an earlier scene, so new joysticks can register the same
/// names.
/// </summary>
public class input_reset : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        reset_input();
    }



    /// <summary>
    /// Each axis is checked before removal because unregistering a name that was never registered
    /// is not needed and is skipped.
    /// </summary>
    public void reset_input()
    {
        // Reset the look axis
        if (CrossPlatformInputManager.AxisExists("lookV"))
        {
            CrossPlatformInputManager.UnRegisterVirtualAxis("lookV");
        }

        // Reset the look axis
        if (CrossPlatformInputManager.AxisExists("lookH"))
        {
            CrossPlatformInputManager.UnRegisterVirtualAxis("lookH");
        }

        // Reset the move vertical axis
        if (CrossPlatformInputManager.AxisExists("moveV"))
        {
            CrossPlatformInputManager.UnRegisterVirtualAxis("moveV");
        }

        // Reset the move horizontal axis
        if (CrossPlatformInputManager.AxisExists("moveH"))
        {
            CrossPlatformInputManager.UnRegisterVirtualAxis("moveH");
        }
    }
}
