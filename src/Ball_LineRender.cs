/*
 * Draws the slingshot band as a two-point line from startPoint to the held ball, with each end
 * shifted by the weight offsets. The static StopRendering flag is raised by BallDrag at launch and
 * lowered on the next touch, and while it is set the band rests between startPoint and springPoint
 * instead.
 */
using UnityEngine;

public class Ball_LineRender : MonoBehaviour {
    public Transform startPoint;
    Transform EndPoint;
    public LineRenderer lineRender;
    public GameObject springPoint;
      public static bool StopRendering = false;
    public float weightX = 0;
    public float weightY = 0;
    public float weightZ = 0;
    public float StartweightZ = 0;
    Material material;
    BallDrag balDrag;
    // Use this for initialization
    void Start () {
        balDrag = FindObjectOfType<BallDrag>();
        material = (Material)Resources.Load("LineRender", typeof(Material));
        lineRender.material = material;
        StopRendering = false;
    }
	
	// Update is called once per frame
	void Update () {
        // The rest end is springPoint, shifted only in z by weightZ.
        Vector3 RestEnd = new Vector3(springPoint.transform.position.x, springPoint.transform.position.y, springPoint.transform.position.z + weightZ);
        
        if (balDrag.BasketBall)
        {
            EndPoint = balDrag.BasketBall.transform;
            Vector3 BallEnd = new Vector3(EndPoint.position.x + weightX, EndPoint.position.y + weightY, EndPoint.position.z + weightZ);
            Vector3 StartPoint = new Vector3(startPoint.position.x, startPoint.position.y, startPoint.position.z + StartweightZ);
            if (StopRendering == false)
            {
                lineRender.SetWidth(0.05f, 0.05f);
                lineRender.SetPosition(0, StartPoint);
                lineRender.SetPosition(1, BallEnd);
            }
        }
        // This is checked on its own so the rest line is still drawn when no ball is held, as
        // after ThrowBall clears it.
        if(StopRendering == true)
        {
            lineRender.SetPosition(0, new Vector3(startPoint.position.x, startPoint.position.y, startPoint.position.z + StartweightZ));
            lineRender.SetPosition(1, RestEnd);

        }
    }
}
