/*
 * Drives one bus along ordered waypoints. LoadRoutes reads children of RoutesPrefab named
 * RoutesPrefix plus a number and sorts them by that number. An invisible physics proxy with a
 * sphere collider, Rigidbody, ConstantForce and Vehicle is pushed toward the current target each
 * frame, and the bus model follows it and turns to its velocity. Start's order matters: routes and
 * both objects must exist before InitStartPosition places them. Once the proxy is destroyed, a new
 * one is built at StartPoint.
 */
using System;
using System.Collections.Generic;
using Irrelevant.Assets.Resources.Objects.GroundObjects.Scripts;
using UnityEngine;

public class TrafficManager : UnityBehaviour
{
    /// <summary>
    /// Used as the name of the generated proxy object.
    /// </summary>
    public const string VehicleName = "Vehicle";

    public GameObject BusPrefab;
    public bool LoopRoutes;
    public GameObject RoutesPrefab;
    public string RoutesPrefix;
    public int Speed;
    public int StartPoint;
    private float angleZ;

    private GameObject bus;
    private Transform busTransform;
    private Transform busWheelBack;
    private Transform busWheelForward;
    private int hitPoints;
    public int InitialHitPoints = 20;
    private int nextPointIndex;
    private readonly List<Route> routes = new List<Route>();
    private Vector3 targetPosition;
    private Vector3 vectorXy;
    private Vehicle vehicle;
    private ConstantForce vehicleConstantForce;
    private GameObject vehicleGameObject;
    private Rigidbody vehicleRigidbody;
    private Transform vehicleTransform;

    protected override void Start()
    {
        LoadRoutes();
        GenerateVehicleColider();
        LoadVehicleModel();
        InitStartPosition();
    }

    protected override void Update()
    {
        if (!IsVehicleDestroyed())
        {
            RotateBus();
            // Distance on the horizontal plane only; height is ignored.
            var distanceNextPoint = Vector2.Distance(new Vector2(vehicleTransform.position.x, vehicleTransform.position.z),
                new Vector2(targetPosition.x, targetPosition.z));
            // Within 10 units the next waypoint becomes the target.
            if (distanceNextPoint < 10)
            {
                NavigateToNextRoute();
            }
            else
            {
                // Within 80 units the push drops to 7·Speed from 10·Speed; with Speed 5 that is 35
                // instead of 50, along the unit direction.
                if (distanceNextPoint < 80)
                {
                    vehicleConstantForce.force = 7*Speed*GetDirectionVector();
                }
                else
                {
                    vehicleConstantForce.force = 10* Speed * GetDirectionVector();
                }
            }
            // The bus model has no physics of its own; it copies the proxy's position.
            busTransform.position = vehicleTransform.position;
        }
        else
        {
            // The proxy counts as destroyed once Vehicle.Hit has destroyed it; a fresh proxy
            // restarts the route from StartPoint.
            RespawnVehicle();           
        }
    }

    private void GenerateVehicleColider()
    {
        // Scaling the object by 10 also enlarges its sphere collider.
        vehicleGameObject = new GameObject { name = TrafficManager.VehicleName, layer = 9 };
        vehicleGameObject.AddComponent(typeof (SphereCollider));
        vehicle = (Vehicle)vehicleGameObject.AddComponent(typeof(Vehicle));
        vehicle.HitPoints = InitialHitPoints;
        vehicleRigidbody = (Rigidbody)vehicleGameObject.AddComponent(typeof(Rigidbody));
        vehicleRigidbody.drag = 1.3f;
        vehicleRigidbody.mass = 10;
        vehicleConstantForce = (ConstantForce)vehicleGameObject.AddComponent(typeof(ConstantForce));

        vehicleTransform = vehicleGameObject.transform;
        vehicleTransform.localScale = new Vector3(10, 10, 10);
    }

    private Vector3 GetDirectionVector()
    {
        return (targetPosition - vehicleTransform.position).normalized;
    }

    private void InitStartPosition()
    {
        nextPointIndex = StartPoint;
        // Starts on waypoint StartPoint and targets it, so the first Update is within 10 units and
        // moves on to StartPoint + 1. A StartPoint outside the list throws.
        targetPosition = routes[nextPointIndex++].Position;

        var pos = targetPosition;
        vehicleTransform.position = pos;
        busTransform.position = pos;
    }

    private bool IsVehicleDestroyed()
    {
        return vehicleGameObject == null;
    }

    private void LoadRoutes()
    {
        var tr = RoutesPrefab.transform;
        var count = tr.childCount;

        for (var i = 0; i < count; i++)
        {
            var child = tr.GetChild(i).gameObject;
            var name = child.name;
            // Example: with prefix "Bus", "Bus3" gets order 3. A suffix that is not a whole number
            // makes Convert.ToInt32 throw.
            if (name.StartsWith(RoutesPrefix))
            {
                var order = Convert.ToInt32(name.Substring(RoutesPrefix.Length));
                routes.Add(new Route
                              {
                                  Order = order,
                                  Position = child.transform.position
                              });
            }
        }

        routes.Sort((r1, r2) => r1.Order.CompareTo(r2.Order));
    }

    private void LoadVehicleModel()
    {
        bus = (GameObject)Instantiate(BusPrefab);
        busTransform = bus.transform;
        busWheelBack = busTransform.FindChild("WheelBack");
        busWheelForward = busTransform.FindChild("WheelForward");
    }

    private void NavigateToNextRoute()
    {
        // Example with 4 waypoints and nextPointIndex 4: with LoopRoutes the target wraps to
        // waypoint 0; without it the proxy stops.
        if (routes.Count > nextPointIndex || LoopRoutes)
        {
            if (routes.Count == nextPointIndex)
            {
                nextPointIndex = 0;
            }
            targetPosition = routes[nextPointIndex].Position;
            nextPointIndex++;
        }
        else
        {
            StopVehicle();
        }
    }

    private void RespawnVehicle()
    {
            GenerateVehicleColider();
            InitStartPosition();
    }

    private void RotateBus()
    {
        var velocity = vehicleRigidbody.velocity;
        if (velocity.magnitude > 0)
        {
            // Pitch in degrees from the velocity's vertical share, eased toward the new value at
            // 5·deltaTime per frame.
            angleZ = Mathf.Lerp(angleZ, Mathf.Asin(velocity.normalized.y) * 180/Mathf.PI, 5f*Time.deltaTime);

            velocity.y = 0;
            // The heading is eased the same way. The bus's right axis is set against it, so the
            // model's -X faces the direction of travel.
            vectorXy = Vector3.Slerp(vectorXy, velocity, 5*Time.deltaTime);
            vectorXy.Normalize();
            busTransform.right = -vectorXy;
            busTransform.Rotate(Vector3.forward, -angleZ);
            // The wheels turn in proportion to horizontal speed, since y was zeroed above.
            busWheelBack.Rotate(Vector3.down, Time.deltaTime*15f*velocity.magnitude);
            busWheelForward.Rotate(Vector3.down, Time.deltaTime*15f*velocity.magnitude);

        }
    }
    private void StopVehicle()
    {
        // The target stays the same, so later frames are still within 10 units and call
        // StopVehicle again, keeping the bus halted.
        vehicleRigidbody.drag = 1000;
        vehicleConstantForce.force = Vector3.zero;
    }
}
