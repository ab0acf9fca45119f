/*
 * Flies a card sprite in a gravity arc from its source card to a target point, then asks a
 * listener whether the card landed. Activate works out the launch velocity and flight time. Each
 * frame, Update applies gravity, moves and spins the card, and counts the flight time down. Near
 * the end of the flight it raises onReachedTarget once: a true reply destroys the object, and a
 * false reply lets the card keep falling. Five seconds after the flight time runs out, the object
 * is destroyed anyway.
 */
using UnityEngine;

namespace CyroTix{
	public class CollectedCard : MonoBehaviour {
		const float g = 9.81f;

		public ParticleSystem particles;

		Vector3 velocity;
		float spinVel;
		float airTime;

		public bool fallThrough;

		Card myCard;

		public delegate bool ReachedTarget(Card card);
		public event ReachedTarget onReachedTarget;

		CardData.Cards _keCardID;
		public CardData.Cards keCardID{
			get{
				return _keCardID;
			}

			set{
				_keCardID = value;

				tk2dSprite s = GetComponent<tk2dSprite>();
				s.SetSprite( CardData.SpritenameForCardID(_keCardID));
			}
		}
		
		public void Activate(Card spawner, Vector3 targetWorldPos, bool useParticles) {
			if(useParticles) {
				particles.gameObject.SetActive(true);
			}
			
			keCardID = spawner.keCardID;
			
			myCard = spawner;
			transform.position = new Vector3( spawner.transform.position.x, spawner.transform.position.y,-1);
			
			// The extra 1.0 makes the drop one unit longer than the vertical gap, so the card ends
			// below the target point. For example, start y 3 and target y 0 gives height 4.
			float height = (transform.position.y - targetWorldPos.y)+1.0f;
			
			float vy = Mathf.Sqrt( (2 * g * 0.4f ));
			float v2y = Mathf.Sqrt( (2 * g * height ));
			
			float t1y = vy / g;
			float t2y = v2y / g;
			
			// The flight time is the rise to the apex plus a free fall through height. With height
			// 4: vy≈2.80, t1y≈0.29, t2y≈0.90, so airTime≈1.19 s.
			float ty = t1y + t2y;
			
			airTime = ty;
			
			float dx = targetWorldPos.x - spawner.transform.position.x;
			// Spreads the horizontal gap evenly over the flight time, so the card reaches the
			// target x as airTime runs out.
			float vx = dx / ty;
			
			velocity = new Vector3( vx,vy,0.0f );
			
			// Spins at 1080 degrees per second. The direction depends on which side of x = 0 the
			// card starts.
			spinVel = transform.position.x > 0.0f ? 360*3 : -360*3;
		}
		
		// Update is called once per frame
		void Update () {
			velocity += Vector3.down*g*Time.deltaTime;
			transform.position += velocity*Time.deltaTime;
			transform.Rotate(0,0,(spinVel*Time.deltaTime));
			
			airTime -=Time.deltaTime;
			
			// The 0.1 s margin fires the check just before the flight time ends. Setting
			// fallThrough stops the check from firing again on later frames.
			if (airTime <= 0.1f&& !fallThrough) {				
				
				if(onReachedTarget != null) {
					if( onReachedTarget(myCard) == true ) {
						DestroyImmediate( this.gameObject );
					}
					else {
						fallThrough = true;
					}
				}
				else {
					Debug.LogError("We should have an event to call but we dont");
					Destroy( this.gameObject );
				}
			}
			
			// Cards that fell through, or were never caught, are removed five seconds after their
			// planned landing.
			if(airTime <= -5.0f) {
				Destroy( this.gameObject );
			}
		}
	}
}
