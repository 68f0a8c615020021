/*
 * Starts or stops the net's Animation by the chosen game type: it plays only in "moving" mode,
 * stops in "fix" and "random", and leaves any other value untouched.
 */
using UnityEngine;

public class C_NetCollider : MonoBehaviour {
    public AnimationClip netAnimation;

	void Start () {
 
        if(LoadScenes.Var_gameType == "fix")
        {
            GetComponent<Animation>().Stop();
        }
        if (LoadScenes.Var_gameType == "random")
        {
            GetComponent<Animation>().Stop();
        }
        if (LoadScenes.Var_gameType == "moving")
        {
            GetComponent<Animation>().Play();
        }
    }
	
	// Update is called once per frame
	void Update () {
       
	}
}
