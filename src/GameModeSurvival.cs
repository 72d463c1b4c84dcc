using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Waves of generated worlds drawn from EntitySpawnManager's survival tables: the teleporter ends a
/// wave and the next wave's world is made with the run's score kept. The run ends on death or when
/// a wave's timer runs out, and is won after the last wave.
/// </summary>
public class GameModeSurvival : GameModeBase
{
	private int _numWaves = 30;

	public override void InitGameMode()
	{
		// A new run starts at wave 0 (Reset clears it); a later wave keeps the run's score.
		if (this._waveIndex == 0)
		{
			this._score = 0f;
			SeldeVik.BratazoHelper.GameStartEvent();
		}
		else
		{
			this._hudmanagerref.PlayWaveInfo(this._waveIndex + 1);
		}
		this.ResetHealth();
		this._timeLeft = this._timeAllowed;
		this._hudmanagerref.UpdateHighscore(this._playerProf.survivalhighscore);
		this._hudmanagerref.UpdateWaveMultipler(this._waveIndex + 1);
		this._hudmanagerref.UpdateScoreHUD(this._score);
		this._hudmanagerref.UpdateTimerHUD(this._timeAllowed, 1f);
		this._hudmanagerref.UpdateGatesHUD(0);
	}

	public override void Update()
	{
		// Between waves the chain checks wait for the next launch, which gives them the new star.
		if (this._bIsSpawned)
		{
			base.Update();
			this.UpdateTimer();
			this.Slowtime();
		}
	}

	/// <summary>
	/// On the last health the rewarded-health ad is offered.
	/// </summary>
	public override void OnDamage(int value)
	{
		base.OnDamage(value);
		if (this._Health == 1)
		{
			this._hudmanagerref.EnableWatchADButton();
		}
	}

	public override void GateCollected()
	{
		if (!this._bIsGameOver && this._bIsSpawned)
		{
			this._hudmanagerref.DisableControls(0f);
			if (this._waveIndex + 1 >= this._numWaves)
			{
				this.GameOver(true);
			}
			else
			{
				this.StartCoroutine(this.NextWave());
			}
		}
	}

	private IEnumerator NextWave()
	{
		// The timer stops until the next wave's launch.
		this._bIsSpawned = false;
		int wave = ++this._waveIndex;
		this._hudmanagerref.UpdateWaveMultipler(this._waveIndex + 1);
		yield return this._hudmanagerref.StartCoroutine(this._hudmanagerref.EndCountdown(new WaitForSeconds(1f)));
		// Not when the star died meanwhile, or the run was left through the pause menu (Reset).
		if (!this._bIsGameOver && this._waveIndex == wave)
		{
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		}
	}

	public override void GameOver(bool IsWin = false)
	{
		if (!this._bIsGameOver)
		{
			base.GameOver(false);
			// Waves count from 1, as the results panel counts them: 1 is a first wave not survived.
			int waves = this._waveIndex + 1;
			int bestwaves = this._playerProf.survivalwaves;
			int best = this._playerProf.survivalhighscore;
			bool bFirstTime = bestwaves == 0;
			int total = (int)(this._score * 10f);
			bool newwaverecord = waves > bestwaves;
			bool flag = total > best;
			if (newwaverecord)
			{
				this._playerProf.survivalwaves = waves;
			}
			if (flag)
			{
				this._playerProf.survivalhighscore = total;
			}
			string text = "finished";
			if (IsWin)
			{
				this._hudmanagerref.UpdateGameOverHUD(false, false, true, 3, 0, 0, waves, newwaverecord ? 1f : 0f, total, flag);
				MusicManager._instance.PlayWin();
			}
			else
			{
				text = this.Lost(3, waves, newwaverecord ? 1f : 0f, total, flag);
			}
			SeldeVik.BratazoHelper.GameCompleteEvent("survival", text, bFirstTime, this._enemieskilled + this._playerProf.enemieskilled, this._playerProf.enemieskilled, this._numpickups + this._playerProf.numpickups, this._playerProf.numpickups, total, best, 0, 0, this._numBratazos, waves, bestwaves, 0f, 0, "none");
			this.EndRun();
		}
	}
}
