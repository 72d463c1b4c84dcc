/*
 * Runs an enemy that keeps mine objects, three by default, circling it in the XY plane, with a
 * radius that swings between 4 and 6 and a randomly chosen spin direction. Mines are loaded from
 * resources and created once in Start. Destroyed mines are only deactivated, and they come back
 * when a scene loads or when the miner is disabled with its life below zero. Touching the miner
 * itself runs the shared pickup handling, pushes the player away and spawns two effects.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class MinerBehaviour : PickupBehaviour {
    private List<GameObject> _mines;
    private float _speed;
    private float _radius = 5;
    private float _degree;
    private int _nummines = 3;
    private int _totalmines = 3;
    private string _MineObj = "MineObject";
    public string _hitParticles;
    public string _hitParticles2;


    public override void Awake () {
        base.Awake();
		_force = 15;

        // Random.Range with integers excludes the upper bound, so this picks 1 or 2 with equal
        // odds, and the orbit turns at 60 degrees per second in one direction or the other.
        if(UnityEngine.Random.Range(1, 3) == 1)
        {
            _speed = 60 * -1;
        }
        else
        {
            _speed = 60 * 1;
        }

        _mines = new List<GameObject>();

        if(_hitParticles == null)
        {
            Debug.Log("no hit particles");
        }
        SceneManager.sceneLoaded += SceneManager_sceneLoadedMines;
    }

    void SceneManager_sceneLoadedMines(Scene arg0, LoadSceneMode arg1)
    {
        ResetMines();
    }

    public override void Start()
    {
        base.Start();
        SpawnMines();
    }

    void SpawnMines()
    {
        // Without a pool manager no mines are created, and the mine list stays empty.
        if(_poolref == null)
        {
            return;
        }

        GameObject tempgo;
        
        
        // With three mines, the angle steps through 0, 120 and 240, then wraps back to 0 after the
        // loop.
        for(int i = 0; i < _nummines; i++)
        {
            Vector2 tempPosition = CreatePointOnCircle(_degree,_radius);
            tempgo = Instantiate(Resources.Load(_MineObj)) as GameObject;
            tempgo.transform.position = new Vector3(tempPosition.x, tempPosition.y, _transform.position.z);
            tempgo.transform.parent = _transform;
            _mines.Add(tempgo);
            tempgo.GetComponent<MineObjectBehaviour>().SetMiner = this;
            IncrementAngle();
        } 
    }

    void ResetMines()
    {
        for(int i = 0; i < _mines.Count; i++)
        {
            _mines[i].SetActive(true);
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();
        if(_life<0)
        {
            ResetMines();
            _life = 2;
        }
    }
	
    /// <summary>
    /// Only deactivates the mine; the list keeps it, so Update still moves it and ResetMines can
    /// bring it back.
    /// </summary>
    public void MineDestroyed(GameObject themine)
    {
        themine.SetActive(false);
        if(_nummines > 0)
        {
            _nummines -=1;
        }

    }

	// Update is called once per frame
	public override void Update () {
        base.Update();

        // The sine ranges from -1 to 1, so the orbit radius swings between 4 and 6.
        _radius = Mathf.Sin(1.5f*Time.time + 0.5f)+5;

        for(int i = 0; i < _mines.Count; i++)
        {
            // Each mine's angle is the shared rotation Time.time × speed plus its slot offset. At
            // time 2 with speed 60, the slot at 120 sits at 240 degrees, about (-2.5, -4.33) from
            // the miner at radius 5.
            Vector2 tempPosition = RotatePointAroundCircle(Time.time * _speed,_radius,_degree);
            _mines[i].transform.position = new Vector3(tempPosition.x, tempPosition.y, _transform.position.z);
            IncrementAngle();
        }
	}

    public override void OnTriggerEnter (Collider other) 
	{
		if(other.CompareTag("Player"))
		{
            OnPickup();
			Camera.main.GetComponent<CameraFollow>().CamShake();
			DoForce((other.transform.position - _transform.position) * _force, Vector3.zero, other);
            Vector3 particlepos = (other.transform.position - _transform.position) * 0.33f;
            Transform tparticle = _poolref.GetObjectFromPool(_hitParticles).transform;
            tparticle.position = particlepos + other.transform.position;
            tparticle = PoolManager._instance.GetObjectFromPool(_hitParticles2).transform;
            tparticle.position = particlepos + other.transform.position;
		}
	}

    private void IncrementAngle()
    {
        // 360 / 3 is integer division, giving 120-degree slots. The wrap at 360 keeps the offsets
        // cycling, so each frame's loop ends on the angle it started with.
        _degree+=(360/_totalmines);
        if(_degree >= 360)
        {
            _degree = 0;
        }
    }

    private Vector2 CreatePointOnCircle(float angle, float radius) 
    {
        // Convert Degrees to Radians
        float x = radius * Mathf.Cos((Mathf.PI / 180) * angle);
        float y = radius * Mathf.Sin((Mathf.PI / 180) * angle);
        Vector2 position = new Vector2(x + _transform.position.x, y + _transform.position.y);
        return position;
    }

    private Vector2 RotatePointAroundCircle(float angle, float radius, float startAngle)
    {
        // Convert Degrees to Radians
        float x = radius * Mathf.Cos((Mathf.PI / 180) * (angle+startAngle));
        float y = radius * Mathf.Sin((Mathf.PI / 180) * (angle+startAngle));

        Vector2 point = new Vector2(x + _transform.position.x, y + _transform.position.y);
        return point;
    }


}
