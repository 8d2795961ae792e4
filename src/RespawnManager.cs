/*
 * Picks spawn positions from the children of RespawnPointsPrefab, loaded in Awake and keyed 0..n-1
 * by child index. In a loaded training whose mission uses a custom point, MissionManager's point
 * is returned. Otherwise the candidates are points whose nearest helicopter is more than 500 units
 * away horizontally, or all points if none are. A random candidate is raised by (userId +
 * pointIndex)·20. Example: userId 2 and point 3 give +100 in height.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RespawnManager : UnityBehaviour
{
    public GameObject RespawnPointsPrefab;

    private readonly Dictionary<int, Vector3> points = new Dictionary<int, Vector3>();
    /// <summary>
    /// Seeded from the clock's tick count, cast to int.
    /// </summary>
    private readonly System.Random random = new System.Random((int) DateTime.Now.Ticks);

    public static RespawnManager Instance { get; private set; }

    public int RespawnPointsCount
    {
        get { return points.Count; }
    }

    public Vector3 GetRespawnPoint(int userId)
    {
        if (PlayerFactory.IsTrainingLoaded && MissionManager.Instance.UseCastomRespawnPoint)
        {
            return MissionManager.Instance.GetRespawnPoint();
        }

        // Maps a dense 0..n-1 index to a point key, so random.Next can pick directly by index.
        var distances = new Dictionary<int, int>();
        var helicopters = (Helicopter[])FindObjectsOfType(typeof(Helicopter));
        foreach (var point in points)
        {
            // With no helicopters the distance is float.MaxValue, so every point qualifies.
            var distance = GetNearestHelicopterDistance(helicopters, point.Value);
            if (distance > 500)
            {
                distances.Add(distances.Count, point.Key);
            }
        }

        if (distances.Count == 0)
        {
            foreach (var point in points)
            {
                distances.Add(distances.Count, point.Key);
            }
        }

        lock (random)
        {
            // The upper bound is exclusive. With no points at all, distances stays empty and the
            // lookup by 0 throws.
            var index = random.Next(0, distances.Count);
            var pointIndex = distances[index];

            var pos = points[pointIndex];
            pos.y = pos.y + ((userId + pointIndex) * 20);

            return pos;
        }
    }

    protected override void Awake()
    {
        Instance = this;

        LoadPoints();
    }

    private static float GetDistance(Helicopter helicopter, Vector3 point)
    {
        var heliPos = helicopter.Transform.position;
        var pointPos = point;

        // Heights are zeroed so only horizontal distance counts.
        heliPos.y = pointPos.y = 0;

        return Vector3.Distance(heliPos, pointPos);
    }

    private static float GetNearestHelicopterDistance(IEnumerable<Helicopter> helicopters, Vector3 point)
    {
        var shortestDistance = float.MaxValue;
        foreach (var helicopter in helicopters)
        {
            var distance = GetDistance(helicopter, point);
            if (distance < shortestDistance)
            {
                shortestDistance = distance;
            }
        }

        return shortestDistance;
    }

    private void LoadPoints()
    {
        var tr = RespawnPointsPrefab.transform;
        var count = tr.childCount;
        for (var i = 0; i < count; i++)
        {
            var child = tr.GetChild(i).gameObject;
            points.Add(i, child.transform.position);
        }
    }
}
