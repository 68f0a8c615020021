/*
 * Runs the slingshot: it spawns a ball tied to springpoint by a SpringJoint2D, lets a touch on the
 * TouchArea pull it back, then hands the ball back to the spring and cuts it loose at peak speed.
 * A touch that begins on the TouchArea disables the spring and sets clickedOn, and Dragging then
 * places the ball every frame. A touch that ends there turns the spring back on, and Update
 * watches the speed until it drops, then destroys the joint and passes the ball to BallThrow,
 * which later calls instantiateBall for the next one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BallDrag : MonoBehaviour
{
    private float maxStrectSqr;
    public float maxStretch = 3f;

    public LineRenderer MylineRender;
    private SpringJoint2D spring;
    private Ray rayMouse;
    private bool clickedOn;
    public GameObject springpoint;
    private Vector2 prevVelocity;
    private Collider2D mycollider;
    private float ballRadius;
    private Vector3 initialMousePos;
    public GameObject BasketBall;
    public GameObject mainCamera;
    private SoundSystem soundSystem;
    public GameObject TouchArea;
    /// <summary>
    /// Resource name of the prefab for the next spawn; empty means the default basketball. It is
    /// static, so BallThrow resets it at game over.
    /// </summary>
    public static string balltype = "";
    // Use this for initialization
    void Awake()
    {
        soundSystem = FindObjectOfType<SoundSystem>();
        BasketBall = Instantiate(Resources.Load("basketball")) as GameObject;
        BasketBall.GetComponent<SpringJoint2D>().connectedBody = springpoint.GetComponent<Rigidbody2D>();
        spring = BasketBall.GetComponent<SpringJoint2D>();
        prevVelocity = Vector2.zero;
    }

    // Use this for initialization
    void Start()
    {
        // Doubles game time, so physics and scaled waits run twice as fast.
        Time.timeScale = 2f;
        // Squared once so Dragging can compare against sqrMagnitude without a square root; with
        // maxStretch 3 the limit is 9.
        maxStrectSqr = maxStretch * maxStretch;
        rayMouse = new Ray(springpoint.transform.position, Vector3.zero);
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.touchCount > 0)
        {
            if(Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if (BasketBall != null)
                {
                    var ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                    RaycastHit hit = new RaycastHit();
                    // Physics.Raycast is the 3D query, so the TouchArea needs a 3D collider with
                    // that tag; a release elsewhere, or while TouchArea is inactive, leaves the
                    // ball held.
                    if (Physics.Raycast(ray, out hit) && hit.collider.gameObject.tag == "TouchArea" && TouchArea.activeSelf)
                    {
                        
                            spring.enabled = true;
                            BasketBall.GetComponent<Rigidbody2D>().isKinematic = false;
                            clickedOn = false;
                            // NextBall tells BallThrow's ground and wall handlers that this ball
                            // has been shot and may be cleared.
                            BasketBall.GetComponent<BallThrow>().NextBall = true;
                            soundSystem.boingAudio.GetComponent<AndroidAudioBypass.BypassAudioSource>().Play();
                            print("Ended");
                        
                    }
                }
            }
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Ball_LineRender.StopRendering = false;
                if (BasketBall != null)
                {
                    var ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                    RaycastHit hit = new RaycastHit();
                    if (Physics.Raycast(ray, out hit) && hit.collider.gameObject.tag == "TouchArea" && TouchArea.activeSelf)
                    {

                            spring.enabled = false;
                            clickedOn = true;
                            initialMousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        
                    }
                }
            }
        }

        if (clickedOn && BasketBall)
        {
            Dragging();
        }

        // Once the joint has been destroyed after a launch, spring compares equal to null, and
        // this tracking stops until instantiateBall assigns a new joint.
        if (spring != null)
        {
            if (!BasketBall.GetComponent<Rigidbody2D>().isKinematic)
            {
                // While the spring pulls the ball, its speed rises; the first frame it is lower
                // than the stored one marks the peak, and the launch uses that stored velocity.
                // Example: speeds 4, 7, 9, then 8 release the ball at the speed-9 velocity.
                if (prevVelocity.sqrMagnitude > BasketBall.GetComponent<Rigidbody2D>().velocity.sqrMagnitude)
                {
                    Destroy(spring);
                    BasketBall.GetComponent<Rigidbody2D>().velocity = prevVelocity;
                    // ThrowBall clears BasketBall, so Dragging and the checks above leave this
                    // ball alone from then on.
                    BasketBall.GetComponent<BallThrow>().ThrowBall();
                    Ball_LineRender.StopRendering = true;
                }
            }

            if (!clickedOn)
            {
                if (BasketBall != null)
                {
                    prevVelocity = BasketBall.GetComponent<Rigidbody2D>().velocity;
                }
            }
        }

    }
    void LineRenderSetup()
    {
        MylineRender.SetPosition(0, MylineRender.transform.position);
    }

    /// <summary>
    /// Places the ball along the line from springpoint in the drag direction, at the drag length
    /// clamped to maxStretch. With maxStretch 3, a drag of (2, 2) has squared length 8 and puts the
    /// ball about 2.83 units out; a drag of (3, 3) has 18, above 9, so the ball stops at 3 units.
    /// </summary>
    void Dragging()
    {
        Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Assigning to a Vector2 drops z, and the Ray setter normalizes the direction, so GetPoint
        // takes the distance directly.
        Vector2 mouseDir = mouseWorldPos - initialMousePos;
        rayMouse.direction = mouseDir;

        if (mouseDir.sqrMagnitude > maxStrectSqr)
        {
            mouseWorldPos = rayMouse.GetPoint(maxStretch);
            mouseWorldPos.z = .1f;
            BasketBall.transform.position = mouseWorldPos;
            Vector3 lookPostion = mouseWorldPos;
            // springpoint turns toward the ball in its own z plane, so its rotation follows the
            // drag.
            lookPostion.z = springpoint.transform.position.z;
            springpoint.transform.LookAt(lookPostion);
        }
        else
        {
            mouseWorldPos = rayMouse.GetPoint(mouseDir.magnitude);
            mouseWorldPos.z = .1f;
            BasketBall.transform.position = mouseWorldPos;
            Vector3 lookPostion = mouseWorldPos;
            lookPostion.z = springpoint.transform.position.z;
            springpoint.transform.LookAt(lookPostion);
        }
    }

    void lineRenderUpdate()
    {
        if (BasketBall != null)
        {
            MylineRender.SetPosition(1, BasketBall.transform.position);
        }
        else
        {
            MylineRender.SetPosition(1, MylineRender.transform.position);
        }
    }

    /// <summary>
    /// Spawns the next ball from Resources, using balltype when set, places it at springpoint with
    /// a zeroed velocity history, and refreshes spring so Update tracks the new joint.
    /// </summary>
    public void instantiateBall()
    {
        if (balltype == string.Empty)
        {
            BasketBall = Instantiate(Resources.Load("basketball")) as GameObject;
            BasketBall.GetComponent<SpringJoint2D>().connectedBody = springpoint.GetComponent<Rigidbody2D>();
            prevVelocity = Vector2.zero;
            BasketBall.transform.position = springpoint.transform.position;
        }
        else
        {
            BasketBall = Instantiate(Resources.Load(balltype)) as GameObject;
            BasketBall.GetComponent<SpringJoint2D>().connectedBody = springpoint.GetComponent<Rigidbody2D>();
            prevVelocity = Vector2.zero;
            BasketBall.transform.position = springpoint.transform.position;
        }
        spring = BasketBall.GetComponent<SpringJoint2D>();
    }

}
