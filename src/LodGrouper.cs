/*
 * Each frame, activates only the LodObjects entry whose index is the first LodDistances value
 * above the camera distance. When the camera is past every distance, all entries are hidden.
 * LodDistances is scanned in order, and its indexes are used on LodObjects.
 */
using UnityEngine;

public class LodGrouper : MonoBehaviour {
	public int iCurrentLodLevel = -1;
	public float fDistanceFromCamera;
	public float[] LodDistances;
	public GameObject[] LodObjects;
	Transform _transform;

	void Awake()
	{
		_transform = GetComponent<Transform>();
		// The starting level is the last index, so the first change deactivates that object before
		// enabling the chosen one.
		iCurrentLodLevel = LodDistances.Length - 1;
	}
	void OnEnable()
	{
		for(int i = 0; i < LodObjects.Length; i++)
		{
			LodObjects[i].transform.position = _transform.position;
		}
	}
	void OnDisable()
	{
		fDistanceFromCamera = 99999f;
	}

	void Update()
	{
        // Object 0 is pulled back to this transform, with its velocity zeroed, once it drifts more
        // than LodDistances[0] minus 5 away.
        if (Vector3.Distance(LodObjects[0].transform.position, _transform.position) > (LodDistances[0] -5))
        {
            LodObjects[0].transform.position = _transform.position;
            Rigidbody rb = LodObjects[0].GetComponent<Rigidbody>();
            if (rb)
                rb.velocity = Vector3.zero;
        }

		fDistanceFromCamera = Vector3.Distance(LODManager.lodmanager.currentCameraObject.transform.position, _transform.position);

		int temp = -1;
		// With distances {20, 50}, a camera 30 away gives level 1, and one 60 away gives -1.
		for(int i = 0; i < LodDistances.Length; i++)
		{
			if(fDistanceFromCamera < LodDistances[i])
			{
				temp = i;
				break;
			}
		}

		// CullLOD sets the level to -1 first, so the comparison below then matches and ChangeLOD
		// never receives -1.
		if(temp == -1)
		{
			CullLOD();
		}

		if(iCurrentLodLevel != temp)
		{
			ChangeLOD(temp);
		}
	}

	void ChangeLOD(int lodlevel)
	{
		if(iCurrentLodLevel != -1)
		{
			LodObjects[iCurrentLodLevel].SetActive(false);
		}

		iCurrentLodLevel = lodlevel;

		LodObjects[iCurrentLodLevel].SetActive(true);
	}
	
	void CullLOD()
	{
		if(iCurrentLodLevel != -1)
		{
			LodObjects[iCurrentLodLevel].SetActive(false);
			iCurrentLodLevel = -1;
		}
	}
}
