/*
 * Asset holding a named list of waypoints for enemies to walk.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewPath", menuName = "Game/Path")]
public class PathData : ScriptableObject
{
    public Vector3[] wayPoints;
    public string pathName;
}
