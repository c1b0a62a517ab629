/*
 * Fourth timed mission, reached from MissionModePhase4. Within 60 seconds the player must hit
 * treasure chest 1, the tavern door and the right orbit, and each target's lamp goes dark on its
 * hit. A lost ball, game over or timeout calls EndMode, and the following update restarts the
 * mission through StartMode. Finishing reports mission 4 with a time bonus, and the next update
 * moves to MissionModePhase6.
 */
using UnityEngine;

public class MissionModePhase5: SKState<MissionModesController>
{
	/// <summary>
	/// Mission length in seconds, also used as the bonus divisor.
	/// </summary>
	float modeTime = 60;
	
	/// <summary>
	/// Absolute Time.time deadline, set again on every StartMode call.
	/// </summary>
	float modeTimeMax;
	
	bool isModeRunning;
	
	int scoringValue = 20000000;
	
	bool modeCompleted;
	
	bool trigger1Complete;
	bool trigger2Complete;
	bool trigger3Complete;
	
	public int missionPartScore = 400000;

	 public override void begin()
	{
		modeCompleted = false;
		StartMode();
		Debug.Log("MissionModePhase5");
	}
	
	void StartMode()
	{		
		isModeRunning = true;
		modeTimeMax = Time.time + modeTime;
		
        SetLights();
		trigger1Complete = false;
		trigger2Complete = false;
		trigger3Complete = false;
		
		_machine.context.enabled = true;
		
		_machine.context.MissionStarted();
	}
	
	void EndMode()
	{
	    isModeRunning = false;
		_machine.context.enabled = false;
		_machine.context.ResetLights();
		// This mission's lamp is turned off here on every end. The completion branch relights it
		// after this call.
		_machine.context.missionLight4.Highlight(false);
		trigger1Complete = false;
		trigger2Complete = false;
		trigger3Complete = false;
		
		_machine.context.MissionEnded();
	}

	
	void SetLights()
	{
		_machine.context.ResetLights();
		
		_machine.context.light4.Highlight(true);
		_machine.context.light7.Highlight(true);
		_machine.context.light10.Highlight(true);
		
		_machine.context.missionLight4.BlinkHighLight(0.3f);
	}
	
	void MissionPartComplete()
	{
		int missionPartsCompleted = 0;
		
		if(trigger1Complete)
		{missionPartsCompleted++;}
		if(trigger2Complete)
		{missionPartsCompleted++;}
		if(trigger3Complete)
		{missionPartsCompleted++;}
		
		// The count of finished targets picks the part, so the order of hits, not the target hit,
		// decides which part is shown.
		if(missionPartsCompleted == 1)
		{_machine.context.missionPartComplete(_machine.context.missionPart1, missionPartScore);}
		if(missionPartsCompleted == 2)
		{_machine.context.missionPartComplete(_machine.context.missionPart2, missionPartScore);}
		if(missionPartsCompleted == 3)
		{_machine.context.missionPartComplete(_machine.context.missionPart3, missionPartScore);}
	}
	
	public override void OnGameEvent(EventForGame eventFromGame)
	{
		// Skipped after completion, so a later ball loss cannot darken the lamp that completion
		// lit.
		if(eventFromGame.eventType == Constants.GameEvents.BALL_LOST && modeCompleted == false)
		{
			EndMode();
		}
		if(eventFromGame.eventType == Constants.GameEvents.GAME_OVER && modeCompleted == false)
		{
			EndMode();
		}
		
		if(isModeRunning)
		{
			if(eventFromGame.eventType == Constants.GameEvents.TREASURE_CHEST_1 && trigger1Complete == false)
			{
			    _machine.context.light4.Highlight(false);	
				trigger1Complete = true;
				MissionPartComplete();
			}
			
			if(eventFromGame.eventType == Constants.GameEvents.TAVERN_DOOR && trigger2Complete == false)
			{
			    _machine.context.light7.Highlight(false);	
				trigger2Complete = true;
				MissionPartComplete();
			}
			
			if(eventFromGame.eventType == Constants.GameEvents.ORBIT_RIGHT && trigger3Complete == false)
			{
			    _machine.context.light10.Highlight(false);	
				trigger3Complete = true;
				MissionPartComplete();
			}
			
			if(trigger1Complete && trigger2Complete && trigger3Complete)
			{

                EndMode();

                _machine.context.missionLight4.Highlight(true);

                modeCompleted = true;

                // Share of time left. With 59 seconds remaining it is about 0.983, giving a 1.983
                // multiplier with the early-finish flag set.
                float bonusRatio = ((modeTimeMax - Time.time) / modeTime);

                bool firstOfModeIsCompleted = false;

                if (bonusRatio > 0.5f)
                {
                    firstOfModeIsCompleted = true;
                }

                _machine.context.MissionCompleted(4, bonusRatio + 1, scoringValue, firstOfModeIsCompleted);
				
            }
		}
	}

	public override void update()
	{
		// Completion is checked first, so the mission advances even if the deadline has also
		// passed.
		if(modeCompleted)
		{
			_machine.changeState<MissionModePhase6>();
		}
		else
		if(isModeRunning)
		{
			if(Time.time > modeTimeMax)
			{
				EndMode();
				_machine.context.MissionTimedOut();
			}
		}
		else
		{
			// Runs after a ball loss, game over or timeout, and restarts the mission with a fresh
			// deadline.
			StartMode();
		}
	}

	public override void end()
	{
		
	}
}
