using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps the camera on the player in x and y, keeping its own z. CamShake adds a short random
/// offset on top.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    // How quickly the camera closes the gap to the player, as a fraction per second.
    public float _chaseSpeed = 5f;

    private Transform _transform;
    private Vector3 _followPosition;
    private Vector3 _shakeOffset = Vector3.zero;
    private float _shakeAmount = 0.5f;
    private float _shakeTime = 0.2f;

    void Awake()
    {
        _transform = GetComponent<Transform>();
        _followPosition = _transform.position;
    }

    void LateUpdate()
    {
        Vector3 player = GameManager._instance.getPlayer.transform.position;
        Vector3 target = new Vector3(player.x, player.y, _followPosition.z);
        _followPosition = Vector3.Lerp(_followPosition, target, _chaseSpeed * Time.deltaTime);
        _transform.position = _followPosition + _shakeOffset;
    }

    public void CamShake()
    {
        StartCoroutine(Shake(new WaitForSeconds(_shakeTime)));
    }

    private IEnumerator Shake(WaitForSeconds shaketime)
    {
        _shakeOffset = (Vector3)(Random.insideUnitCircle * _shakeAmount);
        yield return shaketime;
        _shakeOffset = Vector3.zero;
    }
}
