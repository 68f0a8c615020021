using UnityEngine;

public class AddController : MonoBehaviour
{

    /// <summary>
    /// Static handle the other scripts use, taken from the Ad_Setup on this same GameObject.
    /// </summary>
    public static Ad_Setup adds;

    // Use this for initialization
    void Awake()
    {
        adds = GetComponent<Ad_Setup>();
    }
}
