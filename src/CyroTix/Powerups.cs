/*
 * Declares two power-up classes that have no members.
 */
namespace CyroTix{
	
	
	public class JokerPowerup {
		
	}
	
	public class ClearTopCardsPowerup {
		
	}
}
