using UnityEngine;

/// <summary>
/// A world of rooms stacked downward: the run is won at the teleporter in the last room, and ends
/// when the timer runs out or health reaches zero.
/// </summary>
public class GameModeStar : GameModeBase
{
	// Rooms stand 80 apart below the first, each 70 high (WorldGenerator).
	private float _roomDistance = 80f;
	private float _roomHalfHeight = 35f;
	// The first room's centre: the star starts on its launcher.
	private float _firstRoomY;

	public override void InitGameMode()
	{
		this.ResetHealth();
		this._score = 0f;
		this._currRoom = 0;
		this._firstRoomY = this._gamemanagerref.getPlayer.transform.position.y;
		this._timeLeft = this._timeAllowed;
		this._hudmanagerref.UpdateHighscore(this._playerProf.worldhighscores[this._gamemanagerref.worldindex]);
		this._hudmanagerref.UpdateScoreHUD(this._score);
		this._hudmanagerref.UpdateTimerHUD(this._timeAllowed, 1f);
		this._hudmanagerref.UpdateGatesHUD(0);
		SeldeVik.BratazoHelper.GameStartEvent();
	}

	public override void Update()
	{
		base.Update();
		if (this._bIsSpawned)
		{
			if (!this._bIsGameOver && this.RoomComplete())
			{
				this._currRoom++;
				this._hudmanagerref.RoomComplete();
				SeldeVik.BratazoHelper.WorldAreaCompleted();
			}
			this.UpdateTimer();
			this.Slowtime();
		}
	}

	/// <summary>
	/// The star has left its room once it is below the room's lower edge; the last room has none
	/// below it.
	/// </summary>
	protected override bool RoomComplete()
	{
		return this._currRoom < this._gamemanagerref.NumberOfRooms - 1
			&& this._playerTransform.position.y < this._firstRoomY - this._currRoom * this._roomDistance - this._roomHalfHeight;
	}

	public override void GateCollected()
	{
		if (!this._bIsGameOver)
		{
			this._hudmanagerref.DisableControls(0f);
			this.GameOver(true);
		}
	}

	public override void GameOver(bool IsWin = false)
	{
		if (!this._bIsGameOver)
		{
			base.GameOver(false);
			int world = this._gamemanagerref.worldindex;
			int best = this._playerProf.worldhighscores[world];
			// A world never won before has no best: a first time for the analytics event.
			bool bFirstTime = best == 0;
			string text = "finished";
			float total = 0f;
			if (IsWin)
			{
				// Base points are the score as the HUD shows it; the time and health bonuses are
				// that base times the fraction of time and of health left, so all three sum to
				// the total.
				float basescore = this._score * 10f;
				float timebonus = basescore * (this._timeLeft / this._timeAllowed);
				float healthbonus = basescore * (this._Health / 8f);
				total = basescore + timebonus + healthbonus;
				bool flag = (int)total > best;
				if (flag)
				{
					this._playerProf.worldhighscores[world] = (int)total;
				}
				// Completing a world opens Challenges, the next world and, after the third, the moon.
				if (this._playerProf.worldscompleted < world + 1)
				{
					this._playerProf.worldscompleted = world + 1;
				}
				this._hudmanagerref.UpdateGameOverHUD(false, false, true, 0, 0, (int)basescore, timebonus, healthbonus, total, flag);
				this._hudmanagerref.UpdateHighscore(this._playerProf.worldhighscores[world]);
				MusicManager._instance.PlayWin();
			}
			else
			{
				text = this.Lost(0);
			}
			SeldeVik.BratazoHelper.GameCompleteEvent("star", text, bFirstTime, this._enemieskilled + this._playerProf.enemieskilled, this._playerProf.enemieskilled, this._numpickups + this._playerProf.numpickups, this._playerProf.numpickups, (int)total, best, this._currRoom + 1, world + 1, this._numBratazos, 0, 0, 0f, 0, "none");
			this.EndRun();
		}
	}
}
