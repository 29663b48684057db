/*
 * Walks an enemy along the waypoints given through SetPath, at the Enemy component's moveSpeed,
 * and stops after the last one.
 */
using UnityEngine;

public class PathFollower : MonoBehaviour
{
    private Vector3[] wayPoints;
    private float moveSpeed;
    private int wayPointIndex = 0;

    void Start()
    {
        moveSpeed = gameObject.GetComponent<Enemy>().moveSpeed;
    }

    void Update()
    {
        Move();
    }

    public void SetPath(Vector3[] path)
    {
        wayPoints = path;
    }

    private void Move()
    {
        if (wayPointIndex <= wayPoints.Length - 1)
        {
            transform.position = Vector2.MoveTowards(transform.position, wayPoints[wayPointIndex], moveSpeed * Time.deltaTime);
            // MoveTowards stops on the target rather than passing it, so this comparison becomes
            // true on arrival and moves on to the next waypoint.
            if(transform.position == wayPoints[wayPointIndex])
            {
                wayPointIndex++;
            }
        }
    }
}
