using UnityEngine;

public class ChocolateCoinsLabel : MonoBehaviour {
	private Databases dBase;
	public UILabel coinCount;
	// Use this for initialization
	void Start () {
		dBase = GameObject.Find ("Databases").GetComponent<Databases>();

	}
	
	// Update is called once per frame
	void Update () {
		// Re-read every frame, so any change to the coin count shows at once.
		coinCount.text = dBase.playerManager.CurrentUser.GetDeckCoins ().ToString ();
	}
}
