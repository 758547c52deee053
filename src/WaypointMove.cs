using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaypointMove : MonoBehaviour
{
    public enum MoveState
    {
        stopAtEnd, //will move through waypoints once
        pingPong,  //will move through waypoints then reverse direction (a-->b-->a-->b... and so on)
        loop,      //will move throughout waypoints and the loop back to the first waypoint and repeat (a-->b-->c-->a-->b ..)
        random     //will move between waypoints in a random order ** Chance there will be repeats **
    }

    //public references
    public Waypoint[] waypoints;
    public MoveState moveState;

    //private references
    Transform tf;

    public int currentWaypoint = 0;
    public float turnSpeed;
    public float moveSpeed;
    public bool isMovingForward = true;
    public float proximity;
    public bool isChasing = false;

    public bool isMoving = true;


    Infected infected;
    Antivirus antivirus;
    // Use this for initialization
    IEnumerator Start()
    {
        // Waypoints and tf are assigned only after this 0.1 second wait; Update waits for tf.
        yield return new WaitForSeconds(.1f);
        //assign reference so we dont have to use .GetComponent<Transform>() repeatedly
        tf = GetComponent<Transform>();
        infected = GetComponent<Infected>();
        antivirus = GetComponent<Antivirus>();

        if(infected)
        {
            // Infected units patrol the waypoints under their player's object.
            waypoints = infected.player.gameObject.GetComponentsInChildren<Waypoint>();
        }

        if(antivirus)
        {
            // Antivirus units use waypoints on this object and its parents; if both components
            // exist, this assignment wins.
            waypoints = GetComponentsInParent<Waypoint>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (antivirus)
        {
            isChasing = antivirus.isChasing;
        }

        // Checked after Antivirus, so attacking overrides isChasing when both components exist.
        if(infected)
        {
            isChasing = infected.attacking;
        }


        if(isMoving && !isChasing && tf)
        {
            // pingPong and stopAtEnd can leave the index one past either end; e.g. with 4
            // waypoints, 4 becomes 3 and -1 becomes 0.
            currentWaypoint = Mathf.Clamp(currentWaypoint, 0, waypoints.Length - 1);
            Vector3 dir = waypoints[currentWaypoint].transform.position - tf.position;

            //move forward regardless of waypoint rotation
            tf.position += dir.normalized * moveSpeed * Time.deltaTime;

            //get distance between two vectors
            float distance = Vector3.Distance(tf.position, waypoints[currentWaypoint].transform.position);
            // Keep proximity at least one frame's step (moveSpeed × deltaTime), or the unit can
            // keep stepping past the waypoint without coming within range.
            if (distance <= proximity)
            {
                switch (moveState)
                {
                    case MoveState.random:
                        // The integer Range excludes its maximum, so any index from 0 to Length -
                        // 1 can be chosen, including the current one.
                        currentWaypoint = UnityEngine.Random.Range(0, waypoints.Length);
                        break;
                    default:
                        //if we are currently moving forward, then increase currentWaypoint
                        if (isMovingForward)
                        {
                            currentWaypoint++;

                            //when the waypoint reaches its max, change direction or stop 
                            if (currentWaypoint > waypoints.Length - 1)
                            {
                                // loop wraps to the first waypoint, pingPong reverses and relies
                                // on the clamp above, and stopAtEnd halts movement for good.
                                switch (moveState)
                                {
                                    case MoveState.loop:
                                        currentWaypoint = 0; //back to first waypoint
                                        break;
                                    case MoveState.pingPong:
                                        isMovingForward = false;
                                        break;
                                    case MoveState.stopAtEnd:
                                        isMoving = false;
                                        break;
                                }
                            }
                        }

                        //else if we are currently moving backwards, then decrease currentWaypoint
                        else
                        {
                            currentWaypoint--;

                            //waypoint check
                            if (currentWaypoint < 0)
                            {
                                // Mirrors the forward case: pingPong turns forward again and the
                                // clamp raises -1 back to 0.
                                switch (moveState)
                                {
                                    case MoveState.loop:
                                        currentWaypoint = waypoints.Length - 1; //last waypoint in our array of waypoints
                                        break;
                                    case MoveState.pingPong:
                                        isMovingForward = true;
                                        break;
                                    case MoveState.stopAtEnd:
                                        isMoving = false;
                                        break;
                                }
                            }
                        }
                        break;
                }

               
            }
        }
    }

}
