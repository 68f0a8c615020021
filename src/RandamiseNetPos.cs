using UnityEngine;

/// <summary>
/// Sits on the net. In "random" mode BallThrow moves it after each turn.
/// </summary>
public class RandamiseNetPos : MonoBehaviour
{
    public float minX;
    public float maxX;
    public float minY;
    public float maxY;

    /// <summary>
    /// Moves the net to a random position within the ranges; z is kept.
    /// </summary>
    public void RandomizeNet()
    {
        transform.position = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), transform.position.z);
    }
}
