/*
 * Registers each level's scene builder and the prefabs that level code loads by path with the
 * host, then builds them on demand from empty game objects, the game's own components and the
 * child names its code looks up. Register stores only delegates; Build runs when a level scene is
 * requested, creating the scene's objects and filling GameContent and the managers' fields with
 * prefabs from the private helpers below. Helicopter paths are read from HelicopterPrefab's
 * fields: paths ending in " sh" are left to Prefabs.Register, and the rest get in-game models
 * here. MissionPrefabs.Register reuses MissionObject and Explosion from this class for the
 * campaign's objects.
 */
using System;
using System.Collections.Generic;
using Assets.Resources.Objects.Helicopters.Scripts;
using UnityEngine;
using UnityEngine.Hosting;

namespace Play
{
    /// <summary>
    /// The level scenes: each holds the objects the game's level scripts expect (GameContent with
    /// its prefabs, the HUD, the mission, respawn, projectile, bonus and barrel managers), flat
    /// ground and the map's limits, and the prefabs the level code loads by path. The maps' art and
    /// meshes are not rebuilt: the ground is one box, the buildings a few boxes.
    /// </summary>
    public static class Levels
    {
        /// <summary>The levels the game loads by name.</summary>
        public static readonly Level[] All = { Level.GreatIndustry, Level.MexicanGulf, Level.AirField, Level.HooverDam, Level.HongKong, Level.LaunchPad };

        /// <summary>
        /// Shared map limits for every level, copied into GameContent by Build: x and z from -2000
        /// to 2000, height from 0 to 600.
        /// </summary>
        public static readonly Vector3 MapLimitMin = new Vector3(-2000, 0, -2000);

        /// <summary>
        /// The upper limit is the same for all levels; only the airfield's lower limit differs.
        /// </summary>
        public static readonly Vector3 MapLimitMax = new Vector3(2000, 600, 2000);

        /// <summary>The airfield reaches further south: the rescue mission's fire burns at z -2200.</summary>
        public static readonly Vector3 AirFieldLimitMin = new Vector3(-2000, 0, -2500);

        /// <summary>
        /// Nothing is built here: each registration keeps a delegate, and the scene or prefab is
        /// made only when that delegate is called.
        /// </summary>
        public static void Register()
        {
            foreach (var level in All)
            {
                // A per-iteration copy for the closure, so each scene's delegate builds its own
                // level rather than whichever value a shared loop variable last held.
                var map = level;
                Host.RegisterScene(level.ToString(), delegate { Build(map); });
            }
            // Each public field of HelicopterPrefab is read with GetValue(null), as a static
            // string holding a resource path.
            foreach (var field in typeof (HelicopterPrefab).GetFields())
            {
                var path = (string) field.GetValue(null);
                // A path ending in " sh" is a hangar model and is registered by Prefabs.Register;
                // every other path gets the in-game model with cameras and muzzles.
                if (!path.EndsWith(" sh"))
                {
                    Host.RegisterResource(path, delegate { return HelicopterModel(path); });
                }
            }
            // The shadow is a bare prefab with no components.
            Host.RegisterResource("Objects/Helicopters/Prefabs/heli_shadow", delegate { return Host.CreatePrefab("heli_shadow"); });
            Host.RegisterResource("Prefabs/eff bullet_start", delegate { return Effect<EffFire>("eff bullet_start"); });
            Host.RegisterResource("Prefabs/eff rocket_start", delegate { return RocketStart(); });
            // Effect adds only the emitter when the type asked for is ParticleEmitter itself, so
            // the smoke has no script.
            Host.RegisterResource("Prefabs/eff heli_smoke", delegate { return Effect<ParticleEmitter>("eff heli_smoke"); });
            Host.RegisterResource("Objects/Weapons/IRCMPrefab", delegate { return Ircm(); });
            Host.RegisterResource("Objects/AudioObjects/Prefabs/AudioListenerObject", delegate { return Prefab<AudioListener>("AudioListenerObject"); });
            // The flag passed to GuiElement says whether a "labelLayer" child with a GUIText is
            // added: only the label and button-label prefabs get one.
            Host.RegisterResource("GUI/Prefabs/GuiButtonPrefab", delegate { return GuiElement<GuiButton>("GuiButtonPrefab", false); });
            Host.RegisterResource("GUI/Prefabs/GuiImagePrefab", delegate { return GuiElement<GuiImage>("GuiImagePrefab", false); });
            Host.RegisterResource("GUI/Prefabs/GuiSliderPrefab", delegate { return GuiElement<GuiSlider>("GuiSliderPrefab", false); });
            Host.RegisterResource("GUI/Prefabs/GuiSlider2Prefab", delegate { return GuiElement<GuiSlider>("GuiSlider2Prefab", false); });
            Host.RegisterResource("GUI/Prefabs/GuiLabelPrefab", delegate { return GuiElement<GuiLabel>("GuiLabelPrefab", true); });
            Host.RegisterResource("GUI/Prefabs/GuiButtonLabelPrefab", delegate { return GuiElement<GuiButtonLabel>("GuiButtonLabelPrefab", true); });
            // This one has a GUITexture at zero scale and no GUI script.
            Host.RegisterResource("GUI/Prefabs/GuiTexturePrefab", delegate { return ScreenPrefab("GuiTexturePrefab").AddComponent<GUITexture>().gameObject; });
            Host.RegisterResource("Prefabs/ggui pricel", delegate { return CrossHair(); });
            Host.RegisterResource("Prefabs/eff shar_kill", delegate { return Explosion("eff shar_kill"); });
            // The mission prefabs; their registration calls MissionObject and Explosion below.
            MissionPrefabs.Register();
            // Three plain mission targets, each with a 20-unit collider box and the base
            // MissionObject script.
            foreach (var target in new[] { "target 1", "target 2", "target 3" })
            {
                var name = target;
                Host.RegisterResource("Objects/Missions/Prefabs/" + name, delegate { return MissionObject<MissionObject>(name, new Vector3(20, 20, 20)); });
            }
            // Both text prefabs are built alike; only their names differ.
            Host.RegisterResource("GUI/Prefabs/GuiText", delegate { return Text("GuiText"); });
            Host.RegisterResource("GUI/Prefabs/GuiTextWithShadow", delegate { return Text("GuiTextWithShadow"); });
        }

