using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The store's buy buttons, each on an object named after its ball prefab ("RedBall", "FireBall").
/// </summary>
public class ballBuy : MonoBehaviour
{
    public Button[] buttons;

    /// <summary>
    /// Later balls are of the bought type; the button is marked bought.
    /// </summary>
    public void Buy(Button button)
    {
        BallDrag.balltype = button.gameObject.name;
        button.interactable = false;
    }

    public void resatAllButtons()
    {
        foreach (Button button in buttons)
        {
            button.interactable = true;
        }
    }
}
