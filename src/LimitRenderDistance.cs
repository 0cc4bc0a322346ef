using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LayerRenderLimitData
{
    public string LayerName;
    public float RenderDistance = 200;
}

/// <summary>
/// Sets per-layer cull distances on the camera it shares a GameObject with; layers not listed keep
/// 0, which means the camera's far plane.
/// </summary>
public class LimitRenderDistance : MonoBehaviour
{
    private Camera SelfCamera;
    public List<LayerRenderLimitData> RenderLimitData = new List<LayerRenderLimitData>();

    void Awake()
    {
        SelfCamera = GetComponent<Camera>();
        if (SelfCamera != null)
        {
            // Unity expects exactly 32 entries, one per layer.
            float[] layerDistances = new float[32];
            for (int i = 0; i < RenderLimitData.Count; i++)
            {
                // An unknown layer name gives -1 from NameToLayer, which is an out-of-range index
                // here.
                layerDistances[LayerMask.NameToLayer(RenderLimitData[i].LayerName)] = RenderLimitData[i].RenderDistance;
            }
            SelfCamera.layerCullDistances = layerDistances;
        }
        else
        {
            Debug.LogError("LimitRenderDistance was not attached to a camera!", gameObject);
        }
    }
}