        /// <summary>
        /// Builds one level scene from the camera outward: two box solids, the GUI objects,
        /// GameContent and the prefabs it holds, then the audio, GUI, mission, respawn, projectile,
        /// bonus and barrel managers, each wired to its prefabs.
        /// </summary>
        private static void Build(Level map)
        {
            var camera = new GameObject("Main Camera");
            // Unity's Camera.main finds a camera by this tag.
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            Scenes.Add<CameraThirdPerson>(camera);

            // An 8000-unit square slab 100 thick centred at y -50, so its top face lies at y 0
            // (-50 + 100 / 2), the lowest height the map limits allow; it reaches 4000 each way,
            // past even the airfield's -2500.
            Solid("ground", new Vector3(0, -50, 0), new Vector3(8000, 100, 8000));
            // One 100 by 80 by 100 box centred 40 up, so it stands on the ground from y 0 to 80.
            Solid("buildings", new Vector3(300, 40, 600), new Vector3(100, 80, 100));

            var guiObject = new GameObject("GuiObject");
            Scenes.Add<GuiMenuInGameManager>(guiObject);
            var tutorialGui = new GameObject("TutorialGuiObject");
            Scenes.Add<MissionTutorialGui>(tutorialGui);

            var content = Scenes.Add<GameContent>(new GameObject("GameContent"));
            // The round's RPCs (and the flares' through IRCMManager, on this object) go through this view.
            content.gameObject.AddComponent<NetworkView>();
            content.Map = map;
            // The airfield alone stretches to z -2500; every other level uses -2000.
            content.MapLimitMin = map == Level.AirField ? AirFieldLimitMin : MapLimitMin;
            content.MapLimitMax = MapLimitMax;
            content.GuiObject = guiObject;
            content.TutorialGuiObject = tutorialGui;
            content.Render2TextureCamera = new GameObject("Render2TextureCamera").AddComponent<Camera>();
            // The player and AI bases are built alike and differ only in the helicopter script
            // they carry.
            content.HelicopterBasePrefab = HelicopterBase<Helicopter>("HelicopterBase");
            content.HelicopterAiBasePrefab = HelicopterBase<HelicopterAI>("HelicopterAiBase");
            // The bullet's trail is on the projectile itself; each rocket's trail is on its
            // "smoke" child.
            content.Bullet = Projectile<Bullet>("Bullet", false);
            content.Rocket = Projectile<Rocket>("Rocket", true);
            content.AutoAimingRocket = Projectile<RocketWithAutoAiming>("AutoAimingRocket", true);
            content.AutoAimingRocketSimple = Projectile<RocketWithAutoAiming>("AutoAimingRocketSimple", true);
            // Every public GameObject field of GameContent whose name ends in "Explosion" gets an
            // explosion prefab named after that field, set through reflection.
            foreach (var field in typeof (GameContent).GetFields())
            {
                if (field.FieldType == typeof (GameObject) && field.Name.EndsWith("Explosion"))
                {
                    var explosion = Explosion(field.Name);
                    if (field.Name == "BulletExplosion" || field.Name == "Explosion" || field.Name == "RocketExplosion")
                    {
                        // A projectile's impact: the game shows it only near the viewer, so its blast is a trigger that strikes no one.
                        explosion.AddComponent<SphereCollider>().isTrigger = true;
                    }
                    field.SetValue(content, explosion);
                }
            }
            // A bullet's hit is a spark, not a blast (a helicopter's or a barrel's blast strikes what it touches).
            content.BulletExplosion = Effect<ParticleEmitter>("BulletExplosion");

            // The shared clips, as in the menu (a dedicated server never loads the menu).
            Scenes.Add<AudioSources>(new GameObject("AudioSources"));

            var gui = Scenes.Add<GuiManager>(new GameObject("GuiManager"));
            // The joystick is a screen prefab with a GUITexture, a "joystick_bg" child and the
            // Joystick script.
            gui.JoystickPrefab = JoystickPrefab();

            var mission = Scenes.Add<MissionManager>(new GameObject("MissionManager"));
            // Bots are kept within x and z of -1000 to 1000 and heights of 50 to 300, inside the
            // map limits.
            mission.MinBotArea = new Vector3(-1000, 50, -1000);
            mission.MaxBotArea = new Vector3(1000, 300, 1000);

            var respawnPoints = Host.CreatePrefab("RespawnPoints");
            // The post-increment names the four corners point0 to point3, in the array's order.
            var place = 0;
            // Respawn points at the four corners of a 600-unit square, each 100 up.
            foreach (var corner in new[] { new Vector3(-300, 100, -300), new Vector3(300, 100, -300), new Vector3(-300, 100, 300), new Vector3(300, 100, 300) })
            {
                Prefabs.Child(respawnPoints, "point" + place++).transform.position = corner;
            }
            Scenes.Add<RespawnManager>(new GameObject("RespawnManager")).RespawnPointsPrefab = respawnPoints;

            // The projectile factory gets its own NetworkView.
            Scenes.Add<ProjectileFactory>(new GameObject("ProjectileFactory")).gameObject.AddComponent<NetworkView>();

            var bonuses = Scenes.Add<BonusObjectManager>(new GameObject("BonusObjectManager"));
            bonuses.BulletObject = Bonus<BulletBonusObject>("BulletBonus");
            bonuses.RocketObject = Bonus<RocketBonusObject>("RocketBonus");
            bonuses.HealthObject = Bonus<HealthBonusObject>("HealthBonus");
            bonuses.RingObject = Bonus<RingBonusObject>("Ring");
            // Each bonus kind has one spawn place, 120 up and 200 units from the centre: bullets
            // to the north, rockets to the east, health to the west.
            bonuses.BulletBonusObjectPositions = Places("BulletPlace", new Vector3(0, 120, 200));
            bonuses.RocketBonusObjectPositions = Places("RocketPlace", new Vector3(200, 120, 0));
            bonuses.HealthBonusObjectPositions = Places("HealthPlace", new Vector3(-200, 120, 0));

            var barrels = Scenes.Add<BarrelManager>(new GameObject("BarrelManager"));
            // Both barrel prefabs are bare: the positions prefab has no children.
            barrels.barrelsPositionPrefab = Host.CreatePrefab("BarrelPositions");
            barrels.barrelPrefab = Host.CreatePrefab("Barrel");
        }

