using UnityEngine;

/// <summary>
/// Moves a scattered bearing toward lerpPos once startLerping is set.
/// </summary>
public class BearingExp : MonoBehaviour {

    public GameObject cube1, cube2;
   [HideInInspector] public Vector2 pointA, pointB;
   [HideInInspector] public Vector3 lerpPos;
   [HideInInspector] public bool startLerping;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        if (startLerping == true)
        {

            // Moves at most 1 unit per frame and stops exactly on lerpPos.
            transform.position = Vector3.MoveTowards(transform.position, lerpPos, 1);
            
        }
		
	}

    void CalculateDistance()
    {
       
            //Generate a random side
            pointB.y += Random.Range(1, 4);

            //Pivot 0 rotation
            GameObject rotatePoint = Instantiate(GameObject.CreatePrimitive(PrimitiveType.Cube), pointA, Quaternion.identity) as GameObject;
            cube1 = rotatePoint;

            //Object to rotate around
            GameObject child = Instantiate(GameObject.CreatePrimitive(PrimitiveType.Cube), pointB, Quaternion.identity) as GameObject;
            cube2 = child;

            //Set the child objecet to start form
            child.transform.parent = rotatePoint.transform;

            //Generate randome z axis rotation to rotate the child
            rotatePoint.transform.Rotate(0, 0, Random.Range(0, 359));

            //set the pivot object
            lerpPos = child.transform.position;
            lerpPos.z = -5;

            //Destroy objects step one
            Destroy(rotatePoint);

            //Destroy child after destroying the parent
            Destroy(child);

            startLerping = true;
    }
}
