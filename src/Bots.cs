using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bot brain on a trigger circle: it chases the nearest object in range and grows the circle when
/// nothing is in range.
/// </summary>
public class Bots : MonoBehaviour
{
    public List<GameObject> objInside = new List<GameObject>();
    public GameObject fullPlayer;
    public GameObject nearestObj;

    public int difficulty;
    public float[] expandRadius;
    public float[] speed;

    bool startMoving;
    [HideInInspector] public bool bounced;

    [HideInInspector]  public Vector3 bouncedPos;

    int chosenRadius;

    private void Start()
    {
        GetComponent<CircleCollider2D>().radius = expandRadius[0];
        fullPlayer.GetComponent<Movement>().botsScript = this;
    }

    void Update()
    {
        // An object destroyed while in range may send no exit, so it leaves the list here.
        objInside.RemoveAll(obj => obj == null);

        //If there is any object in range then find the closest one to move to
        if (objInside.Count > 0)
        {
            //Check for the closes object id there are more then 1 in range
            if (objInside.Count > 1)
            {
                nearestObj = objInside[0];

                for (int i = 1; i < objInside.Count; i++)
                {
                    if (objInside[i] == null)
                    {
                        objInside.Remove(objInside[i]);
                    }
                    else if (objInside[i] != null && fullPlayer != null)
                    {
                        if (Vector3.Distance(fullPlayer.transform.position, objInside[i].transform.position) <
                            Vector3.Distance(fullPlayer.transform.position, nearestObj.transform.position))
                        {
                            nearestObj = objInside[i];




                        }
                    }

                }
            }
            else //If there is just one then it will be the nearest object, no need to do calculations
            {
                nearestObj = objInside[0];
            }

            //Start following the spin
            startMoving = true;
        }
        else //If there is not spin to approach expand the radius
        {
            //radius expand
            if (chosenRadius < expandRadius.Length - 1)
            {
                // Grows one step per empty frame until the last radius, and never shrinks back.
                chosenRadius++;
                GetComponent<CircleCollider2D>().radius = expandRadius[chosenRadius];
            }
        }

        //move by setting the xVal and yVal on the attached Movement script
        if (nearestObj != null && bounced == false)
        {
            // Steering is a fifth of the offset to the target, so bots slow down as they get
            // close.
            fullPlayer.GetComponent<Movement>().xVal =
                (nearestObj.transform.position.x - fullPlayer.transform.position.x) / 5;

            fullPlayer.GetComponent<Movement>().yVal =
                (nearestObj.transform.position.y - fullPlayer.transform.position.y) / 5;
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Skips its own top: colliders sharing this object's parent, and the parent itself.
        if (col.transform.parent != transform.parent && col.transform != transform.parent)
        {
            objInside.Add(col.gameObject);
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        objInside.Remove(col.gameObject);
    }
}