        /// <summary>A solid of the level: a box collider whose name tells the game what it is.</summary>
        private static void Solid(string name, Vector3 center, Vector3 size)
        {
            // No renderer is added, and the scale stays 1, so the collider's size is its size in
            // the world.
            var solid = new GameObject(name);
            solid.transform.position = center;
            solid.AddComponent<BoxCollider>().size = size;
        }

        /// <summary>
        /// Returns a one-element list holding a new scene object at that position.
        /// </summary>
        private static List<GameObject> Places(string name, Vector3 position)
        {
            var place = new GameObject(name);
            place.transform.position = position;
            return new List<GameObject> { place };
        }

        /// <summary>
        /// Used for the audio listener object: a prefab with one component added through
        /// Scenes.Add.
        /// </summary>
        private static GameObject Prefab<T>(string name) where T : Component
        {
            var prefab = Host.CreatePrefab(name);
            Scenes.Add<T>(prefab);
            return prefab;
        }

        /// <summary>
        /// The base the game puts a helicopter's model under: the script, engine sound, a body that
        /// moves by its script, and its view whose state NetworkRigidbody syncs (on the other peers'
        /// copies only, as NetworkInit sets it).
        /// </summary>
        private static GameObject HelicopterBase<T>(string name) where T : Helicopter
        {
            var prefab = Host.CreatePrefab(name);
            prefab.AddComponent<AudioSource>();
            var body = prefab.AddComponent<Rigidbody>();
            // Gravity is off; the helicopter script moves the body.
            body.useGravity = false;
            var view = prefab.AddComponent<NetworkView>();
            Scenes.Add<T>(prefab);
            // The view observes the NetworkRigidbody, so that component's state is what the view
            // sends.
            view.observed = Scenes.Add<NetworkRigidbody>(prefab);
            Scenes.Add<NetworkInit>(prefab);
            return prefab;
        }

