/*
 * Runs one timed trial. InitGameMode loads the trial's record from the player profile by the
 * manager's trial index, then seeds the score, timer and HUD targets. Once spawned, Update counts
 * down to _endTime and ends the run as a loss when it passes. Collecting a gate ends it as a win
 * through TrialComplete, which calls GameOver(true). GameOver runs once, guarded by _bIsGameOver:
 * it computes a time-weighted score, fills the win, timeout or death panel, sends a completion
 * event, adds the run's pickups and kills to the profile totals, and saves.
 */
using UnityEngine;

public class GameModeTrial : GameModeBase
{
	public TrialData _trialdata;

	public override void InitGameMode()
	{
		// GameOver reads _highestscore, _numStars and _id from this record, so it must be loaded
		// before the run ends.
		this._trialdata = GameManager._playerProfile.GetTrial(this._gamemanagerref.trialindex);
		this.ResetHealth();
		this._score = 0f;
		this._timeAllowed = this._trialdata._maxtime;
		this._timeLeft = this._timeAllowed;
		this._hudmanagerref.UpdateHighscore(this._trialdata._highestscore);
		this._hudmanagerref.UpdateTargetScores(this._trialdata._score1, this._trialdata._score2, this._trialdata._score3);
		this._hudmanagerref.UpdateScoreHUD(this._score);
		// A fraction of 1 shows the timer bar full at the start.
		this._hudmanagerref.UpdateTimerHUD(this._timeAllowed, 1f);
		this._hudmanagerref.UpdateGatesHUD(1);
		SeldeVik.BratazoHelper.GameStartEvent();
	}

	public override void Update()
	{
		base.Update();
		if (this._bIsSpawned)
		{
			if (!this._bIsGameOver)
			{
				// The time left is recomputed from _endTime each frame rather than decremented, so
				// it always matches Time.time. Its ratio to _timeAllowed drives the bar.
				this._timeLeft = this._endTime - Time.time;
				this._hudmanagerref.UpdateTimerHUD(this._timeLeft, this._timeLeft / this._timeAllowed);
			}
			// This check still runs after the game is over, but GameOver's own guard makes the
			// repeated calls do nothing.
			if (Time.time > this._endTime)
			{
				this._hudmanagerref.UpdateTimerHUD(0f, 0f);
				this.GameOver(false);
			}
			this.Slowtime();
		}
	}

