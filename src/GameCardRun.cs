//basic utility class for keeping track of the current potential run
public class GameCardRun {
	
	public delegate void preRun(int count, int startingRunCount,GameCardRun self);
	public event preRun onPreRun;
	
	public delegate void endRun(int count,GameCardRun self);
	public event endRun onEndRun;

	public delegate void startRun(int count, GameCardRun self);
	public event startRun onStartRun;

	public delegate void runContinue (int count, GameCardRun self);
	public event runContinue onRunContinue;
	public event runContinue onRunCancelled;

	/// <summary>
	/// The run threshold is 7 minus the reduced-run level, read again on each call. Level 2 gives a
	/// threshold of 5, and level 0 gives 7.
	/// </summary>
	public int startRunCount {
		get {
			//users can reduce this if they want
			return 7 - CyroTix.HudPowerups.ReducedRunUnlockLevel();
		}
	}
	int currentRunCount = 0;
	
	/// <summary>
	/// With a threshold of 5, cards 1–4 raise onPreRun, card 5 raises onStartRun, and every card
	/// after that raises onRunContinue.
	/// </summary>
	public void AddCardToRun() {
		
		currentRunCount ++;
		
		//call the events!
		if(currentRunCount == startRunCount) {
			
			if(onStartRun != null) {
				onStartRun(currentRunCount, this);
			}
		}
		else if (currentRunCount > startRunCount) {
			
			if(onRunContinue != null) {
				onRunContinue(currentRunCount, this);
			}
		}
		else {
			if(onPreRun != null) {
				onPreRun(currentRunCount, startRunCount, this);
			}
		}
	}
	
	/// <summary>
	/// A run that reached the threshold ends with onEndRun; a shorter run raises onRunCancelled.
	/// The count is always reset, so the next run starts from zero.
	/// </summary>
	public void EndRun() {
		
		if ( currentRunCount >= startRunCount) {
			
			if(onEndRun != null) {
				onEndRun(currentRunCount,this);
			}
		}
		else {
			if(onRunCancelled != null) {
				onRunCancelled(currentRunCount,this);
			}
		}
		
		currentRunCount = 0;	
	}
}