        /// <summary>
        /// An in-game helicopter model: its cameras, and bodyObject/body (the hull, whose box the
        /// game knows as "body") with the rotors and the gun and rocket muzzles.
        /// </summary>
        private static GameObject HelicopterModel(string path)
        {
            // The prefab takes the name after the last '/', so "a/b/model" gives "model"; with no
            // '/', LastIndexOf gives -1 and the whole path is used.
            var model = Host.CreatePrefab(path.Substring(path.LastIndexOf('/') + 1));
            var cameraObject = Prefabs.Child(model, "cameraObject");
            // The chase camera's holder sits 6 up and 20 behind the model.
            cameraObject.transform.localPosition = new Vector3(0, 6, -20);
            Prefabs.Child(cameraObject, "camera").AddComponent<Camera>();
            Prefabs.Child(model, "frontCamera").transform.localPosition = new Vector3(0, 1, 6);
            var body = Prefabs.Child(Prefabs.Child(model, "bodyObject"), "body");
            body.AddComponent<MeshRenderer>();
            // The hull's 4 by 3 by 10 box, put on layer 8.
            body.AddComponent<BoxCollider>().size = new Vector3(4, 3, 10);
            body.layer = 8;
            // Rotors and screws are empty children that exist only to be found by name.
            foreach (var part in new[] { "rotor", "rotor_back", "vint_01", "vint_back" })
            {
                Prefabs.Child(body, part);
            }
            // Eight muzzles, four kinds for each side: "rocket_left", for example, sits at (-1.5,
            // -0.5, 2), and its right twin at x 1.5.
            foreach (var side in new[] { "left", "right" })
            {
                float x = side == "left" ? -1.5f : 1.5f;
                foreach (var muzzle in new[] { "bullet_", "rocket_", "fire_", "rocket_start_" })
                {
                    Prefabs.Child(body, muzzle + side).transform.localPosition = new Vector3(x, -0.5f, 2);
                }
            }
            return model;
        }

        /// <summary>
        /// The emitter is always added; the component asked for is added as well unless it is
        /// ParticleEmitter itself, which would make a second emitter.
        /// </summary>
        private static GameObject Effect<T>(string name) where T : Component
        {
            var prefab = Host.CreatePrefab(name);
            prefab.AddComponent<ParticleEmitter>();
            if (typeof (T) != typeof (ParticleEmitter))
            {
                Scenes.Add<T>(prefab);
            }
            return prefab;
        }

        /// <summary>
        /// The rocket launch effect has emitters on its "fire" and "smoke" children and its script
        /// on the root.
        /// </summary>
        private static GameObject RocketStart()
        {
            var prefab = Host.CreatePrefab("eff rocket_start");
            Prefabs.Child(prefab, "fire").AddComponent<ParticleEmitter>();
            Prefabs.Child(prefab, "smoke").AddComponent<ParticleEmitter>();
            Scenes.Add<EffRocketStart>(prefab);
            return prefab;
        }

        private static GameObject Projectile<T>(string name, bool smokeTrail) where T : Component
        {
            var prefab = Host.CreatePrefab(name);
            if (smokeTrail)
            {
                Prefabs.Child(prefab, "smoke").AddComponent<TrailRenderer>();
            }
            else
            {
                prefab.AddComponent<TrailRenderer>();
            }
            // Every projectile carries a NetworkView, whether or not it has a smoke trail.
            prefab.AddComponent<NetworkView>();
            Scenes.Add<T>(prefab);
            return prefab;
        }

        /// <summary>An effect on the Ignore Raycast layer: an explosion's particles (its blast sphere the game adds itself).</summary>
        public static GameObject Explosion(string name)
        {
            var prefab = Host.CreatePrefab(name);
            // Layer 2 is Unity's built-in Ignore Raycast layer.
            prefab.layer = 2;
            // The emitter, animator and renderer are the three legacy particle components that
            // make, move and draw the particles.
            prefab.AddComponent<ParticleEmitter>();
            prefab.AddComponent<ParticleAnimator>();
            prefab.AddComponent<ParticleRenderer>();
            Scenes.Add<Explosion>(prefab);
            return prefab;
        }