	public override void GameOver(bool IsWin = false)
	{
		if (!this._bIsGameOver)
		{
			base.GameOver(false);
			string status = "finished";
			bool bFirstTime = false;
			// A stored high score of zero is taken to mean this trial has never been scored, which
			// marks the run as a first attempt in the completion event.
			if (this._trialdata._highestscore == 0)
			{
				bFirstTime = true;
			}
			// This equals _timeLeft / _timeAllowed. For example, with 60 s allowed and 15 s left
			// it is 1 - 45/60 = 0.25, the multiplier is 1.25, and a raw score of 20 gives 20 * 10
			// * 1.25 = 250.
			float timeLeftFraction = 1f - (this._timeAllowed - this._timeLeft) / this._timeAllowed;
			float timeMultiplier = timeLeftFraction + 1f;
			float finalScore = this._score * 10f * timeMultiplier;
			int oldHighscore = this._trialdata._highestscore;
			int stars = 0;
			if (IsWin)
			{
				// Finishing certain trial ids with a win reports a fixed achievement. The event is
				// sent only if the platform reports success.
				if (this._trialdata._id == 0)
				{
					Social.ReportProgress("ACHIEVEMENT_ID_ROOKIE_CHALLENGER", 100.0, delegate(bool success)
					{
						if (success)
						{
							SeldeVik.BratazoHelper.EarntAchievementEvent("Rookie Challenger!", GameManager._playerProfile.GetSetPlayerData.timeplayed);
						}
					});
				}
				if (this._trialdata._id == 8)
				{
					Social.ReportProgress("ACHIEVEMENT_ID_ROOKIE_CHALLENGER_II", 100.0, delegate(bool success)
					{
						if (success)
						{
							SeldeVik.BratazoHelper.EarntAchievementEvent("Rookie Challenger II!", GameManager._playerProfile.GetSetPlayerData.timeplayed);
						}
					});
				}
				if (this._trialdata._id == 17)
				{
					Social.ReportProgress("ACHIEVEMENT_ID_CHALLENGER", 100.0, delegate(bool success)
					{
						if (success)
						{
							SeldeVik.BratazoHelper.EarntAchievementEvent("Challenger!", GameManager._playerProfile.GetSetPlayerData.timeplayed);
						}
					});
				}
				if (this._trialdata._id == 26)
				{
					Social.ReportProgress("ACHIEVEMENT_ID_ADEPT_CHALLENGER", 100.0, delegate(bool success)
					{
						if (success)
						{
							SeldeVik.BratazoHelper.EarntAchievementEvent("Adept Challenger!", GameManager._playerProfile.GetSetPlayerData.timeplayed);
						}
					});
				}
				if (this._trialdata._id == 35)
				{
					Social.ReportProgress("ACHIEVEMENT_ID_MASTER_CHALLENGER", 100.0, delegate(bool success)
					{
						if (success)
						{
							SeldeVik.BratazoHelper.EarntAchievementEvent("Master Challenger!", GameManager._playerProfile.GetSetPlayerData.timeplayed);
						}
					});
				}
				// Submit first, so that this run counts toward every trial being gold, then read stars
				// and the high-score flag for this score.
				GameManager._playerProfile.SubmitTrialData((int)finalScore, this._trialdata._id);
				if (GameManager._playerProfile.AreTrialsGold())
				{
					Social.ReportProgress("ACHIEVEMENT_ID_SUPER_CHALLENGER", 100.0, delegate(bool success)
					{
						if (success)
						{
							SeldeVik.BratazoHelper.EarntAchievementEvent("Super Challenger!", GameManager._playerProfile.GetSetPlayerData.timeplayed);
						}
					});
				}
				// Stars and the high-score flag are read after the submit, and they use the same
				// truncated score. For example, 249.9 is passed as 249.
				stars = GameManager._playerProfile.GetStarsThisTry(this._trialdata._id, (int)finalScore);
				bool higherScore = GameManager._playerProfile.IsHigherScore(this._trialdata._id, (int)finalScore);
				// The HUD gets the base points (score * 10), the time bonus (score * 10 *
				// fraction) and the total. With the example above these are 200, 50 and 250.
				this._hudmanagerref.UpdateGameOverHUD(false, false, true, 1, stars, (int)(this._score * 10f), this._score * 10f * timeLeftFraction, this._trialdata._id, finalScore, higherScore);
				// This runs after the submit, so it shows the high score as stored on the trial
				// record at that point.
				this._hudmanagerref.UpdateHighscore(this._trialdata._highestscore);
				// Without a medal the next trial stays locked, so there is no Next.
				if (this._trialdata._numStars < 1)
				{
					this._hudmanagerref._NextButton.interactable = false;
				}
				MusicManager._instance.PlayWin();
			}
			// The timeout panel is shown only on a non-win after the clock has passed _endTime.
			if (!IsWin && Time.time > this._endTime)
			{
				status = "timeout";
				this._hudmanagerref.UpdateGameOverHUD(true, false, false, 1, 0, 0, 0f, 0f, 0f, false);
				ADManager._instance.bDeathsExceeded = ADManager._instance.bDeathsExceeded;
				MusicManager._instance.PlayLose();
				if (this._trialdata._numStars < 1)
				{
					this._hudmanagerref._NextButton.interactable = false;
				}
			}
			// If the run timed out with health also at zero, both panels are updated and the
			// status ends as "died".
			if (!IsWin && this._Health <= 0)
			{
				status = "died";
				this._hudmanagerref.UpdateGameOverHUD(false, true, false, 1, 0, 0, 0f, 0f, 0f, false);
				ADManager._instance.bDeathsExceeded = ADManager._instance.bDeathsExceeded;
				MusicManager._instance.PlayLose();
				if (this._trialdata._numStars < 1)
				{
					this._hudmanagerref._NextButton.interactable = false;
				}
			}
			// Stars stay 0 on every loss, so losses report "none". A value outside 0–3 would leave
			// the medal empty.
			string medal = string.Empty;
			switch (stars)
			{
				case 0:
					medal = "none";
					break;
				case 1:
					medal = "bronze";
					break;
				case 2:
					medal = "silver";
					break;
				case 3:
					medal = "gold";
					break;
				default:
					break;
			}
			// Totals are passed both including this run (run plus stored) and as stored before it.
			// The trial number is sent as _id + 1.
			SeldeVik.BratazoHelper.GameCompleteEvent("challenge", status, bFirstTime, this._enemieskilled + GameManager._playerProfile.GetSetPlayerData.enemieskilled, GameManager._playerProfile.GetSetPlayerData.enemieskilled, this._numpickups + GameManager._playerProfile.GetSetPlayerData.numpickups, GameManager._playerProfile.GetSetPlayerData.numpickups, (int)finalScore, oldHighscore, 0, 0, this._numBratazos, 0, 0, 0f, this._trialdata._id + 1, medal);
			// The profile totals are increased only after the event, so the event's stored values
			// are from before this run.
			GameManager._playerProfile.GetSetPlayerData.numpickups += this._numpickups;
			GameManager._playerProfile.GetSetPlayerData.enemieskilled += this._enemieskilled;
			// Both thresholds are checked against cumulative totals, so once reached they are
			// reported again at every later game over.
			if (GameManager._playerProfile.GetSetPlayerData.numpickups >= 100000)
			{
				Social.ReportProgress("ACHIEVEMENT_ID_COLLECTOR", 100.0, delegate(bool success)
				{
					if (success)
					{
						SeldeVik.BratazoHelper.EarntAchievementEvent("Collector!", GameManager._playerProfile.GetSetPlayerData.timeplayed);
					}
				});
			}
			if (GameManager._playerProfile.GetSetPlayerData.enemieskilled >= 1000)
			{
				Social.ReportProgress("ACHIEVEMENT_ID_DESTROYER", 100.0, delegate(bool success)
				{
					if (success)
					{
						SeldeVik.BratazoHelper.EarntAchievementEvent("Destroyer!", GameManager._playerProfile.GetSetPlayerData.timeplayed);
					}
				});
			}
			// The save comes after the submit and the total updates, so all of them are written.
			GameManager._playerProfile.LocalSave();
			this._hudmanagerref.DisplayGameOver();
			// The flag is set last, so it blocks any later call once this one has finished.
			this._bSlowMo = true;
			this._bIsGameOver = true;
		}
	}

	public override void GateCollected()
	{
		if (!this._bIsGameOver)
		{
			// Later gate hits after the run has ended are ignored by the guard.
			this._hudmanagerref.UpdateGatesHUD(0);
			this.TrialComplete();
		}
	}

	private void TrialComplete()
	{
		this._hudmanagerref.DisableControls(0f);
		// Quartering the camera chase speed makes the camera trail behind on the finish.
		Camera.main.GetComponent<CameraFollow>()._chaseSpeed = Camera.main.GetComponent<CameraFollow>()._chaseSpeed * 0.25f;
		this._hudmanagerref.TrialComplete();
		this.GameOver(true);
	}
}
