/*
 * Scrolls a store list by snapping the ScrollBar's local y to one of two fixed values, -10 for up
 * and 225 for down, while keeping x and z.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;


public class BuyingStoreArrows : MonoBehaviour
{

    [SerializeField]
    public GameObject ScrollBar;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Both methods set an absolute position, so pressing the same arrow again changes nothing.
    /// </summary>
    public void M_GoUp()
    {
        Vector3 temp = ScrollBar.GetComponent<RectTransform>().localPosition;
        ScrollBar.GetComponent<RectTransform>().localPosition = new Vector3(temp.x, -10f, temp.z);
    }

    public void M_GoDown()
    {
        Vector3 temp = ScrollBar.GetComponent<RectTransform>().localPosition;
        ScrollBar.GetComponent<RectTransform>().localPosition = new Vector3(temp.x, 225f, temp.z);
    }
}
