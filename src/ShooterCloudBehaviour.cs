/*
 * Picks one of two variants at random on wake, then follows the player while within 11.5 units and
 * fires three-shot bursts of pooled projectiles. Update measures the distance to the player and
 * sets the animator state and material. FixedUpdate reads that stored distance, so no burst can
 * start until Update has measured a real one. The first shot of a burst aims straight at the
 * player and the other two at random points near the player, with a short wait between shots
 * inside a coroutine. OnDisable resets the timers, look and target so a pooled cloud comes back
 * idle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShooterCloudBehaviour : PickupBehaviour {

    /// <summary>
    /// LOCALS
    /// </summary>
    private float _firerate = 2;
    private GameObject _Target;
    public string[] _projectiles;
    public string _hitParticles;
    public string _hitParticles2;
    private Renderer _ren;
    private AnimatedTexture _texAnim;
    private Animator _animsub;

    private float _radius;
    private Vector3 _shootDirection, _shootDirection2, _shootDirection3;
    private float _shootForce;
    private float _firetime;
    /// <summary>
    /// Either 0 or 1, chosen once in Awake. It indexes _particles, _projectiles and the three
    /// material arrays, so each of them needs at least two entries.
    /// </summary>
    private int _fireORice;
    public GameObject[] _particles;

    public Material[] _idleMat, _leftMat, _rightMat;
    /// <summary>
    /// Filled in Awake with " (Instance)" appended. That matches the name Unity gives the
    /// per-renderer copy returned by Renderer.material, so Update's string checks can spot the look
    /// that is already applied.
    /// </summary>
    private string _idleMatname, _leftMatname, _rightMatname;

    private bool _alive;
    /// <summary>
    /// Wait between the shots of one burst. The last of the three shots leaves about 0.42 s after
    /// the first.
    /// </summary>
    private float _burstrate = 0.21f;
    /// <summary>
    /// 100 is beyond _radius, so FixedUpdate treats the player as out of range until Update has
    /// measured. _TargetRadius is the aim spread, in units, for the two off-target shots.
    /// </summary>
    private float _TargetDistance = 100, _TargetRadius = 5;
    public override void Awake() {
        base.Awake();
        _ren = GetComponentInChildren<Renderer>();
        _texAnim = GetComponentInChildren<AnimatedTexture>();
        _animsub = GetComponentInChildren<Animator>();
        if (_animsub.isInitialized) {
            _animsub.SetInteger("State", 0);
        }
        _radius = 11.5f;
        _force = 10.0f;
        _shootForce = 9.0f;
        _life = 2;
        // The integer overload of Random.Range excludes its upper bound, so this yields only 0 or
        // 1.
        _fireORice = Random.Range(0, 2);
        _particles[_fireORice].SetActive(true);
        _ren.material = _idleMat[_fireORice];
        _idleMatname = _idleMat[_fireORice].name + " (Instance)";
        _leftMatname = _leftMat[_fireORice].name + " (Instance)";
        _rightMatname = _rightMat[_fireORice].name + " (Instance)";
        if (_hitParticles == null) {
            Debug.Log("no hit particles");
        }
    }
    public void OnEnable() {
        _alive = true;
    }

    public override void OnDisable() {
        StopCoroutine("ShootCR");
        base.OnDisable();
        _firetime = 0.0f;
        // Restores the out-of-range default so a reused cloud does not fire on a stale distance.
        _TargetDistance = 100;
        if (_animsub.isInitialized) {
            _animsub.SetInteger("State", 0);
        }
        _ren.material = _idleMat[_fireORice];
        _texAnim.enabled = false;
        _Target = null;
        _alive = false;
        // A _life below zero goes back to the starting 2 for reuse. A value of 0 or more is kept
        // as it is.
        if (_life < 0) {
            _life = 2;
        }
    }
    public override void Start() {
        base.Start();
        _Target = _gameref.getPlayer;
    }
    public override void Update() {
        base.Update();
        // The player object can change, so the target is refreshed every frame before the distance
        // is read.
        if (_Target != _gameref.getPlayer) {
            _Target = _gameref.getPlayer;
        }
        // While _alive is false, the distance and look stay at their last values.
        if (_alive) {
            _TargetDistance = Vector3.Distance(_Target.transform.position, transform.position);
            // There are three cases. Beyond the radius the cloud is idle (state 0, animated
            // texture off). Within the radius, the player's x position picks left (-1) or right
            // (1). The material is swapped only when the current one differs.
            if (_TargetDistance > _radius) {
                _animsub.SetInteger("State", 0);
                if (_ren.material.name != _idleMatname) {
                    _ren.material = _idleMat[_fireORice];
                    _texAnim.enabled = false;
                }
            }else if (_Target.transform.position.x < _transform.position.x) {
                _animsub.SetInteger("State", -1);
                if (_ren.material.name != _leftMatname) {
                    _texAnim.enabled = true;
                    _ren.material = _leftMat[_fireORice];
                }
            }else{
                _animsub.SetInteger("State", 1);
                if (_ren.material.name != _rightMatname) {
                    _texAnim.enabled = true;
                    _ren.material = _rightMat[_fireORice];
                }
            }
        }
    }

    private void FixedUpdate() {
        // _firetime gates bursts. It is 0 after a disable, so the first in-range step fires at
        // once, and after that there is at most one burst every 2 s.
        if (Time.time > _firetime) {
            if (_Target != GameManager._instance.getPlayer) {
                _Target = GameManager._instance.getPlayer;
            }
            // Uses the distance Update last measured. No burst is fired while the player
            // controller is in the Death state.
            if (_TargetDistance < _radius && _gameref.getPlayerController._currentState != StarController.EStarState.Death) {
                _shootDirection = Vector3.Normalize(_Target.transform.position - _transform.position);
                // insideUnitCircle returns a point in the unit disc with z at 0. Scaled by 5, it
                // moves the aim up to 5 units around the player in the XY plane.
                _shootDirection2 = Vector3.Normalize(_Target.transform.position + (Vector3)Random.insideUnitCircle * _TargetRadius - _transform.position);
                _shootDirection3 = Vector3.Normalize(_Target.transform.position + (Vector3)Random.insideUnitCircle * _TargetRadius - _transform.position);
                // All three directions are stored before the coroutine starts, so its later shots
                // use the aim taken at this moment even if the player moves.
                StartCoroutine(ShootCR(new WaitForSeconds(_burstrate)));
                _firetime = Time.time + _firerate;
            }
        }
    }
    /// <summary>
    /// Fires three pooled projectiles of the chosen variant along the three stored directions,
    /// yielding the same WaitForSeconds object between shots. Each impulse is drawn between 8.0 and
    /// 9.5 from the 9.0 shoot force.
    /// </summary>
    IEnumerator ShootCR(WaitForSeconds waittime) {

        Transform project = _poolref.GetObjectFromPool(_projectiles[_fireORice]).transform;
        // An offset of -0.33 along forward places the shot just behind the cloud's facing.
        project.position = _transform.position + _transform.forward * -0.33f;

        Quaternion lookrot = Quaternion.LookRotation(_shootDirection);
        project.rotation = lookrot;
        project.GetComponent<Rigidbody>().AddForce(project.forward * Random.Range(_shootForce - 1.0f, _shootForce + 0.5f), ForceMode.Impulse);
        yield return waittime;
        project = _poolref.GetObjectFromPool(_projectiles[_fireORice]).transform;
        project.position = _transform.position + _transform.forward * -0.33f;
        lookrot = Quaternion.LookRotation(_shootDirection2);
        project.rotation = lookrot;
        project.GetComponent<Rigidbody>().AddForce(project.forward * Random.Range(_shootForce - 1.0f, _shootForce + 0.5f), ForceMode.Impulse);
        yield return waittime;
        project = _poolref.GetObjectFromPool(_projectiles[_fireORice]).transform;
        project.position = _transform.position + _transform.forward * -0.33f;
        lookrot = Quaternion.LookRotation(_shootDirection3);
        project.rotation = lookrot;
        project.GetComponent<Rigidbody>().AddForce(project.forward * Random.Range(_shootForce - 1.0f, _shootForce + 0.5f), ForceMode.Impulse);
        // Returns the animator to idle after the last shot. If the player is still in range,
        // Update sets left or right again on the next frame.
        _animsub.SetInteger("State", 0);
    }
    public override void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            // Uses _life as it stands before OnPickup runs for this contact.
            if (_life == 0 || _gameref.getPlayerController._isChargedShot) {
                _alive = false;
            }
            OnPickup();
            // Pushes the player along the cloud-to-player vector, scaled by _force (10).
            DoForce((other.transform.position - _transform.position) * _force, Vector3.zero, other);
            Camera.main.GetComponent<CameraFollow>().CamShake();
            // Hit particles appear a third of the way beyond the player. For example, with the
            // player 3 units to the right, they spawn 1 unit further right of the player.
            Vector3 particlepos = (other.transform.position - _transform.position) * 0.33f;
            Transform tparticle = _poolref.GetObjectFromPool(_hitParticles).transform;
            tparticle.position = particlepos + other.transform.position;
            tparticle = PoolManager._instance.GetObjectFromPool(_hitParticles2).transform;
            tparticle.position = particlepos + other.transform.position;
        }
    }
}
