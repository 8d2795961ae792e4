using UnityEngine;
using UnityEngine.Hosting;

namespace Play
{
    /// <summary>The prefabs the campaign's missions (defence, attack, ship, survival, rescue) load by path.</summary>
    public static class MissionPrefabs
    {
        private const string Path = "Objects/Missions/Prefabs/";

        /// <summary>Where the rescue mission's fire burns (MissionSaveMain): its people stand around it.</summary>
        private static readonly Vector3 Fire = new Vector3(1075, 0, -2200);

        public static void Register()
        {
            // The base to defend or destroy, and the five models it shows as it loses health.
            Host.RegisterResource(Path + "base", delegate { return Levels.MissionObject<MainTargetObject>("base", new Vector3(60, 60, 60)); });
            for (int state = 1; state <= 5; state++)
            {
                var name = "base_0" + state;
                Host.RegisterResource(Path + name, delegate { return Model(name); });
            }
            Host.RegisterResource("Prefabs/eff heli_death", delegate { return Levels.Explosion("eff heli_death"); });

            // Air defence: bullet and rocket sites, the patrolling ones and the zone they patrol (found by name).
            foreach (var pvo in new[] { "pvoBullet", "pvoBulletAuto", "pvoRocket", "pvoRocketAuto" })
            {
                var name = pvo;
                Host.RegisterResource(Path + name, delegate { return Pvo(name); });
            }
            foreach (var zone in new[] { "greatIndustryPVOpatrolCollision_Defense_prefab", "greatIndustryPVOpatrolCollision_Attack_prefab" })
            {
                var name = zone;
                Host.RegisterResource(Path + name, delegate { return PatrolZone(name); });
            }

            // The ship to sink, with its bullet site on board, and its guards.
            Host.RegisterResource(Path + "ship", delegate { return Ship("ship", true); });
            Host.RegisterResource(Path + "guardShip", delegate { return Ship("guardShip", false); });

            // The rescue: the fire, the hospital and the people in the fire.
            Host.RegisterResource(Path + "infire_sphere", delegate { return Model("infire_sphere"); });
            Host.RegisterResource(Path + "save_sphere", delegate { return Model("save_sphere"); });
            Host.RegisterResource(Path + "runningPeoples", RunningPeoples);
        }

        private static GameObject Model(string name)
        {
            var prefab = Host.CreatePrefab(name);
            prefab.AddComponent<MeshRenderer>();
            return prefab;
        }

        /// <summary>
        /// An air defence site: body/base turning with its radar and its weapon's left and right
        /// barrels; a body without gravity, so that a patrolling one meets its zone's walls.
        /// </summary>
        private static GameObject Pvo(string name)
        {
            var prefab = Levels.MissionObject<PvoRocketObject>(name, new Vector3(10, 10, 10));
            prefab.AddComponent<Rigidbody>().useGravity = false;
            AddTurret(prefab);
            return prefab;
        }

        private static void AddTurret(GameObject site)
        {
            var turret = Prefabs.Child(Prefabs.Child(site, "body"), "base");
            Prefabs.Child(turret, "radar");
            var weapon = Prefabs.Child(turret, "weapon");
            Prefabs.Child(weapon, "left").transform.localPosition = new Vector3(-1, 0, 2);
            Prefabs.Child(weapon, "right").transform.localPosition = new Vector3(1, 0, 2);
        }

        /// <summary>
        /// The zone the patrolling sites keep to (placed at 182.7 15 -717.7, around both sites): its
        /// mesh collider is not rebuilt; four low walls on the layer the sites turn back at (4) stand
        /// for its sides.
        /// </summary>
        private static GameObject PatrolZone(string name)
        {
            var prefab = Host.CreatePrefab(name);
            prefab.AddComponent<MeshCollider>();
            Wall(prefab, new Vector3(-360, 10, 0), new Vector3(20, 40, 1620));
            Wall(prefab, new Vector3(360, 10, 0), new Vector3(20, 40, 1620));
            Wall(prefab, new Vector3(0, 10, -800), new Vector3(740, 40, 20));
            Wall(prefab, new Vector3(0, 10, 800), new Vector3(740, 40, 20));
            return prefab;
        }

        private static void Wall(GameObject zone, Vector3 center, Vector3 size)
        {
            var wall = Prefabs.Child(zone, "wall");
            wall.layer = 4;
            wall.transform.localPosition = center;
            wall.AddComponent<BoxCollider>().size = size;
        }

        /// <summary>A ship, laid on its side as the model is (length along x, height along z), and its bullet site ("PVO").</summary>
        private static GameObject Ship(string name, bool armed)
        {
            var prefab = Levels.MissionObject<ShipObject>(name, new Vector3(100, 30, 40));
            if (armed)
            {
                var pvo = Prefabs.Child(prefab, "PVO");
                Prefabs.Child(pvo, "collider").AddComponent<BoxCollider>().size = new Vector3(10, 10, 10);
                Scenes.Add<PvoRocketObject>(pvo);
                AddTurret(pvo);
                pvo.transform.localPosition = new Vector3(0, 0, 25);
            }
            return prefab;
        }

        /// <summary>The people in the fire: each with its animations, standing around the fire (the prefab is placed at the origin).</summary>
        private static GameObject RunningPeoples()
        {
            var prefab = Host.CreatePrefab("runningPeoples");
            for (int i = 0; i < 5; i++)
            {
                var man = Prefabs.Child(prefab, "man" + i);
                man.AddComponent<Animation>();
                float angle = i * Mathf.PI * 2 / 5;
                man.transform.localPosition = Fire + new Vector3(Mathf.Cos(angle) * 40, 0, Mathf.Sin(angle) * 40);
            }
            return prefab;
        }
    }
}
