/*
 * Draws a trail behind the mouse on a plane facing the camera and judges the stroke when the mouse
 * button is released. A stroke counts only if the SwipeDetector reported a swipe during it. On
 * release the trail's bounds are compared with the distance between the stroke's start and end
 * points to decide whether the shape is closed. A closed shape that overlaps g's mesh bounds is
 * scored in CalculateProbability, and the results go to the Values text.
 */
using UnityEngine;
using TMPro;
public class SwipeTrail : MonoBehaviour
{
    /// <summary>
    /// The trail currently being drawn, or null between strokes.
    /// </summary>
    private GameObject currTrail;
    public GameObject trail;
    public SwipeDetector sDetector;

    public Transform trailParent;

    public static SwipeDirection highlightDirection;
    public GameObject g;

    public bool drawingStarted;
    Vector3 startingPoint;
    Vector3 endPoint;

    public TMP_Text Values;

    public string val1;
    public string val2;
    public float accuracyFactor;
    public float chillaxFactor;

    public void Start()
    {
        // The swipe event is the only thing that sets drawingStarted, which decides on release
        // whether the stroke is judged or thrown away.
        sDetector.OnSwipe += SwipeDetector_OnSwipe;
    }

    void SwipeDetector_OnSwipe(SwipeData data)
    {
        drawingStarted = true;
        highlightDirection = data.Direction;
    }

    private void OnDrawGizmos()
    {
        if (currTrail != null)
        {
            Bounds bounds = currTrail.GetComponent<TrailRenderer>().bounds;
            Gizmos.DrawCube(bounds.center, bounds.size);
        }
    }

