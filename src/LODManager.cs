using UnityEngine;

/// <summary>
/// Gives the LOD groups the camera they measure their distance from.
/// </summary>
public class LODManager : MonoBehaviour
{
    public static LODManager lodmanager;
    public GameObject currentCameraObject;

    void Awake()
    {
        lodmanager = this;
        currentCameraObject = Camera.main.gameObject;
    }
}
