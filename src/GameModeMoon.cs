using UnityEngine;

/// <summary>
/// The finale against the moon: the run is won when the boss dies (BossBehaviour calls GameOver(true)),
/// and ends when the timer runs out or health reaches zero.
/// </summary>
public class GameModeMoon : GameModeBase
{
	public override void InitGameMode()
	{
		this.ResetHealth();
		this._score = 0f;
		this._timeLeft = this._timeAllowed;
		this._hudmanagerref.UpdateTimerHUD(this._timeAllowed, 1f);
		this._hudmanagerref.UpdateGatesHUD(0);
		SeldeVik.BratazoHelper.GameStartEvent();
	}

	public override void Update()
	{
		base.Update();
		if (this._bIsSpawned)
		{
			this.UpdateTimer();
			this.Slowtime();
		}
	}

	public override void GameOver(bool IsWin = false)
	{
		// The dead boss calls this every frame until it is gone; only the first call counts.
		if (!this._bIsGameOver)
		{
			base.GameOver(false);
			bool bFirstTime = this._playerProf.survivalunlocked == 0;
			string text = "finished";
			if (IsWin)
			{
				this._hudmanagerref.BattleComplete();
				this._hudmanagerref.UpdateGameOverHUD(false, false, true, 2, 0, 0, 0f, 0f, 0f, false);
				// Beating the finale opens survival.
				this._playerProf.survivalunlocked = 1;
				MusicManager._instance.PlayWin();
			}
			else
			{
				text = this.Lost(2);
			}
			// finaleTime is the time the fight took, from the launch.
			SeldeVik.BratazoHelper.GameCompleteEvent("moon", text, bFirstTime, this._enemieskilled + this._playerProf.enemieskilled, this._playerProf.enemieskilled, this._numpickups + this._playerProf.numpickups, this._playerProf.numpickups, 0, 0, 0, 0, this._numBratazos, 0, 0, this.GetCompletionTime, 0, "none");
			this.EndRun();
		}
	}
}
