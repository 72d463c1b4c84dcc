/*
 * Damages the player, shakes the camera, spawns a hit effect at the player and stuns the player
 * whenever they collide with the wall. At wake it also gives the wall a node object at each end.
 * Collisions are ignored while the game manager has no active game mode.
 */
using UnityEngine;

public class ElectricWallBehaviour : MonoBehaviour {

	private GameManager _gameref;
    public string _hitParticles;
    int _damageamount = 1;

    public GameObject _NodeObject;

    void Awake () {
        
        // Each node sits half the wall's y scale plus 0.5 from its centre along local up. With a y
        // scale of 4, the nodes land 2.5 units above and below the centre.
        Vector3 topnodepos = transform.position + transform.up * ((transform.localScale.y / 2) + 0.5f);
        Vector3 bottomnodepos = transform.position + transform.up * ((-transform.localScale.y / 2) + -0.5f);

        GameObject TopNode = Instantiate(_NodeObject,topnodepos, transform.rotation);
        TopNode.transform.parent = transform;

		Quaternion upsidedown = Quaternion.Euler(0,180,180);
        GameObject BottomNode = Instantiate(_NodeObject,bottomnodepos, transform.rotation * upsidedown);
        BottomNode.transform.parent = transform;
    }

	void Start()
	{
		_gameref = GameManager._instance;
	}

    public void OnCollisionEnter(Collision other)
    {
        if(other.collider.CompareTag("Player"))
        {

            if(GameManager._instance._activeGameMode == null)
                return;

            _gameref._activeGameMode.OnDamage(_damageamount);
            Camera.main.GetComponent<CameraFollow>().CamShake();
            PoolManager._instance.GetObjectFromPool(_hitParticles).transform.position = other.transform.position;
            _gameref.getPlayerController.OnStun(1f);
        }
    }
}
