/*
 * Builds and drives the visible model of one helicopter. At construction it takes the model
 * already under the helicopter's transform, or instantiates the prefab for its type, then finds
 * named children for body, camera, rotors and gun muzzles, attaches firing and smoke effects and
 * applies a skin. Update runs the crosshair search, rotor spin, camera placement and
 * distance-based quality switching, in that order. The crosshair search writes CrossHairPoint,
 * which the bullet and rocket start calculations read. Visibility and quality level together
 * decide which body renderer is shown, and the shake state is shared by ShakeCamera, RotateCamera
 * and Respawn.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.World.Players.PilotData.Skins;
using Irrelevant.Assets.Scripts.Utils;
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts
{
    public class HelicopterModel
    {
        /// <summary>
        /// Seconds between crosshair target searches; this is the interval given to
        /// _updateCrossHairTimer.
        /// </summary>
        private const float UpdateCrossHairInterval = 0.03f;

        /// <summary>
        /// Limits how often UpdageCrossHair refreshes its cached opponent list: once per second of
        /// accumulated frame time.
        /// </summary>
        private readonly ActionTimer _updateCrossHairHeliTimer = new ActionTimer(1f);

        private readonly ActionTimer _updateCrossHairTimer = new ActionTimer(UpdateCrossHairInterval);

        /// <summary>
        /// World-space aim point. The crosshair search writes it, and both CalculateStartAndForward
        /// variants read it as the target of each shot.
        /// </summary>
        public Vector3 CrossHairPoint;

        /// <summary>
        /// Rest local position of the camera object, captured by the CameraObjectTransform setter.
        /// Shake offsets are added to it, and Respawn restores it.
        /// </summary>
        private Vector3 _cameraPositionDefault = Vector3.zero;

        private readonly Helicopter _helicopter;

        /// <summary>
        /// Rest rotation of bodyObject taken from the prefab. RotateBody starts from it on every
        /// call, so tilts do not pile up from frame to frame.
        /// </summary>
        private Quaternion _bodyLocalRotation;

        /// <summary>
        /// Distance along the firing direction between a muzzle and the point where a bullet is
        /// spawned; set in LoadGuns.
        /// </summary>
        private float _bulletDistanceToStart;

        private Transform _bulletStartLeft;

        private Transform _bulletStartRight;

        private Transform _cameraObjectTransform;

        /// <summary>
        /// Shake amplitude. ShakeCamera sets it to 0.5, CameraShakePosition decays it each frame,
        /// and Respawn sets it to zero.
        /// </summary>
        private float _cameraShakeAmp;

        private float _cameraShakeTimer;

        private Transform _cameraTransform;

        /// <summary>
        /// Opponents cached by UpdageCrossHair. It stays null until the first one-second refresh,
        /// and the search loop checks for that.
        /// </summary>
        private IEnumerable<Helicopter> _crossHairHelicopters;

        private EffFire _effectBulletStartLeft;

        private EffFire _effectBulletStartRight;

        private EffRocketStart _effectRocketStartLeft;

        private EffRocketStart _effectRocketStartRight;

        private Transform _frontCamera;

        private Transform _helicopterModelTransform;

        private Transform _machineGun;

        private Transform _mainRotor;

        private Transform _mainRotor2;

        private Transform _rocket;

        private float _rocketDistanceToStart;

        private Transform _rocketStartLeft;

        private Transform _rocketStartRight;

        /// <summary>
        /// Rotor angle in degrees. It keeps growing on every Nearest-quality frame and is shared by
        /// all three rotors.
        /// </summary>
        private float _rotorRotation;

        private Transform _tailRotor;

        /// <summary>
        /// Starts true, so the first assignment of false really hides the renderers.
        /// </summary>
        private bool _visible = true;

        public HelicopterModel(Helicopter helicopter, HelicopterModelType modelType, Skin modelSkin)
        {
            Type = modelType;
            Skin = modelSkin;

            _helicopter = helicopter;
            LoadHelicopterModel();
        }

        public Transform Body { get; private set; }

        public Transform BodyFarest { get; private set; }

        public Transform BodyObject { get; private set; }

        public Transform CameraObjectTransform
        {
            get { return _cameraObjectTransform; }
            // Assigning the camera object also records its current local position as the rest
            // position, so it must be assigned before any shake or camera rotation.
            private set
            {
                _cameraObjectTransform = value;
                _cameraPositionDefault = _cameraObjectTransform.localPosition;
            }
        }

        public ParticleEmitter EffectDeathSmoke { get; private set; }

        public ModelQualityLevel QualityLevel { get; private set; }

        public Skin Skin { get; private set; }

        public HelicopterModelType Type { get; private set; }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                // Work happens only on a real change. Repeated assignments of the same value leave
                // the renderers and the crosshair alone.
                if (_visible != value)
                {
                    if (_helicopter.IsMine)
                    {
                        GuiManager.Instance.CrossHairVisibility = value;
                    }
                    // BodyFarest is not in this list. Its renderer and the body's own renderer are
                    // set below from both the visibility and the quality level.
                    ShowOrHideTransformations(value, Body, _mainRotor, _mainRotor2, _tailRotor);
                    if (BodyFarest != null)
                    {
                        BodyFarest.renderer.enabled = value && QualityLevel == ModelQualityLevel.Farest;
                        Body.renderer.enabled = value && QualityLevel == ModelQualityLevel.Nearest;
                    }
                    _visible = value;
                }
            }
        }

        /// <summary>
        /// Sets an absolute local rotation of axis times rotation degrees, replacing the previous
        /// one. A null rotor, when the prefab lacks that child, is skipped.
        /// </summary>
        public static void RotateHorizontal(Transform rotor, float rotation, Vector3 axis)
        {
            if (rotor != null)
            {
                rotor.localRotation = Quaternion.Euler(axis.x*rotation, axis.y*rotation, axis.z*rotation);
            }
        }

        /// <summary>
        /// Sets the same absolute Euler rotation as RotateHorizontal; UpdateRotors uses it for the
        /// tail rotor with its own axis.
        /// </summary>
        public static void RotateVertical(Transform rotor, float rotation, Vector3 axis)
        {
            if (rotor != null)
            {
                rotor.localRotation = Quaternion.Euler(axis.x*rotation, axis.y*rotation, axis.z*rotation);
            }
        }

        /// <summary>
        /// isLeft selects the muzzle and is flipped on return, so successive calls alternate
        /// between the left and right guns.
        /// </summary>
        public void CalculateStartAndForwardForBullet(ref bool isLeft, out Vector3 startPos, out Vector3 forward)
        {
            CalculateStartAndForward(_bulletStartLeft, _bulletStartRight, _effectBulletStartLeft,
                _effectBulletStartRight,
                CrossHairPoint, _bulletDistanceToStart, ref isLeft, out startPos, out forward);
        }

        public void CalculateStartAndForwardForRocket(ref bool isLeft, out Vector3 startPos, out Vector3 forward)
        {
            CalculateStartAndForward(_rocketStartLeft, _rocketStartRight, _effectRocketStartLeft,
                _effectRocketStartRight,
                CrossHairPoint, _rocketDistanceToStart, ref isLeft, out startPos, out forward);
        }

        /// <summary>
        /// Only hides the model; Respawn or Visible = true shows it again.
        /// </summary>
        public void Pause()
        {
            Visible = false;
        }

        /// <summary>
        /// Sets the body to identity, whereas RotateBody starts from the prefab rotation. The
        /// camera object is reset only for a local helicopter that is not AI-driven.
        /// </summary>
        public void Respawn()
        {
            _cameraShakeAmp = 0;
            BodyObject.localRotation = Quaternion.identity;
            if (_helicopter.IsLocal && !_helicopter.IsAi)
            {
                CameraObjectTransform.localPosition = _cameraPositionDefault;
                CameraObjectTransform.localRotation = Quaternion.identity;
            }
            _helicopter.HideDeathEffect();
            Visible = true;
        }

        /// <summary>
        /// Rebuilds the body rotation from rest every call: pitch by z, roll by -x, yaw by 10*y,
        /// and an extra roll of -20*y unless a respawn is pending. With y = 0.5, that gives a yaw
        /// of 5° and an extra roll of -10°.
        /// </summary>
        public void RotateBody(Vector3 bodyRotationCurrent, bool isNeedToRespawn)
        {
            BodyObject.localRotation = _bodyLocalRotation;

            BodyObject.Rotate(Vector3.right, bodyRotationCurrent.z);
            BodyObject.Rotate(Vector3.forward, -bodyRotationCurrent.x);
            if (!isNeedToRespawn)
            {
                BodyObject.Rotate(Vector3.up, 10.0f*bodyRotationCurrent.y);
                BodyObject.Rotate(Vector3.forward, -20.0f*bodyRotationCurrent.y);
            }
            else
            {
                BodyObject.Rotate(Vector3.up, 10.0f*bodyRotationCurrent.y);
            }
        }

        /// <summary>
        /// Each call resets the camera object to its shaken rest position and identity rotation,
        /// then applies the tilt for the active view. The back view adds a fixed 180° turn.
        /// </summary>
        public void RotateCamera(Vector3 cameraRotationCurrent)
        {
            CameraObjectTransform.localPosition = CameraShakePosition();
            CameraObjectTransform.localRotation = Quaternion.identity;

            if (GuiManager.Instance.IsBackCamera)
            {
                CameraObjectTransform.Rotate(Vector3.right, cameraRotationCurrent.z);
                CameraObjectTransform.Rotate(Vector3.forward, -cameraRotationCurrent.x);
                CameraObjectTransform.Rotate(Vector3.up, 180.0f);
            }
            else if (GuiManager.Instance.IsFirstPersonCamera)
            {
                CameraObjectTransform.Rotate(Vector3.right, cameraRotationCurrent.z);
                CameraObjectTransform.Rotate(Vector3.forward, -cameraRotationCurrent.x);
                CameraObjectTransform.Rotate(Vector3.up, 10.0f*cameraRotationCurrent.y);
            }
            else
            {
                CameraObjectTransform.Rotate(Vector3.right, cameraRotationCurrent.z);
                CameraObjectTransform.Rotate(Vector3.forward, -cameraRotationCurrent.x);
                CameraObjectTransform.Rotate(Vector3.up, -10.0f*cameraRotationCurrent.y);
                CameraObjectTransform.Rotate(Vector3.forward, -20.0f*cameraRotationCurrent.y);
                // The chase view also slides sideways with the turn input: y = 0.4 moves the
                // camera 3 units to the right.
                CameraObjectTransform.localPosition += Vector3.right*7.5f*cameraRotationCurrent.y;
            }
        }

        public void SetCameraTransform(Transform transform)
        {
            _cameraTransform = transform;
        }

        public void SetCrossHairPoint(Vector3 point)
        {
            CrossHairPoint = point;
        }

        /// <summary>
        /// Only the owning player gets the shake. A random starting phase between 0 and π gives
        /// each shake a different start.
        /// </summary>
        public void ShakeCamera()
        {
            if (_helicopter.IsMine)
            {
                _cameraShakeAmp = 0.5f;
                _cameraShakeTimer = UnityEngine.Random.value*Mathf.PI;
                iPhoneUtils.Vibrate();
            }
        }

        /// <summary>
        /// The order matters: the crosshair point is updated before the camera moves, and the
        /// quality level changes after the rotors have been drawn for this frame.
        /// </summary>
        public void Update()
        {
            if (_helicopter != null)
            {
                UpdageCrossHair();
                UpdateRotors();
                UpdateCameraView();
                UpdateQualityLevel();
            }
        }

        /// <summary>
        /// Loads the prefab by resource path, instantiates it, parents it at the parent's origin
        /// and returns its component of type T.
        /// </summary>
        private static T InstantiateEffect<T>(Transform parent, string prefab) where T : Component
        {
            GameObject effect = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(prefab));
            effect.transform.parent = parent;
            effect.transform.localPosition = Vector3.zero;
            return effect.GetComponent<T>();
        }

        /// <summary>
        /// For each non-null transform, toggles its own renderer and those of its children named
        /// vint and weapon_1 to weapon_4, where such children exist.
        /// </summary>
        private static void ShowOrHideTransformations(bool action, params Transform[] transforms)
        {
            foreach (Transform transformation in transforms)
            {
                if (transformation != null)
                {
                    Renderer renderer = transformation.renderer;
                    if (renderer != null)
                    {
                        renderer.enabled = action;
                    }
                    Transform vint = transformation.FindChild("vint");
                    if (vint != null && vint.renderer != null)
                    {
                        vint.renderer.enabled = action;
                    }
                    for (int j = 1; j <= 4; j++)
                    {
                        string weaponName = string.Format("weapon_{0}", j);
                        Transform weapon = transformation.FindChild(weaponName);
                        if (weapon != null && weapon.renderer != null)
                        {
                            weapon.renderer.enabled = action;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives the shot direction from the chosen muzzle toward the jittered crosshair point, and
        /// the spawn point pushed forward along that direction. It may also play the muzzle effect.
        /// </summary>
        private void CalculateStartAndForward(Transform startLeft, Transform startRight, EffFire leftEffFire,
            EffFire rightEffFire,
            Vector3 crossHairPoint, float distanceToStart, ref bool isLeft, out Vector3 startPos, out Vector3 forward)
        {
            // A fifth of the muzzle spacing. The left gun aims this much to the left of the target
            // and the right gun this much to the right: guns 2 units apart aim at points 0.8 units
            // apart.
            Vector3 localOffset = (startRight.position - startLeft.position)*0.2f;

            // Random spread: the aim point moves by up to 5 units in any direction for each shot.
            crossHairPoint += UnityEngine.Random.insideUnitSphere*5.0f;

            if (isLeft)
            {
                forward = (crossHairPoint - startLeft.position - localOffset).normalized;
                // With a muzzle 4 units from the front camera, distanceToStart is 6, so the
                // projectile appears 6 units ahead of the muzzle along forward.
                startPos = startLeft.position + forward*distanceToStart;
                if (leftEffFire != null)
                {
                    if (_helicopter.IsMine)
                    {
                        leftEffFire.Shoot();
                    }
                    else
                    {
                        // For other helicopters, the flash plays only while the player's position
                        // is known (non-zero) and within 500 units.
                        if (Helicopter.MinePosition != Vector3.zero)
                        {
                            float distanceSqrMagnit = Vector3.Distance(Helicopter.MinePosition, _helicopter.Transform.position);
                            if (distanceSqrMagnit < 500.0f)
                            {
                                leftEffFire.Shoot();
                            }
                        }
                    }
                }
            }
            else
            {
                forward = (crossHairPoint - startRight.position + localOffset).normalized;
                startPos = startRight.position + forward*distanceToStart;
                if (rightEffFire != null)
                {
                    if (_helicopter.IsMine)
                    {
                        rightEffFire.Shoot();
                    }
                    else
                    {
                        if (Helicopter.MinePosition != Vector3.zero)
                        {
                            float distanceSqrMagnit = Vector3.Distance(Helicopter.MinePosition, _helicopter.Transform.position);
                            if (distanceSqrMagnit < 500.0f)
                            {
                                rightEffFire.Shoot();
                            }
                        }
                    }
                }
            }

            // The flip happens after both branches, so the caller's flag is ready for the other
            // side on the next shot.
            isLeft = !isLeft;
        }

        /// <summary>
        /// Returns the rest position plus three sine offsets at different frequencies. The timer
        /// advances 80 units per second and the amplitude shrinks by the factor (1 - 7.5·deltaTime)
        /// each frame.
        /// </summary>
        private Vector3 CameraShakePosition()
        {
            Vector3 position = _cameraPositionDefault;
            if (_cameraShakeAmp > 0.001)
            {
                _cameraShakeTimer += Time.deltaTime*80.0f;
                position.x += _cameraShakeAmp*Mathf.Sin(_cameraShakeTimer*1.5f);
                position.y += _cameraShakeAmp*Mathf.Sin(_cameraShakeTimer*1.3f);
                position.z += _cameraShakeAmp*Mathf.Sin(_cameraShakeTimer);
                // At 60 fps the factor is 0.875, so a 0.5 shake drops below the 0.001 cutoff after
                // about 47 frames, roughly 0.8 s.
                _cameraShakeAmp = _cameraShakeAmp*(1.0f - 7.5f*Time.deltaTime);
            }
            return position;
        }

        /// <summary>
        /// Switches quality with hysteresis: Nearest becomes Farest beyond 2000 units, and Farest
        /// returns to Nearest below 1900. At 1950 units the current level is kept. While waiting
        /// for a round the level is always Nearest.
        /// </summary>
        private ModelQualityLevel GetQualityLevel()
        {
            if (GameContent.Instance.IsWaitingForRound)
            {
                return ModelQualityLevel.Nearest;
            }

            // Without a known player position, or for the player's own helicopter, the level stays
            // unchanged.
            if (Helicopter.MinePosition != Vector3.zero && !_helicopter.IsMine)
            {
                float distanceSqrMagnit = Vector3.Distance(Helicopter.MinePosition, _helicopter.Transform.position);
                if (QualityLevel == ModelQualityLevel.Nearest && distanceSqrMagnit > 2000.0f)
                {
                    return ModelQualityLevel.Farest;
                }
                else if (QualityLevel == ModelQualityLevel.Farest && distanceSqrMagnit < 2000 - 100)
                {
                    return ModelQualityLevel.Nearest;
                }
            }
            return QualityLevel;
        }

        /// <summary>
        /// Needs Body and _frontCamera to be set already; the spawn distances are 1.5 times the
        /// front camera's distance from each left muzzle.
        /// </summary>
        private void LoadGuns()
        {
            _bulletStartLeft = Body.FindChild("bullet_left");
            _bulletStartRight = Body.FindChild("bullet_right");
            _rocketStartLeft = Body.FindChild("rocket_left");
            _rocketStartRight = Body.FindChild("rocket_right");
            _bulletDistanceToStart = (_frontCamera.position - _bulletStartLeft.position).magnitude*1.5f;
            _rocketDistanceToStart = (_frontCamera.position - _rocketStartLeft.position).magnitude*1.5f;
        }

        /// <summary>
        /// Every lookup depends on the step before it: the body comes from bodyObject, the guns
        /// need the body and the front camera, and the effects need the muzzles.
        /// </summary>
        private void LoadHelicopterModel()
        {
            QualityLevel = ModelQualityLevel.Nearest;

            // A model already placed as the first child is reused; otherwise the prefab for Type
            // is instantiated. Either way it is reparented to the helicopter's origin and
            // rotation.
            if (_helicopter.Transform.childCount > 0)
            {
                _helicopterModelTransform = _helicopter.Transform.GetChild(0);
            }
            else
            {
                UnityEngine.Object helicopterModelPrefab = HelicopterUtils.LoadHelicopter(Type);
                GameObject helicopterModelGameObject = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(helicopterModelPrefab);
                _helicopterModelTransform = helicopterModelGameObject.transform;
            }

            _helicopterModelTransform.parent = _helicopter.Transform;
            _helicopterModelTransform.localPosition = Vector3.zero;
            _helicopterModelTransform.localRotation = Quaternion.identity;

            // Assigned through the property so that the default camera position is captured here.
            CameraObjectTransform = _helicopterModelTransform.FindChild("cameraObject");

            BodyObject = _helicopterModelTransform.FindChild("bodyObject");
            _bodyLocalRotation = BodyObject.localRotation;

            Body = BodyObject.FindChild("body");
            BodyFarest = Body.FindChild("level2");

            _frontCamera = _helicopterModelTransform.FindChild("frontCamera");

            // Loads in dependency order; moving LoadGuns before the _frontCamera lookup, or the
            // effects before LoadGuns, would break them.
            LoadShadow();
            LoadRotors();
            LoadGuns();
            LoadShootingEffects();
            LoadSkin();
        }

        private void LoadRotors()
        {
            _mainRotor = Body.FindChild("rotor");
            _mainRotor2 = Body.FindChild("rotor2");
            _tailRotor = Body.FindChild("rotor_back");
        }

        private void LoadShadow()
        {
            // A shadow model is added only for the player's own helicopter on HD-capable hardware,
            // laid flat by a 90° turn about the right axis.
            if (_helicopter.IsMine && Version.IsHdCapable)
            {
                UnityEngine.Object shadowModelPrefab = UnityEngine.Resources.Load("Objects/Helicopters/Prefabs/heli_shadow");
                GameObject shadowModel = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(shadowModelPrefab);
                Transform shadowModelTransform = shadowModel.transform;
                shadowModelTransform.parent = _helicopter.Transform;
                shadowModelTransform.localPosition = Vector3.zero;
                shadowModelTransform.localRotation = Quaternion.identity;
                shadowModelTransform.Rotate(Vector3.right, 90.0f);
            }
        }

        private void LoadShootingEffects()
        {
            _effectBulletStartLeft = InstantiateEffect<EffFire>(_bulletStartLeft, "Prefabs/eff bullet_start");
            _effectBulletStartRight = InstantiateEffect<EffFire>(_bulletStartRight, "Prefabs/eff bullet_start");
            _effectRocketStartLeft = InstantiateEffect<EffRocketStart>(_rocketStartLeft, "Prefabs/eff rocket_start");
            _effectRocketStartRight = InstantiateEffect<EffRocketStart>(_rocketStartRight, "Prefabs/eff rocket_start");
            EffectDeathSmoke = InstantiateEffect<ParticleEmitter>(BodyObject, "Prefabs/eff heli_smoke");
        }

        private void LoadSkin()
        {
            // The default skin keeps the prefab's texture; any other skin replaces the body's main
            // texture with the one at SkinHelper's path.
            if (Skin != Skin.Default)
            {
                MeshRenderer renderer = Body.GetComponent<MeshRenderer>();
                renderer.material.mainTexture = (Texture)UnityEngine.Resources.Load(SkinHelper.GetSkinTexturePath(Skin, Type));
            }
        }

        /// <summary>
        /// Runs only for the player's own helicopter. Every 0.03 s it picks the opponent nearest
        /// the screen centre within range and angle limits, and sets CrossHairPoint. That point is
        /// led ahead of a close target, placed along the view at the target's distance, or taken
        /// from a raycast when no target exists.
        /// </summary>
        private void UpdageCrossHair()
        {
            if (_helicopter.IsMine)
            {
                if (_updateCrossHairHeliTimer.Tick(Time.deltaTime))
                {
                    _crossHairHelicopters = PlayerFactory.GetOpponentHelicopters();
                    _updateCrossHairHeliTimer.ResetTimer();
                }

                // Without activity, ammunition of any kind, or a camera, the lock flag is cleared
                // every frame below.
                if (_helicopter.IsActive &&
                    (_helicopter.HelicopterInfo.Bullets > 0 || _helicopter.HelicopterInfo.Rockets > 0 ||
                     _helicopter.HelicopterInfo.AutoAimingRockets > 0))
                {
                    if (_cameraTransform != null)
                    {
                        // Between ticks nothing is recomputed, and the method still returns early,
                        // so the lock state from the last search stays.
                        if (_updateCrossHairTimer.Tick(Time.deltaTime))
                        {
                            bool isFinded = false;
                            float minimalDistanceOnScreen = float.MaxValue;
                            float distanceFromCamera = 0.0f;
                            Helicopter finded = null;
                            Vector3 screenPos = new Vector3(Screen.width/2.0f, Screen.height/2.0f, 0.0f);
                            
                            Camera mainCamera = Camera.main;

                            if (_crossHairHelicopters != null)
                            {
                                foreach (Helicopter helicopter in _crossHairHelicopters)
                                {
                                    if (helicopter.UserId != _helicopter.UserId)
                                    {
                                        if (helicopter.Model.Body != null && mainCamera != null)
                                        {
                                            Vector3 angarScreenPos = mainCamera.WorldToScreenPoint(helicopter.Model.Body.position);
                                            angarScreenPos.z = 0;

                                            float distOnScreen = (angarScreenPos - screenPos).magnitude/GuiManager.Instance.Scale;

                                            float distFromCamera = (helicopter.Model.Body.position - _cameraTransform.position).magnitude;

                                            // The limit on screen offset times distance narrows as
                                            // targets get farther: 200 units away allows an offset
                                            // of 150, 1000 units away only 30.
                                            if (distOnScreen*distFromCamera <= 30000)
                                            {
                                                if (Vector3.Angle(mainCamera.transform.forward, helicopter.Model.Body.position - _cameraTransform.position) < 75.0f)
                                                {
                                                    // With <=, an equal screen distance lets the later
                                                    // helicopter in the list win.
                                                    if (distOnScreen <= minimalDistanceOnScreen)
                                                    {
                                                        minimalDistanceOnScreen = distOnScreen;
                                                        isFinded = true;
                                                        finded = helicopter;
                                                        distanceFromCamera = distFromCamera;
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                            }

                            bool isCrossHairTargetLocked = false;

                            if (isFinded)
                            {
                                // A lock needs a target closer than 1500 units with offset times
                                // distance under 10000. For example, 200 units with an offset of
                                // 40 gives 8000, which locks.
                                if (distanceFromCamera < 1500.0f && distanceFromCamera * minimalDistanceOnScreen < 10000.0f)
                                {
                                    float distBetweenBodyNearTarget = (Body.position - finded.Model.Body.position).magnitude;
                                    // Target velocity is its movement since the previous position
                                    // divided by that timer's interval. The projectile speed used
                                    // is the mean of bullet and rocket speeds. At 300 units with
                                    // speeds of 200 and 400, the flight time is 1 s, so a target
                                    // moving at 20 units per second is led by 20 units.
                                    Vector3 finadSpeed = (finded.Transform.position - finded.PreviousPosition)/finded.UpdateSpeedTimer.Interval;
                                    float expectedBulletSpeed = (_helicopter.HelicopterInfo.BulletSpeed + _helicopter.HelicopterInfo.RocketSpeed)/2.0f;
                                    float timeToReachTarget = distBetweenBodyNearTarget/expectedBulletSpeed;
                                    Vector3 newCrossHairPosition = finded.Model.Body.position + finadSpeed*timeToReachTarget;
                                    SetCrossHairPoint(newCrossHairPosition);
                                    isCrossHairTargetLocked = true;
                                }
                                else
                                {
                                    // A visible but unlocked target still sets the aim depth, with
                                    // the point straight ahead at the target's distance.
                                    SetCrossHairPoint(_cameraTransform.position + _cameraTransform.forward.normalized*distanceFromCamera);
                                }
                            }
                            else
                            {
                                RaycastHit hitInfo;
                                // The ray starts 60 units ahead of the camera, so nothing closer
                                // than that sets the aim point. With no hit, the point is 500
                                // units straight ahead.
                                if (Physics.Raycast(_cameraTransform.position + _cameraTransform.forward*60.0f, _cameraTransform.forward, out hitInfo))
                                {
                                    SetCrossHairPoint(hitInfo.point);
                                }
                                else
                                {
                                    SetCrossHairPoint(_cameraTransform.position + _cameraTransform.forward.normalized*500.0f);
                                }
                            }

                            GuiManager.Instance.UpdateCrossHairTargetLocked(isCrossHairTargetLocked);

                            _updateCrossHairTimer.ResetTimer();
                        }
                        // Skips the unlock call below, since the lock state was already reported
                        // or was left unchanged between ticks.
                        return;
                    }
                }
                GuiManager.Instance.UpdateCrossHairTargetLocked(false);
            }
        }

        /// <summary>
        /// Places the camera for the owning player's view, then pulls it in if a layer-4 collider
        /// lies between the body and the camera, within 3 units beyond the camera.
        /// </summary>
        private void UpdateCameraView()
        {
            if (_helicopter.IsMine && _cameraTransform != null)
            {
                if (GuiManager.Instance.IsBackCamera)
                {
                    GuiManager.Instance.CrossHairVisibility = false;
                    _cameraTransform.localPosition = new Vector3(0.0f, 3.5f, -22.0f);
                }
                else
                {
                    GuiManager.Instance.CrossHairVisibility = Visible;
                    _cameraTransform.localPosition = GuiManager.Instance.IsFirstPersonCamera
                        ? _frontCamera.localPosition
                        : new Vector3(0.0f, 3.5f, -22.0f);
                }
                Vector3 direction = _cameraTransform.position - Body.position;
                var ray = new Ray(Body.position, direction);
                // The ray length is the body-to-camera distance plus 3, so colliders just behind
                // the camera also count.
                RaycastHit[] hits = Physics.RaycastAll(ray, direction.magnitude + 3);
                foreach (RaycastHit hit in hits)
                {
                    if (hit.collider.gameObject.layer == 4)
                    {
                        Vector3 v = hit.point - Body.position;
                        // A hit more than 13 units from the body, or any hit in first person, puts
                        // the camera 3 units short of the hit: a hit at 20 units gives 17. A
                        // nearer hit, such as one at 8 units, puts the camera at 10 units along
                        // the same line.
                        if (v.magnitude - 3 > 10 || GuiManager.Instance.IsFirstPersonCamera)
                        {
                            _cameraTransform.position = Body.position + v - v.normalized*3;
                        }
                        else
                        {
                            _cameraTransform.position = Body.position + v.normalized*10;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Remote helicopters only. When the level changes and a level2 mesh exists, exactly one of
        /// the two body renderers stays on, and only if the model is visible.
        /// </summary>
        private void UpdateQualityLevel()
        {
            if (!_helicopter.IsMine)
            {
                ModelQualityLevel qualityLevel = GetQualityLevel();

                if (QualityLevel != qualityLevel)
                {
                    QualityLevel = qualityLevel;
                    if (BodyFarest != null)
                    {
                        BodyFarest.renderer.enabled = _visible && QualityLevel == ModelQualityLevel.Farest;
                        Body.renderer.enabled = _visible && QualityLevel == ModelQualityLevel.Nearest;
                    }
                }
            }
        }

        /// <summary>
        /// Rotors spin only at Nearest quality, at 1550° per second: about 25.8° per frame at 60
        /// fps. The second main rotor turns in the opposite direction.
        /// </summary>
        private void UpdateRotors()
        {
            if (QualityLevel == ModelQualityLevel.Nearest)
            {
                _rotorRotation += 1550.0f*Time.deltaTime;
                RotateHorizontal(_mainRotor, _rotorRotation, _helicopter.HelicopterModelTypeData.MainRotorAxis);
                RotateHorizontal(_mainRotor2, -_rotorRotation, _helicopter.HelicopterModelTypeData.MainRotorAxis);
                RotateVertical(_tailRotor, _rotorRotation, _helicopter.HelicopterModelTypeData.BackRotorAxis);
            }
        }
    }
}
