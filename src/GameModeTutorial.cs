/*
 * Walks the player through a fixed sequence of tutorial steps held in _eTutorialState. Every
 * frame, Update shows the current step's objective and HUD pointers, and it advances the steps
 * driven by counters: flick shots, charge shots and steering. IncrementScore, GateCollected and
 * ArtefactObtained advance the later steps from gameplay events, removing tutorial gates as they
 * go. Damage never ends the run, and neither does the timer. Reaching Finish calls GameOver, which
 * marks the tutorial complete in the profile, saves, and after 3.5 seconds sets mode 0 and loads
 * level 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameModeTutorial : GameModeBase
{
	/// <summary>
	/// This is taken from the HUD in InitGameMode. Update writes to it every frame, so InitGameMode
	/// must run first.
	/// </summary>
	private Text _objectiveText;

	public override void InitGameMode()
	{
		SeldeVik.BratazoHelper.TutorialStartEvent();
		this._eTutorialState = ETUTORIALSTATE.Begin;
		this.ResetHealth();
		this._score = 0f;
		this._timeAllowed = 240f;
		this._timeLeft = this._timeAllowed;
		this._hudmanagerref.UpdateScoreHUD(this._score);
		this._hudmanagerref.UpdateTimerHUD(this._timeAllowed, 1f);
		this._hudmanagerref.UpdateGatesHUD(0);
		this._objectiveText = this._hudmanagerref._objectiveText;
		this._objectiveText.text = this._language.TutWelcome;
	}

	public override void Update()
	{
		if (this._bIsSpawned)
		{
			switch (this._eTutorialState)
			{
				case ETUTORIALSTATE.Begin:
					// While the state stays Begin, the text is cleared and controls are disabled
					// every frame.
					this._objectiveText.text = string.Empty;
					this._hudmanagerref.DisableControls(0f);
					break;
				case ETUTORIALSTATE.Shoot:
					this._hudmanagerref._shootpointer.SetActive(true);
					this._hudmanagerref.EnableSwiper();
					this._objectiveText.text = this._language.TutShoot + "\n" + this._flickshots + "/5";
					// The step advances only on an exact count of 5, so the counter has to land on
					// that value.
					if (this._flickshots == 5)
					{
						this._hudmanagerref._shootpointer.SetActive(false);
						this._hudmanagerref._chargepointer.SetActive(true);
						this._eTutorialState = ETUTORIALSTATE.HoldShoot;
					}
					break;
				case ETUTORIALSTATE.HoldShoot:
					this._objectiveText.text = this._language.TutCharge + "\n" + this._language.TutCharge2 + "\n" + this._chargeshots + "/5";
					if (this._chargeshots == 5)
					{
						this._eTutorialState = ETUTORIALSTATE.Steer;
						this._hudmanagerref._chargepointer.SetActive(false);
						this._hudmanagerref._Steerpointers.SetActive(true);
					}
					break;
				case ETUTORIALSTATE.Steer:
					this._hudmanagerref.EnableSteering();
					this._objectiveText.text = this._language.TutSteer;
					// The gate removal runs once, because the state leaves Steer on the same
					// frame.
					if (this._bHasSteered)
					{
						this._eTutorialState = ETUTORIALSTATE.Pickups;
						this._hudmanagerref._Steerpointers.SetActive(false);
						TutorialManager._instance.RemoveGate(0);
					}
					break;
				case ETUTORIALSTATE.Pickups:
					// The Pickups, Gate, Enemies and Artefact states only refresh text here. Their
					// transitions happen in IncrementScore, GateCollected and ArtefactObtained.
					this._objectiveText.text = this._language.TutPickups + "\n" + this._numpickups + "/30";
					break;
				case ETUTORIALSTATE.Gate:
					this._objectiveText.text = this._language.TutGate;
					break;
				case ETUTORIALSTATE.Enemies:
					this._objectiveText.text = this._language.TutEnemies + "\n" + this._enemieskilled + "/5";
					break;
				case ETUTORIALSTATE.Artefact:
					this._objectiveText.text = this._language.TutArtefact;
					break;
				case ETUTORIALSTATE.Finish:
					// The guard keeps the win music and GameOver from repeating while the state
					// stays Finish.
					if (!this._bIsGameOver)
					{
						MusicManager._instance.PlayWin();
						this._objectiveText.text = this._language.TutComplete + "\n" + this._language.TutThanks;
						this.GameOver(false);
					}
					break;
			}
			if (!this._bIsGameOver)
			{
				this._timeLeft = this._endTime - Time.time;
				this._hudmanagerref.UpdateTimerHUD(this._timeLeft, this._timeLeft / this._timeAllowed);
			}
			// Running out of time does not end the tutorial. _endTime is not changed here, so
			// after it passes this branch runs every frame and shows a full bar.
			if (Time.time > this._endTime)
			{
				this._timeAllowed = 600f;
				this._timeLeft = this._timeAllowed;
				this._hudmanagerref.UpdateTimerHUD(1f, 1f);
			}
		}
	}

	public override void ArtefactObtained()
	{
		this._eTutorialState = ETUTORIALSTATE.Finish;
	}

	public override void GateCollected()
	{
		this._eTutorialState = ETUTORIALSTATE.Enemies;
		this._hudmanagerref.UpdateGatesHUD(0);
		TutorialManager._instance.RemoveGate(2);
	}

	public override void OnDamage(int value)
	{
		if (value == 0)
		{
			return;
		}
		this._Health -= value;
		if (this._Health <= 0)
		{
			// Health wraps instead of killing the player. For example, 2 health hit for 3 gives
			// -1, which is reset to 8.
			this._Health = 8;
		}
		this._hudmanagerref.UpdateHealthHUD(this._Health);
		// A chain of 10 or more pickups is scored as a combo before the chain is reset.
		if (this._pickupchain >= 10)
		{
			this.ComboScore();
		}
		this._pickupchain = 0;
		this._currDistanceThreshold = this._distanceThresholdMin;
		this._timeThreshold = 1f;
	}

	public override void IncrementScore(float s, Vector3 pickuppos, bool ispickup = false)
	{
		this._score += s;
		this._hudmanagerref.UpdateScoreHUD(this._score);
		if (ispickup)
		{
			this._numpickups++;
			// The counter is bumped to 31 so this step cannot trigger again on the next pickup.
			if (this._numpickups == 30)
			{
				this._eTutorialState = ETUTORIALSTATE.Gate;
				this._numpickups++;
				this._hudmanagerref.UpdateGatesHUD(1);
				TutorialManager._instance.RemoveGate(1);
				this._hudmanagerref.DisplayTutorialMask();
			}
			// Gap timing starts from the second pickup. The first pickup keeps the previous gap
			// values.
			if (this._numpickups > 1)
			{
				this._timeSincePrevPickup = Time.time - this._prevPickupTime;
				this._distanceFromPrevPickup = Vector3.Distance(pickuppos, this._previousPickupPos);
				this._pickupchainbreakTime = Time.time + this._timeThreshold;
			}
			this._prevPickupTime = Time.time;
			this._previousPickupPos = pickuppos;
			// The chain breaks if the gap since the last pickup is too long or too far. The chain
			// so far is scored, and the window shrinks back to the base values.
			if (this._timeSincePrevPickup > this._timeThreshold || this._distanceFromPrevPickup > this._currDistanceThreshold)
			{
				this.ComboScore();
				this._pickupchain = 0;
				this._currDistanceThreshold = this._distanceThresholdMin;
				this._timeThreshold = 1f;
			}
			this._pickupchain++;
			// Every fifth pickup in a chain widens the window for the next one to 2 s and the
			// maximum distance. For example, after pickup 5 the next can come up to 2 s later. Any
			// other count resets it to 1 s and the minimum.
			if (this._pickupchain % 5 == 0)
			{
				this._timeThreshold = 2f;
				this._currDistanceThreshold = this._distanceThresholdMax;
			}
			else
			{
				this._timeThreshold = 1f;
				this._currDistanceThreshold = this._distanceThresholdMin;
			}
		}
		else
		{
			// Any score that is not a pickup counts as an enemy kill.
			this._enemieskilled++;
			if (this._enemieskilled == 5)
			{
				this._eTutorialState = ETUTORIALSTATE.Artefact;
				this._hudmanagerref._timepointer.SetActive(false);
				this._hudmanagerref._downPointer.SetActive(false);
				TutorialManager._instance.RemoveGate(3);
				// The counter is bumped to 6 so the Artefact transition cannot fire again.
				this._enemieskilled++;
			}
		}
	}

	public override void GameOver(bool IsWin = false)
	{
		// There is no guard here; repeat calls are kept out by the Finish case in Update.
		base.GameOver(false);
		this._bSlowMo = true;
		this._bIsGameOver = true;
		this._hudmanagerref.DisableControls(0f);
		Camera.main.GetComponent<CameraFollow>()._chaseSpeed = Camera.main.GetComponent<CameraFollow>()._chaseSpeed * 0.25f;
		bool bFirstTime = true;
		// The run counts as a first completion unless the profile already has tutorialcomplete set
		// to 1.
		if (GameManager._playerProfile.GetSetPlayerData.tutorialcomplete == 1)
		{
			bFirstTime = false;
		}
		SeldeVik.BratazoHelper.TutorialCompleteEvent("complete", bFirstTime);
		GameManager._playerProfile.GetSetPlayerData.tutorialcomplete = 1;
		GameManager._playerProfile.LocalSave();
		this.StartCoroutine(this.ExitTutorial());
	}

	private IEnumerator ExitTutorial()
	{
		// The delay leaves the completion text and slow motion on screen before the tutorial state
		// is reset and the next level loads.
		yield return new WaitForSeconds(3.5f);
		this.Reset();
		GameManager._instance.SetGameMode(0);
		GameManager._instance.LoadLevel(2);
	}
}
