/*
 * Third timed mission, reached from MissionModePhase3. Within 60 seconds the player must hit the
 * wishing well ramp, the tent orbit and the lighthouse, and each lit lamp goes dark when its
 * target is hit. A lost ball, game over or timeout calls EndMode. Because isModeRunning is then
 * false, the next update calls StartMode again. Finishing reports mission 3 with a time bonus, and
 * the next update moves to MissionModePhase5.
 */
using UnityEngine;

public class MissionModePhase4: SKState<MissionModesController>
{
	/// <summary>
	/// Mission length in seconds. It is also the bonus divisor.
	/// </summary>
	float modeTime = 60;
	
	/// <summary>
	/// Absolute Time.time deadline, reset by every StartMode call.
	/// </summary>
	float modeTimeMax;
	
	bool isModeRunning;
	
	int scoringValue = 15000000;
	
	bool modeCompleted;
	
	bool trigger1Complete;
	bool trigger2Complete;
	bool trigger3Complete;
	
	public int missionPartScore = 300000;

	 public override void begin()
	{
		modeCompleted = false;
		StartMode();
		Debug.Log("MissionModePhase4");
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
		// This mission's lamp is switched off on every end, and relit after EndMode only when the
		// mission is completed.
		_machine.context.missionLight3.Highlight(false);
		trigger1Complete = false;
		trigger2Complete = false;
		trigger3Complete = false;
		
		_machine.context.MissionEnded();
	}

	
	void SetLights()
	{
		_machine.context.ResetLights();
		
		_machine.context.light2.Highlight(true);
		_machine.context.light5.Highlight(true);
		_machine.context.light9.Highlight(true);
		
		_machine.context.missionLight3.BlinkHighLight(0.3f);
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
		
		// The part is chosen by how many targets are done: the first hit, whichever target it is,
		// awards missionPart1.
		if(missionPartsCompleted == 1)
		{_machine.context.missionPartComplete(_machine.context.missionPart1, missionPartScore);}
		if(missionPartsCompleted == 2)
		{_machine.context.missionPartComplete(_machine.context.missionPart2, missionPartScore);}
		if(missionPartsCompleted == 3)
		{_machine.context.missionPartComplete(_machine.context.missionPart3, missionPartScore);}
	}
	
	public override void OnGameEvent(EventForGame eventFromGame)
	{
		// Ignored after completion, so that the mission lamp left lit is not turned off by a
		// second EndMode.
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
			if(eventFromGame.eventType == Constants.GameEvents.WISHINGWELL_RAMP_TRIGGER && trigger1Complete == false)
			{
			    _machine.context.light2.Highlight(false);	
				trigger1Complete = true;
				MissionPartComplete();
			}
			
			if(eventFromGame.eventType == Constants.GameEvents.TENT_ORBIT && trigger2Complete == false)
			{
			    _machine.context.light5.Highlight(false);	
				trigger2Complete = true;
				MissionPartComplete();
			}
			
			if(eventFromGame.eventType == Constants.GameEvents.LIGHTHOUSE_TRIGGER && trigger3Complete == false)
			{
			    _machine.context.light9.Highlight(false);	
				trigger3Complete = true;
				MissionPartComplete();
			}
			
			if(trigger1Complete && trigger2Complete && trigger3Complete)
			{

                EndMode();

                _machine.context.missionLight3.Highlight(true);

                modeCompleted = true;

                // Share of time left. With 50 of 60 seconds remaining it is 0.833, giving a 1.833
                // multiplier and, being above 0.5, the early-finish flag.
                float bonusRatio = ((modeTimeMax - Time.time) / modeTime);

                bool firstOfModeIsCompleted = false;

                if (bonusRatio > 0.5f)
                {
                    firstOfModeIsCompleted = true;
                }

                _machine.context.MissionCompleted(3, bonusRatio + 1, scoringValue, firstOfModeIsCompleted);
				
            }
		}
	}

	public override void update()
	{
		// Completion takes priority over the deadline check, so a finished mission always
		// advances.
		if(modeCompleted)
		{           
			_machine.changeState<MissionModePhase5>();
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
			// Reached after a ball loss, game over or timeout. The mission restarts with a fresh
			// deadline and lamps.
			StartMode();
		}
	}

	public override void end()
	{
		
	}
}
