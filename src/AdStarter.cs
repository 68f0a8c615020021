using UnityEngine;

public class AdStarter : MonoBehaviour {

	// Use this for initialization
	void Awake ()
    {
        // AddController's Awake must have run first, because adds is null until it has.
        AddController.adds.RequestBanner();
        AddController.adds.RequestInterstitial();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