        /// <summary>A mission's object: its script, and the box named "collider" that projectiles hit, as a child.</summary>
        public static GameObject MissionObject<T>(string name, Vector3 size) where T : Component
        {
            // The renderer and script are on the root; the collider box is on the "collider"
            // child, sized by the caller (20 for targets, 60 for the base).
            var prefab = Host.CreatePrefab(name);
            prefab.AddComponent<MeshRenderer>();
            Prefabs.Child(prefab, "collider").AddComponent<BoxCollider>().size = size;
            Scenes.Add<T>(prefab);
            return prefab;
        }

        private static GameObject Ircm()
        {
            // The flare has a 2-unit sphere collider, an emitter on the root and a trail on its
            // "trail" child.
            var prefab = Host.CreatePrefab("IRCM");
            prefab.AddComponent<ParticleEmitter>();
            Prefabs.Child(prefab, "trail").AddComponent<TrailRenderer>();
            prefab.AddComponent<SphereCollider>().radius = 2;
            Scenes.Add<IRCM>(prefab);
            return prefab;
        }

        /// <summary>A pickup: its "active" and "side" parts and the sphere a helicopter flies into.</summary>
        public static GameObject Bonus<T>(string name) where T : Component
        {
            // Both visible parts are children with renderers; the trigger sphere of radius 15 is
            // on the root, on layer 10.
            var prefab = Host.CreatePrefab(name);
            Prefabs.Child(prefab, "active").AddComponent<MeshRenderer>();
            Prefabs.Child(prefab, "side").AddComponent<MeshRenderer>();
            var sphere = prefab.AddComponent<SphereCollider>();
            sphere.isTrigger = true;
            sphere.radius = 15;
            prefab.layer = 10;
            Scenes.Add<T>(prefab);
            return prefab;
        }

        private static GameObject GuiElement<T>(string name, bool withLabel) where T : Component
        {
            // Starts from ScreenPrefab, so the element is at zero scale and is placed by its pixel
            // inset.
            var prefab = ScreenPrefab(name);
            prefab.AddComponent<GUITexture>();
            if (withLabel)
            {
                Prefabs.Child(prefab, "labelLayer").AddComponent<GUIText>();
            }
            Scenes.Add<T>(prefab);
            return prefab;
        }

        private static GameObject Text(string name)
        {
            // A text mesh drawn in the world by a MeshRenderer and driven by the GuiText script.
            var prefab = Host.CreatePrefab(name);
            prefab.AddComponent<MeshRenderer>();
            prefab.AddComponent<TextMesh>();
            Scenes.Add<GuiText>(prefab);
            return prefab;
        }

        /// <summary>A prefab placed on the screen by its pixel inset alone: at the origin, with no scale.</summary>
        private static GameObject ScreenPrefab(string name)
        {
            var prefab = Host.CreatePrefab(name);
            // Legacy GUITexture and GUIText scale their pixel inset by the transform's scale, so
            // zero scale leaves the inset alone to size the element.
            prefab.transform.localScale = Vector3.zero;
            return prefab;
        }

        /// <summary>The crosshair: its height, speed and target cursors, the lock mark and the energy bar.</summary>
        private static GameObject CrossHair()
        {
            // The crosshair carries no script; its "marker" sits under "cursor t" rather than on
            // the root.
            var prefab = Host.CreatePrefab("ggui pricel");
            prefab.AddComponent<MeshRenderer>();
            Prefabs.Child(prefab, "cursor h").AddComponent<MeshRenderer>();
            Prefabs.Child(prefab, "cursor s").AddComponent<MeshRenderer>();
            Prefabs.Child(Prefabs.Child(prefab, "cursor t"), "marker").AddComponent<MeshRenderer>();
            Prefabs.Child(prefab, "locked").AddComponent<MeshRenderer>();
            Prefabs.Child(prefab, "energy").AddComponent<MeshRenderer>();
            return prefab;
        }

        private static GameObject JoystickPrefab()
        {
            // Uses ScreenPrefab, so the joystick and its background are laid out by pixel inset
            // like the other GUI elements.
            var prefab = ScreenPrefab("Joystick");
            prefab.AddComponent<GUITexture>();
            Prefabs.Child(prefab, "joystick_bg").AddComponent<GUITexture>();
            Scenes.Add<Joystick>(prefab);
            return prefab;
        }
    }
}