    void Update()
    {
        // A new trail is spawned only when none is active, so at most one trail follows the
        // pointer at a time.
        if (Input.GetMouseButtonDown(0) && currTrail == null)
        {

            currTrail = Instantiate(trail);
            currTrail.transform.parent = this.transform;
            currTrail.transform.localPosition = new Vector3(0, 0, 0);

        }
        if (Input.GetMouseButton(0))
        {
            // The plane passes through this object and faces the camera, so the pointer is tracked
            // at a fixed depth and the trail stays flat in view.
            Plane objPlane = new Plane(Camera.main.transform.forward * -1, this.transform.position);
            Ray mRay = Camera.main.ScreenPointToRay(Input.mousePosition);
            
            float rayDistance;
            if (objPlane.Raycast(mRay, out rayDistance))
            {
                //computing the touch position
                transform.position = mRay.GetPoint(rayDistance);
            }

            // Vector3.zero stands for no start point recorded yet. It is reset after each judged
            // stroke, so the first held frame of the next stroke records its start.
            if(startingPoint == Vector3.zero)
                startingPoint = mRay.GetPoint(rayDistance);
        }
        if (Input.GetMouseButtonUp(0))
        {

            if (drawingStarted)
            {
                val1 = string.Empty;

                Plane objPlane = new Plane(Camera.main.transform.forward * -1, this.transform.position);
                Ray mRay = Camera.main.ScreenPointToRay(Input.mousePosition);

                float rayDistance;
                
                if (objPlane.Raycast(mRay, out rayDistance))
                {
                    //computing the touch position
                    endPoint = mRay.GetPoint(rayDistance);
                }

                // Moving the trail under trailParent detaches it from this moving object, so the
                // trail stays where it was drawn.
                currTrail.transform.parent = trailParent;

                // For a closed loop the start and end points are close together compared with the
                // size of the shape.
                float distXBetweenEndPoints = Vector3.Distance(startingPoint, endPoint);

                float distYBounds = currTrail.GetComponent<TrailRenderer>().bounds.max.y - currTrail.GetComponent<TrailRenderer>().bounds.min.y;

                Debug.Log("Y DIFFERENCE:" + distYBounds + " RATIO: " + distXBetweenEndPoints/distYBounds);

                val1 += ("Y DIFFERENCE:" + distYBounds + " RATIO: " + (distXBetweenEndPoints / distYBounds).ToString("F2"));

                float distXBounds = currTrail.GetComponent<TrailRenderer>().bounds.max.x - currTrail.GetComponent<TrailRenderer>().bounds.min.x;

                Debug.Log("X DIFFERENCE:" + distXBounds + " RATIO: " + distXBetweenEndPoints / distXBounds);

                val1 +=                ("X DIFFERENCE:" + distXBounds + " RATIO: " + (distXBetweenEndPoints / distXBounds).ToString("F2"));

                startingPoint = Vector3.zero;
                endPoint = Vector3.zero;

                Debug.Log("Size:" + (currTrail.GetComponent<TrailRenderer>().bounds.size.x * currTrail.GetComponent<TrailRenderer>().bounds.size.y));

                val1 += ("Size:" + (currTrail.GetComponent<TrailRenderer>().bounds.size.x * currTrail.GetComponent<TrailRenderer>().bounds.size.y).ToString("F2"));

                // A ratio below 0.4 on either axis counts as closed. For example, ends 0.3 apart
                // on a loop 2 units tall give 0.15.
                if(distXBetweenEndPoints / distYBounds < .4f || distXBetweenEndPoints / distXBounds < .4f )
                {
                    Debug.Log("Closed Shape");
                    val1 +=("CLOSED SHAPE");

                    // This is an axis-aligned bounds overlap test against g's mesh, not a test of
                    // the exact shape.
                    if (currTrail.GetComponent<TrailRenderer>().bounds.Intersects(g.GetComponent<MeshRenderer>().bounds))
                    {
                        Debug.Log("INTERSECTING");
                        val1 +=("INTERSECTING ");

                        // The trail's bounding-box area is used as the highlighted area.
                        CalculateProbability(currTrail.GetComponent<TrailRenderer>().bounds.size.x * currTrail.GetComponent<TrailRenderer>().bounds.size.y);
                    }
                    else
                    {
                        Debug.Log("NOT INTERSECTING");
                        val1 +=("NOT INTERSECTING ");
                        Values.text = ("OLMADI");

                    }
                }
                else
                {
                    // Open strokes are destroyed, while closed strokes stay under trailParent.
                    Destroy(currTrail);
                }

                // Clearing the reference lets the next press spawn a new trail.
                currTrail = null;
            }
            else
            {
                // A stroke with no swipe is thrown away.
                Destroy(currTrail.gameObject);
                startingPoint = Vector3.zero;
            }
            drawingStarted = false;
        }
    }

    void CalculateProbability(float highlightedArea)
    {
        // Both areas are 5.5, so (target - shape) / target is 0. Because accuracyFactor is always
        // at least 1.5, the power term is 0 and areaConformability is always 100.
        float shapeArea = 5.5f;
        float targetArea = 5.5f;

        // ratio grows as the drawn box shrinks toward the fixed 5.5 area. A box of area 11 gives a
        // ratio of 0.5.
        float ratio = shapeArea / highlightedArea;

        accuracyFactor = 1.5f + Mathf.Pow(ratio,2);

        float areaConformability = 100 - (Mathf.Pow((targetArea - shapeArea) / targetArea, accuracyFactor));

        // Smaller ratios get a larger exponent: below 0.3 it is 0.9, from 0.3 up to 0.5 it is
        // 0.35, and from 0.5 up it is 0.2. With ratio 0.5 the probability is 0.5^0.2 × 100 ≈
        // 87.06.
        if(ratio < 0.3f)
        {
            chillaxFactor = 0.9f;
        }else if (ratio >= 0.3f && ratio < 0.5f)
        {
            chillaxFactor = 0.35f;
        }
        else
        {
            chillaxFactor = 0.2f;
        }

        float probability = Mathf.Pow(ratio, chillaxFactor ) * areaConformability;

        // The measurement text collected in val1 comes before the score values.
        Values.text = (val1 + " HitRate: " + ratio.ToString("F2") + " Accuracy: " + areaConformability.ToString("F2") + " PROB: " + probability.ToString("F2"));
    }
}
