using System;
using System.Collections.Generic;
using Irrelevant.Assets.Scripts.GUI;
using Irrelevant.Assets.Scripts.GUI.Elements;
using Irrelevant.Assets.Scripts.World.Players;
using Irrelevant.Assets.Scripts.World.Projectile;
using UnityEngine;
using Font = Irrelevant.Assets.Scripts.GUI.Font;
using MessageType = Irrelevant.Assets.Scripts.GUI.LearningMessageType;

public class GuiManager : UnityBehaviour
{
	#region Constants

	private const float CrossHairRectWidth = 300f;  //ширина экрана-прицела
	private const float CrossHairRectHeight = 200f; //высота экрана-прицела

	#endregion

	#region Fields

	//mobile-specific GUI elements
	private GuiButtonLabel buttonFireAutoAimingRocket;
	/// <summary>
	/// On mobile, the ammo buttons swap textures when their counts change; elsewhere they are
	/// tinted instead.
	/// </summary>
	private GuiButtonLabel buttonFireBullet;
	private GuiButtonLabel buttonFireRocket;
	private GuiButton buttonMenu;
	/// <summary>
	/// Created only on mobile builds in Start. On other builds these stay null, which is why Update
	/// null-checks buttonCamera and ShowLearningGUIElements null-checks buttonCalibrate.
	/// </summary>
	private GuiButton buttonCamera;
	private GuiButton buttonCalibrate;

	//crosshair stuff
	private Transform crossHairTransform;
	/// <summary>
	/// Child transforms of the crosshair prefab, found by name in InitImageCrossHair. The height
	/// and speed cursors are rotated by UpdateCrossHairIndicators.
	/// </summary>
	private Transform crossHairHeightTransform;
	private Transform crossHairSpeedTransform;
	private Transform crossHairTargetTransform;
	/// <summary>
	/// First child of "cursor t". Update activates it only while crossHairTarget is set.
	/// </summary>
	private GameObject crossHairTargetTransformChildObject;
	private GuiTarget crossHairTarget;
	private Transform crosshairAltTrans;
	/// <summary>
	/// Full-screen rectangle captured once in InitImageCrossHair and handed to MoveToBounds each
	/// frame, so a later resolution change is not picked up.
	/// </summary>
	private Rect crosshairScreenSpaceRect;
	private Material crossHairEnergyMaterial;
	private Material crossHairAltMaterial;
	/// <summary>
	/// These two are taken from sharedMaterials[1] and [2] of "bg_static" and carry digit values
	/// for the altitude and speed readouts.
	/// </summary>
	private Material crossHairAltMaterialHeight;
	private Material crossHairAltMaterialSpeed;

	/// <summary>
	/// Unlike the readonly helpers below, this one is only constructed in Start, so
	/// ShowGuiElements, HideGuiElements and UpdateAutoAimPosition need Start to have run.
	/// </summary>
	private GuiAutoAim autoAim;

	//contains items used by GUI
	private GuiMessages messages;
	private GuiBulletHoles bulletHoles;

	//temporary variables
	private float fpsTimer;

	/// <summary>
	/// Backing fields start at 0. Because the setters only refresh the UI on change, assigning 0
	/// before any other value leaves the text and texture set at init untouched.
	/// </summary>
	private int health;
	private int bulletsCount;
	private int rocketsCount;
	private int autoAimingRocketsCount;

	private GuiLabel labelHealth;
	private GuiLabel labelTimer;
	private GuiLabel labelLives;
	private GuiLabel labelRing;
	private GuiLabel labelShar;
	/// <summary>
	/// The alarm image is a button, and on mobile its press fires flares (IsFireIRCMPressed).
	/// </summary>
	private GuiButton imageButtonRocketAlarm;
	private GuiImage imageParktronic;
	private GuiImage imageMaxHeight;

	/// <summary>
	/// Constructed with the component, but they only become usable after Init(Scale) in Start.
	/// </summary>
	private readonly GuiPlayersRating playersRating = new GuiPlayersRating();
	private readonly GuiDeathmatchRatings deathmatchRating = new GuiDeathmatchRatings();
	private readonly GuiSaveStatistics saveStatistics = new GuiSaveStatistics();
	private readonly GuiLearningMessages learningMessages = new GuiLearningMessages();
	private readonly GuiMissionObjectHealth missionObjectHealth = new GuiMissionObjectHealth();

	/// <summary>
	/// Pulse strengths read by Update. 0 stops the pulse. ShowRocketAlarm sets the rocket value to
	/// 0.5, and SetMaxHeightDistance and SetParktronicDistance set the other two.
	/// </summary>
	private float rocketAlarmAnimation;
	private float parktronicAnimation;
	private float heightAnimation;

	/// <summary>
	/// Update advances it only on mobile builds, so swipe events fire only there.
	/// </summary>
	private readonly GuiSlideAnalyser slideAnalyser = new GuiSlideAnalyser();

	/// <summary>
	/// Instantiated from JoystickPrefab only on mobile builds and null elsewhere. The mobile
	/// branches of the axis getters use it without a check.
	/// </summary>
	private Joystick joy;
	public GameObject JoystickPrefab;
	/// <summary>
	/// X offset of the menu button. Start overwrites it with -252 on mobile or 64 elsewhere before
	/// any button is built, and the camera and calibrate buttons derive their x from it.
	/// </summary>
	private float buttonPausePosition = -252f;

	/// <summary>
	/// Акселерометр
	/// </summary>
	private Vector3 calibration;

	private Vector2 imageRocketAlarmPos = new Vector2(-50f, -250f);
	private Vector2 imageParktronicPos = new Vector2(-50f, -140f);

	/// <summary>
	/// -1 means no learning mode. Once ShowLearningGUIElements sets a stage, ShowGuiElements shows
	/// only that stage's elements, and nothing in this class sets it back to -1.
	/// </summary>
	private int learningStage = -1;
	/// <summary>
	/// Running sum and count of instantaneous frame rates that ShowFps averages over each
	/// 0.3-second window.
	/// </summary>
	private float fpses;
	private int fpsesCount;
	/// <summary>
	/// Edge detector for the camera toggle. It is true while neither the camera button nor C is
	/// held, so one hold flips the camera only once.
	/// </summary>
	private bool isCameraRelease = true;
	private Renderer crossHairLockedRenderer;

	#endregion

	#region Properties

	/// <summary>
	/// Событие калибровки акселерометра
	/// </summary>
	public event EventHandler OnCalibrate;

	/// <summary>
	/// Событие смены камеры
	/// </summary>
	public event EventHandler OnCamera;

	/// <summary>
	/// Масштаб GUI
	/// </summary>
	public float Scale { get; private set; }

	/// <summary>
	/// Экземпляр класса GuiManager
	/// </summary>
	public static GuiManager Instance { get; private set; }

	/// <summary>
	/// Calibration state lives on CommonGameObject, not here. Calibrate sets it, and until it is
	/// true the mobile axis getters return 0 and all three fire flags stay false on every build.
	/// </summary>
	private bool IsCalibrated
	{
		get { return CommonGameObject.Instance.IsCalibrated; }
	}

	/// <summary>
	/// Уровень здоровья
	/// </summary>
	[HideInInspector]
	public int Health
	{
		// The setter rewrites the label only when the value changes, and the label then shows the
		// bare number, replacing any fps suffix that ShowFps added.
		get { return health; }
		set
		{
			if (health != value)
			{
				health = value;
				labelHealth.Text = Health.ToString(); //перепись текста
			}
		}
	}

	/// <summary>
	/// Счетчик анимированного появления сообщений HP, Fps
	/// </summary>
	[HideInInspector]
	public float HealthAnimation { get; set; }

	/// <summary>
	/// Счетчик патронов
	/// </summary>
	[HideInInspector]
	public int BulletsCount
	{
		// On a change, the count is written as button text. When it reaches 0, mobile switches to
		// the "off" texture and other builds tint the button red at half alpha; for example, 3 to
		// 0 turns it red and 0 to 5 turns it back to white.
		get { return bulletsCount; }
		set
		{
			if (bulletsCount != value)
			{
				bulletsCount = value;
				buttonFireBullet.Text = BulletsCount.ToString();
				if (Version.IsMobileOs)
				{
					buttonFireBullet.SetTexturePath(bulletsCount > 0 ? "Textures/ggui gun" : "Textures/ggui gun off");
				}
				else
				{
					buttonFireBullet.SetTextureColor(bulletsCount > 0
													 ? new Color(1f, 1f, 1f, 0.5f)
													 : new Color(1f, 0f, 0f, 0.5f));
				}
			}
		}
	}

	/// <summary>
	/// Счетчик ракет
	/// </summary>
	[HideInInspector]
	public int RocketsCount
	{
		// Same scheme as BulletsCount: the text shows the count, and at 0 the "off" texture or red
		// tint is applied.
		get { return rocketsCount; }
		set
		{
			if (rocketsCount != value)
			{
				rocketsCount = value;
				buttonFireRocket.Text = rocketsCount.ToString();
				if (Version.IsMobileOs)
				{
					buttonFireRocket.SetTexturePath(rocketsCount > 0
													? "Textures/ggui rocket v1 sel"
													: "Textures/ggui rocket off");
				}
				else
				{
					buttonFireRocket.SetTextureColor(rocketsCount > 0
													 ? new Color(1f, 1f, 1f, 0.5f)
													 : new Color(1f, 0f, 0f, 0.5f));
				}
			}
		}
	}

	/// <summary>
	/// Счетчик самонаводящихся ракет
	/// </summary>
	[HideInInspector]
	public int AutoAimingRocketsCount
	{
		// Same scheme for the homing rocket button. The mobile non-empty texture is the one the
		// button is created with.
		get { return autoAimingRocketsCount; }
		set
		{
			if (autoAimingRocketsCount != value)
			{
				autoAimingRocketsCount = value;
				buttonFireAutoAimingRocket.Text = autoAimingRocketsCount.ToString();
				if (Version.IsMobileOs)
				{
					buttonFireAutoAimingRocket.SetTexturePath(autoAimingRocketsCount > 0
															  ? "Textures/ggui rocket v2 unsel"
															  : "Textures/ggui aa rocket off");
				}
				else
				{
					buttonFireAutoAimingRocket.SetTextureColor(autoAimingRocketsCount > 0
															   ? new Color(1f, 1f, 1f, 0.5f)
															   : new Color(1f, 0f, 0f, 0.5f));
				}
			}
		}
	}

	/// <summary>
	/// Флаг, взведена ли кнопка сброса тепловых ловушек
	/// </summary>
	[HideInInspector]
	public bool IsFireIRCMPressed { get; private set; }

	/// <summary>
	/// Флаг, взведена ли кнопка стрельбы пулями
	/// </summary>
	[HideInInspector]
	public bool IsFireBulletPressed { get; private set; }

	/// <summary>
	/// Флаг, взведена ли кнопка стрельбы ракетами
	/// </summary>
	[HideInInspector]
	public bool IsFireRocketPressed { get; private set; }

	/// <summary>
	/// Флаг, взведена ли кнопка стрельбы самонаводящимися ракетами
	/// </summary>
	[HideInInspector]
	public bool IsFireAutoAimingRocketPressed { get; private set; }

	/// <summary>
	/// Флаг, взведена ли кнопка меню паузы
	/// </summary>
	[HideInInspector]
	public bool IsPauseMenuPressed { get; private set; }

	/// <summary>
	/// Флаг, выбрана ли камера от первого лица
	/// </summary>
	[HideInInspector]
	public bool IsFirstPersonCamera { get; private set; }

	/// <summary>
	/// Флаг, камера задняя активна (когда нажаты две кнопки, флаг устанавливается)
	/// </summary>
	[HideInInspector]
	public bool IsBackCamera { get; private set; }

	public bool CrossHairVisibility
	{
		get
		{
			return true;
		}
		// Visibility is done by position rather than by disabling: z = 13 puts the crosshair in
		// front of the camera it is parented to, and z = -13 puts it behind.
		set
		{
			crossHairTransform.localPosition = value ? new Vector3(-0.06f, 0.1f, 13f) : new Vector3(-0.06f, 0.1f, -13f);
		}
	}

	#endregion

	/// <summary>
	/// In learning mode this defers to the staged set. Otherwise it shows every HUD element and
	/// re-enables swipes, the rating panels and the stick.
	/// </summary>
	public void ShowGuiElements()
	{
		if (learningStage >= 0)
		{
			ShowLearningGUIElements(learningStage);
			return;
		}

		// The null-tolerant helper lets the list include buttonCamera and buttonCalibrate, which
		// are null on non-mobile builds.
		ShowOrHideGuiElements(true,
							  labelHealth, buttonFireBullet, buttonFireRocket, buttonFireAutoAimingRocket,
							  buttonMenu, buttonCamera, buttonCalibrate, labelTimer, labelLives, labelRing,
							  labelShar, imageButtonRocketAlarm, imageMaxHeight, imageParktronic);

		playersRating.Visible = autoAim.Visible = deathmatchRating.Visible = saveStatistics.Visible = true;
		CrossHairVisibility = true;
		slideAnalyser.Enabled = true;

		if (joy != null)
		{
			joy.Visible = true;
		}
	}

	/// <summary>
	/// Unlike ShowGuiElements, this ignores learningStage and hides everything, including in
	/// learning mode.
	/// </summary>
	public void HideGuiElements()
	{
		ShowOrHideGuiElements(false,
							  labelHealth, buttonFireBullet, buttonFireRocket, buttonFireAutoAimingRocket,
							  buttonMenu, buttonCamera, buttonCalibrate, labelTimer, labelLives, labelRing,
							  labelShar, imageButtonRocketAlarm, imageMaxHeight, imageParktronic);

		playersRating.Visible = autoAim.Visible = deathmatchRating.Visible = saveStatistics.Visible = false;
		CrossHairVisibility = false;
		slideAnalyser.Enabled = false;

		if (joy != null)
		{
			joy.Visible = false;
		}
	}

	/// <summary>
	/// Destroys the previous target before replacing it. Passing null just clears it, and Update
	/// then deactivates the target cursor.
	/// </summary>
	public void SetGuiTarget(GuiTarget gt)
	{
		if (crossHairTarget != null)
		{
			crossHairTarget.Destroy();
		}
		crossHairTarget = gt;
	}

	private static void ShowOrHideGuiElements(bool isShow, params GuiElementBase[] elements)
	{
		foreach (var guiElement in elements)
		{
			ShowOrHideGuiElement(guiElement, isShow);
		}
	}

	/// <summary>
	/// Null elements are skipped silently.
	/// </summary>
	private static void ShowOrHideGuiElement(GuiElementBase guiElement, bool isShow)
	{
		if (guiElement != null)
		{
			guiElement.Visible = isShow;
		}
	}

	/// <summary>
	/// Stages are cumulative and only ever show elements, never hide them. For example, stage 4
	/// shows the stick, calibrate button, camera button, swipes, all three fire buttons and the
	/// auto-aim marker; the timer and alarm come at 5 and health at 6. Dropping to a lower stage
	/// does not hide what a higher one showed.
	/// </summary>
	public void ShowLearningGUIElements(int stage)
	{
		learningStage = stage;

		if (joy != null)
		{
			joy.Visible = true;
		}
		if ((stage > 0) && buttonCalibrate != null)
		{
			buttonCalibrate.Visible = true;
		}
		if (stage > 1)
		{
			ShowOrHideGuiElements(true, buttonCamera);
		}
		if (stage > 2)
		{
			slideAnalyser.Enabled = true;
		}
		if (stage > 3)
		{
			ShowOrHideGuiElements(true, buttonFireBullet, buttonFireRocket, buttonFireAutoAimingRocket);
			autoAim.Visible = true;
		}
		if (stage > 4)
		{
			labelTimer.Visible = true;
			imageButtonRocketAlarm.Visible = true;
		}
		if (stage > 5)
		{
			labelHealth.Visible = true;
		}
	}

	/// <summary>
	/// Получение ускорения по оси X
	/// </summary>
	/// <returns>значение ускорения</returns>
	public float GetAxisX()
	{
		// A PC build has no stick or accelerometer: its input axes and the game controller steer.
		if (!Version.IsMobileOs)
		{
			return Input.GetAxis("Horizontal") + JoystickAxis.GetJoystickValue(JoystickAxis.ControlAxises.Horizontal);
		}

		//стандартное значение, если акселерометр не откалиброван
		if (!IsCalibrated)
		{
			// Until calibration the stick is ignored too, not only the accelerometer.
			return 0;
		}

		// Halves the stick position; for example, a stick x of 0.8 yields 0.4.
		return joy.position.x * 0.5f;
	}

	/// <summary>
	/// Получение ускорения по оси Y
	/// </summary>
	/// <returns>значение ускорения</returns>
	public float GetAxisY(bool checkControlType = true)
	{
		if (!Version.IsMobileOs)
		{
			return Input.GetAxis("Vertical") + JoystickAxis.GetJoystickValue(JoystickAxis.ControlAxises.Vertical);
		}

		// Control type 1 swaps the roles: Y becomes the negated accelerometer forward tilt from
		// GetAxisZ, and Z becomes the stick. Passing false stops GetAxisZ from calling back here,
		// which would otherwise recurse without end.
		if (checkControlType && Options.ControlType == 1)
		{
			return -GetAxisZ(false);
		}

		//стандартное значение, если акселерометр не откалиброван
		if (!IsCalibrated)
		{
			return 0;
		}

		// Reached with control type 0, or through GetAxisZ's swap with false: the stick's y axis,
		// halved. Any other control type falls through to the accelerometer roll below.
		if (!checkControlType || Options.ControlType == 0)
		{
			return joy.position.y * 0.5f;
		}

		//расчет значения и его округление
		float roll = (Input.acceleration - calibration).x * Profile.ProfileData.AccelerometerHorizontalSensitivity;
		if (roll > 1)
		{
			roll = 1;
		}
		if (roll < -1)
		{
			roll = -1;
		}

		//возвращать решительно надо что-то противоположное
		return -(Screen.orientation == ScreenOrientation.Landscape ? roll : -roll);
	}

	/// <summary>
	/// Returns 0 on every build and control type.
	/// </summary>
	public float GetAxisVerticalCamera()
	{
		return 0; 
	}

	public float GetAxisZ(bool checkControlType = true)
	{
		if (!Version.IsMobileOs)
		{
			return Input.GetAxis("Forward") + JoystickAxis.GetJoystickValue(JoystickAxis.ControlAxises.Forward);
		}

		// The mirror of GetAxisY's swap: with control type 1, Z is the stick's y axis, taken
		// through GetAxisY(false).
		if (checkControlType && Options.ControlType == 1)
		{
			return GetAxisY(false);
		}

		//стандартное значение, если акселерометр не откалиброван
		if (!IsCalibrated)
		{
			return 0;
		}

		if (!checkControlType || Options.ControlType == 0)
		{
			//вычиление значения вхолостую, если сенсор закрыт
			float newForward = 0f;
			// Picks which acceleration component and sign to use from where the calibration (x, z)
			// lies, testing the L1 distance to (0, -1), (0, 1) and (1, 0) in that order; the first
			// match wins, and everything else counts as left. For example, calibration (0, _,
			// -0.9) gives 0.1 and uses +x; (0.5, _, 0) misses the first two (1.5 each) and uses
			// +z; (0, _, 0) ties at exactly 1 and takes the first branch.
			if ((Math.Abs(calibration.x) + Math.Abs(calibration.z + 1)) <= 1) //верхняя часть
			{
				newForward = (Input.acceleration - calibration).x * Profile.ProfileData.AccelerometerHorizontalSensitivity;
			}
			else
			if ((Math.Abs(calibration.x) + Math.Abs(calibration.z - 1)) <= 1) //нижняя часть
			{
				newForward = (calibration - Input.acceleration).x * Profile.ProfileData.AccelerometerHorizontalSensitivity;
			}
			else
			if ((Math.Abs(calibration.x - 1) + Math.Abs(calibration.z)) <= 1) //правая часть
			{
				newForward = (Input.acceleration - calibration).z * Profile.ProfileData.AccelerometerHorizontalSensitivity;
			}
			else //левая часть
			{
				newForward = (calibration - Input.acceleration).z * Profile.ProfileData.AccelerometerHorizontalSensitivity;
			}

			//корректировка значения
			if (newForward > 1)
			{
				newForward = 1;
			}
			if (newForward < -1)
			{
				newForward = -1;
			}

			//возвращать надо решительно противоположное
			return Screen.orientation == ScreenOrientation.Landscape ? newForward : -newForward;
		}

		// Reached for control types other than 0 and 1.
		return joy.position.y * 0.5f;
	}

	/// <summary>
	/// Получение ускорения поворота
	/// </summary>
	/// <returns>значение ускорения</returns>
	public float GetAxisRotation()
	{
		if (!Version.IsMobileOs)
		{
			return Input.GetAxis("Rotation") + JoystickAxis.GetJoystickValue(JoystickAxis.ControlAxises.Rotation);
		}

		//стандартное значение, если акселерометр не откалиброван
		if (!IsCalibrated)
		{
			return 0;
		}

		//расчет значения и его округление
		float rotation = (calibration - Input.acceleration).y * Profile.ProfileData.AccelerometerVerticalSensitivity;
		if (rotation > 1)
		{
			rotation = 1;
		}
		if (rotation < -1)
		{
			rotation = -1;
		}

		//возвращать надо решительно противоположное
		return Screen.orientation == ScreenOrientation.Landscape ? rotation : -rotation;
	}

	/// <summary>
	/// Калибровка акселерометра
	/// </summary>
	public void Calibrate()
	{
		// The order matters: the flag is set and OnCalibrate is raised before the new reading is
		// stored, so handlers see IsCalibrated as true while the calibration field still holds the
		// previous offset.
		CommonGameObject.Instance.IsCalibrated = true;

		if (OnCalibrate != null)
		{
			OnCalibrate(this, new EventArgs());
		}

		calibration = Input.acceleration;
		// Saved to the profile so that Start on a mobile build restores it in the next session.
		Profile.ProfileData.Calibration = calibration;
	}

	/// <summary>
	/// Блок, отвечающий за создание объекта
	/// </summary>
	protected override void Awake()
	{
		// Set in Awake so other components can reach the HUD in their own Start; if several
		// instances exist, the last to wake wins.
		Instance = this;

		GuiMenuLoadingLevel.DontShowCalibrateAnyway = false;
	}

	/// <summary>
	///  Блок, отвечающий за начальную инициализацию экземпляра класса
	/// </summary>
	protected override void Start()
	{
		// GUI scale relative to a 640-pixel-high layout; for example, a 1280x720 screen gives
		// 1.125. InitGuiElement stamps it on every element, so it must be set before any Init
		// call.
		Scale = Screen.height/640.0f;

		if (Version.IsMobileOs)
		{
			calibration = Profile.ProfileData.Calibration;
			// buttonPausePosition must be set before InitButtonCamera, InitButtonCalibrate and
			// InitButtonMenu, which all place their buttons from it.
			buttonPausePosition = -252f;
			joy = InstantiateComponent<Joystick>(JoystickPrefab);
			InitButtonCamera();
			InitButtonCalibrate();
		}
		else
		{
			buttonPausePosition = 64f;
		}

		InitButtonFireBullet();
		InitButtonFireRocket();
		InitButtonChangeRocket();
		InitButtonMenu();
		InitLabelHealth();
		InitLabelTimer();
		InitLabelRing();
		InitLabelShar();
		InitLabelLives();
		// Needs a main camera to exist, because the crosshair is parented to it.
		InitImageCrossHair();
		InitImageRocketAlarm();
		InitImageMaxHeight();
		InitImageParktronic();

		playersRating.Init(Scale);
		deathmatchRating.Init(Scale);
		saveStatistics.Init(Scale);
		autoAim = new GuiAutoAim(Scale);
		missionObjectHealth.Init(Scale);

		//инициализируем остальные объекты
		messages = new GuiMessages(Scale);
		bulletHoles = new GuiBulletHoles(Scale);

		slideAnalyser.Enabled = true;

		var joystickNames = Input.GetJoystickNames();
		// A game controller counts as connected only when the engine reports at least one joystick
		// name and the first name is not empty.
		JoystickAxis.IsJoystickConnected = !(joystickNames.Length == 0 || String.IsNullOrEmpty(joystickNames[0]));

		// Must follow the creation of bulletHoles above, since it calls Init on it.
		InitHoles();
	}

	private void InitImageMaxHeight()
	{
		// Starts fully transparent; ShowMaxHeight and the pulse in Update raise its alpha.
		InitGuiElement(out imageMaxHeight, new GuiElementInitParameters
		                                   	{
		                                   		TexturePath = "Textures/ggui max height",
		                                   		TextuteColor = new Color(0.5f, 0.5f, 0.5f, 0),
		                                   		Position = new Vector2(-50f, -200f),
		                                   		Align = new Vector2(1, 1)
		                                   	});
	}

	protected override void Update()
	{
		if (Version.IsMobileOs)
		{
			// The two-finger back-camera gesture blocks all three fire flags while it is held.
			IsBackCamera = CheckBackCamera();
			// Calibration runs in every frame that the button reports as pressed.
			if (buttonCalibrate.IsPressed)
			{
				Calibrate();
			}
			// Firing needs calibration and no back-camera view on both branches.
			IsFireBulletPressed = !IsBackCamera && IsCalibrated && buttonFireBullet.IsPressed;
			IsFireRocketPressed = !IsBackCamera && IsCalibrated && buttonFireRocket.IsPressed;
			IsFireAutoAimingRocketPressed = !IsBackCamera && IsCalibrated && buttonFireAutoAimingRocket.IsPressed;
			IsFireIRCMPressed = imageButtonRocketAlarm.IsPressed;
			IsPauseMenuPressed = buttonMenu.IsPressed;

			slideAnalyser.Update();
		}
		else
		{
			IsBackCamera = Input.GetKey(KeyCode.Q);

			// joystickButton is reused for each fire axis; a positive controller value fires just
			// like the named input axis.
			bool joystickButton = JoystickAxis.GetJoystickValue(JoystickAxis.ControlAxises.FireBullet) > 0f;
			IsFireBulletPressed = !IsBackCamera && IsCalibrated && (Input.GetAxis("Bullet") > 0 || joystickButton);

			joystickButton = JoystickAxis.GetJoystickValue(JoystickAxis.ControlAxises.FireRocket) > 0f;
			IsFireRocketPressed = !IsBackCamera && IsCalibrated && (Input.GetAxis("Rocket") > 0 || joystickButton);

			joystickButton = JoystickAxis.GetJoystickValue(JoystickAxis.ControlAxises.FireAutoRocket) > 0f;
			IsFireAutoAimingRocketPressed = !IsBackCamera && IsCalibrated && (Input.GetAxis("AutoRocket") > 0 || joystickButton);

			IsPauseMenuPressed = buttonMenu.IsPressed;

			IsFireIRCMPressed = Input.GetKey(KeyCode.X);
		}

		if(Version.IsAndroid)
		{
			IsPauseMenuPressed = buttonMenu.IsPressed;
		}

		// && binds tighter than ||, so this reads as (camera button exists and is pressed) or C is
		// held. The C key therefore works on builds without the camera button.
		if ((buttonCamera != null) && buttonCamera.IsPressed ||
			Input.GetKey(KeyCode.C))
		{
			if (isCameraRelease)
			{
				IsFirstPersonCamera = !IsFirstPersonCamera;
				isCameraRelease = false;

				if (OnCamera != null)
				{
					OnCamera(this, new EventArgs());
				}
			}
		}
		else
		{
			isCameraRelease = true;
		}	

		playersRating.UpdateEnemyIndicatorsPosition();
		missionObjectHealth.UpdateHealthPosition();
		messages.Update(Time.deltaTime);
		bulletHoles.Update(Time.deltaTime);


		if(rocketAlarmAnimation > 0)
		{
			// Pulse alpha = strength × 0.5 × cos(15t) + 0.25. At the starting strength of 0.5 it
			// swings between 0 and 0.5.
			var alpha = rocketAlarmAnimation*0.5f*Mathf.Cos(Time.time*15f) + 0.25f;
			imageButtonRocketAlarm.SetTextureColor(new Color(0.5f, 0.5f, 0.5f, alpha));

			// Eases the strength toward 0.2 by 1.5 × (strength − 0.2) per second and stops within
			// 0.001 of it, leaving a steady pulse of 0.15 to 0.35 alpha until
			// ShowRocketAlarm(false) zeroes it.
			if(rocketAlarmAnimation - 0.2f > 0.001)
			{
				rocketAlarmAnimation -= (rocketAlarmAnimation - 0.2f)*1.5f*Time.deltaTime;
			}
		}

		if (heightAnimation > 0)
		{
			// Same pulse shape, with factor 0.25 and no decay: with a distance value of 1 the
			// alpha swings between 0 and 0.5, and it stays until the distance or
			// ShowMaxHeight(false) changes it.
			var alpha = heightAnimation*0.25f*Mathf.Cos(Time.time*15f) + 0.25f;
			imageMaxHeight.SetTextureColor(new Color(0.5f, 0.5f, 0.5f, alpha));
		}

		if(parktronicAnimation > 0)
		{
			var alpha = parktronicAnimation * 0.25f * Mathf.Cos(Time.time * 15f) + 0.25f;
			imageParktronic.SetTextureColor(new Color(0.5f, 0.5f, 0.5f, alpha));
		}

		//animation of showing Prompts - Taking damage
		float alphaChannel = 1.0f;
		var compChannels = 0.5f;
		if (HealthAnimation > 0)
		{
			// While HealthAnimation is positive, the icon alpha runs 0.5 − 0.5 × cos(10t), from 0
			// to 1, and zero compChannels turn the icon and text pure red. Otherwise the icon is
			// grey at full alpha and the text white at half alpha. Nothing here decrements
			// HealthAnimation.
			alphaChannel = 1.0f - 0.5f * (Mathf.Cos(Time.time * 10f) + 1.0f);
			compChannels = 0.0f;
		}
		labelHealth.SetTextureColor(new Color(1.0f - compChannels, compChannels, compChannels, alphaChannel));
		labelHealth.SetLabelColor(new Color(1f, compChannels*2, compChannels*2, 0.5f));

		// The target cursor is shown exactly while a GuiTarget is set. MoveToBounds then
		// repositions it through the ref transform, bounded by the screen rectangle captured at
		// init.
		crossHairTargetTransformChildObject.active = !(crossHairTarget == null);
		if (crossHairTarget != null)
		{
			crossHairTarget.Update();
			if (crossHairTargetTransform != null && crossHairTargetTransformChildObject.active)
			{
				crossHairTarget.MoveToBounds(ref crossHairTargetTransform, crosshairScreenSpaceRect);
			}
		}
	}

	/// <summary>
	/// Example on a 1920x1080 screen: a touch counts when y &lt; 270 and |x − 960| &lt; 336. The
	/// loop stops at the second qualifying touch, and any further touches do not matter.
	/// </summary>
	private static bool CheckBackCamera()
	{
		//поиск на экране двух пальцев, которые лежат в нижней четверти экрана 
		//и не дальше 17.5% ширины экрана от центра
		var isBack = false;
		if (Input.touchCount >= 2)
		{
			int ok = 0;
			foreach (var Touch in Input.touches)
			{
				if (Touch.position.y < (Screen.height * 0.25f))
				{
					if (Math.Abs(Touch.position.x - Screen.width * 0.5f) <
						Screen.width * 0.175f)
					{
						ok++;
						if (ok == 2)
						{
							isBack = true;
							break;
						}
					}
				}
			}
		}
		return isBack;
	}

	private void InitButtonChangeRocket()
	{
		// Mobile and other builds use different textures, positions and text colours. The PC
		// layout stacks the three fire buttons at x = -57.5.
		if (Version.IsMobileOs)
		{
			InitGuiElement(out buttonFireAutoAimingRocket, new GuiElementInitParameters
			                                               	{
			                                               		TexturePath = "Textures/ggui rocket v2 unsel",
			                                               		Position = new Vector2(-57.5f, 78.5f),
			                                               		Align = new Vector2(1, 0),
			                                               		FontPath = Font.Gost36,
			                                               		TextAnchor = TextAnchor.MiddleCenter,
			                                               		TextPosition = new Vector2(-57.5f, 56f),
			                                               		TextColor = new Color(0.2f, 0.2f, 0.2f, 0.8f)
			                                               	});
		}
		else
		{
			InitGuiElement(out buttonFireAutoAimingRocket, new GuiElementInitParameters
			                                               	{
			                                               		TexturePath = "Textures/ggui web a rocket",
			                                               		Position = new Vector2(-57.5f, 70f),
			                                               		Align = new Vector2(1, 0),
			                                               		FontPath = Font.Gost36,
			                                               		TextAnchor = TextAnchor.MiddleCenter,
			                                               		TextPosition = new Vector2(-57.5f, 40f),
			                                               		TextColor = new Color(1f, 1f, 1f, 0.7f)
			                                               	});
		}
	}

	public void UpdateMissionObjectHealth(MissionObject missionObject, string text)
	{
		missionObjectHealth.UpdateHealth(missionObject, text);
	}

	public void UpdateRatingTable(List<KeyValuePair<int, RatingRecord>> players)
	{
		playersRating.UpdateRatingTable(players);
	}

	/// <summary>
	/// The Victim game type uses its own enemy indicator update; every other type shares the
	/// default.
	/// </summary>
	public void UpdateEnemyIndicators(List<Helicopter> players)
	{
		switch(Options.GameType)
		{
			case GameType.Victim:
				playersRating.UpdateEnemyIndicatorsVictim(players);
				break;
			default:
				playersRating.UpdateEnemyIndicators(players);
				break;
		}
	}

	public void UpdateAutoAimPosition(Helicopter target, float timer, bool isTaken)
	{
		autoAim.UpdateAutoAimPosition(target, timer, isTaken);
	}

	public void SetShowTeamColors(bool isShow)
	{
		playersRating.IsShowTeams = isShow;
	}

	public void ShowLearningMessage(MessageType type)
	{
		learningMessages.ShowMessage(type);
	}

	/// <summary>
	/// White text with a timer of 5 unless one is given.
	/// </summary>
	public void AddMessage(string message, float timer = 5)
	{
		AddMessage(message, Color.white, timer);
	}

	/// <summary>
	/// Messages added before Start has created the message list are dropped.
	/// </summary>
	public void AddMessage(string message, Color color, float timer = 5)
	{
		if (messages != null)
		{
			messages.AddMessage(message, timer, color);
		}
	}

	public void AddBulletHole(ProjectileType projectileType)
	{
		// Holes are added only when hit effects are enabled in options, each with the value 10.
		if (bulletHoles != null && Options.UseHitEffects)
		{
			bulletHoles.AddHole(projectileType, 10f);
		}
	}

	/// <summary>
	/// No null check here, so this needs Start to have run.
	/// </summary>
	public void ClearAllHoles()
	{
		bulletHoles.ClearHoles();
	}

	private void InitImageCrossHair()
	{
		// The crosshair prefab is loaded from Resources and parented to the main camera 13 units
		// ahead, with its rotation reset.
		var prefab = Resources.Load("Prefabs/ggui pricel");
		crossHairTransform = ((GameObject) Instantiate(prefab)).transform;
		crossHairTransform.parent = Camera.mainCamera.transform;
		crossHairTransform.localPosition = new Vector3(-0.06f, 0.1f, 13f);
		crossHairTransform.localRotation = Quaternion.identity;

		// The children "cursor h", "cursor s", "cursor t", "locked" and "energy" are used without
		// null checks here or later. "bg_alt" and "bg_static" are optional and checked.
		crossHairHeightTransform = crossHairTransform.FindChild("cursor h");
		crossHairSpeedTransform = crossHairTransform.FindChild("cursor s");
		crossHairTargetTransform = crossHairTransform.FindChild("cursor t");
		crossHairTargetTransformChildObject = crossHairTargetTransform.GetChild(0).gameObject;
		crossHairLockedRenderer = crossHairTransform.FindChild("locked").renderer;

		crossHairEnergyMaterial = crossHairTransform.FindChild("energy").GetComponent<MeshRenderer>().material;

		crosshairScreenSpaceRect = new Rect(0, 0, Screen.width, Screen.height);

		crosshairAltTrans = crossHairTransform.FindChild("bg_alt");
		if(crosshairAltTrans != null)
		{
			crossHairAltMaterial = crosshairAltTrans.GetComponent<MeshRenderer>().material;
		}

		var staticSpeedHeight = crossHairTransform.FindChild("bg_static");
		if(staticSpeedHeight != null)
		{
			crossHairAltMaterialHeight = staticSpeedHeight.GetComponent<MeshRenderer>().sharedMaterials[1];
			crossHairAltMaterialSpeed = staticSpeedHeight.GetComponent<MeshRenderer>().sharedMaterials[2];
		}
	}

	public void UpdateEnergyIndicator(float energy)
	{
		if (crossHairEnergyMaterial != null)
		{
			// An energy value of exactly 1 is sent to the shader as 0; for example, 0.5 stays 0.5
			// and 1 becomes 0.
			if(energy == 1)
			{
				energy = 0;
			}
			crossHairEnergyMaterial.SetFloat("_Factor", energy);
		}
	}

	public void UpdateCrossHairTargetLocked(bool isLocked)
	{
		// Only toggles the renderer, and it needs the crosshair built in Start.
		crossHairLockedRenderer.enabled = isLocked;
	}

	public void UpdateCrossHairIndicators(float speed, float height, float absHeight, float absSpeed)
	{
		if (crossHairTransform != null && crossHairSpeedTransform != null)
		{
			// Maps height to a needle angle of 40° at 0 and -40° at 1. Speed maps to 140° at 0 and
			// 220° at 1.
			var zAngle = 40f - 80f*height;
			
			crossHairHeightTransform.localRotation = Quaternion.Euler(0, 0, zAngle);

			zAngle = 140f + 80f * speed;
			crossHairSpeedTransform.localRotation = Quaternion.Euler(0, 0, zAngle);

			if (crosshairAltTrans != null)
			{
				// Rotates bg_alt about its forward axis by minus its current world z angle,
				// cancelling the roll it inherits so it stays level.
				crosshairAltTrans.Rotate(Vector3.forward, -crosshairAltTrans.rotation.eulerAngles.z);
				// The altitude strip scrolls vertically at ten texture units per unit of height.
				crossHairAltMaterial.SetTextureOffset("_MainTex", new Vector2(1, height*10));

				var finalVals = new int[4];
				// Digits are extracted least significant first into a fresh zeroed array, so
				// missing high digits read 0; for example, absHeight 1234.7 becomes 1234 and sets
				// _1st=4, _2nd=3, _3rd=2, _4th=1.
				var temp = (int) absHeight;

				var counter = 0;
				if(crossHairAltMaterialHeight != null)
				{
					while (temp != 0)
					{
						finalVals[counter++] = temp%10;
						temp /= 10;
					}
					crossHairAltMaterialHeight.SetFloat("_1st", finalVals[0]);
					crossHairAltMaterialHeight.SetFloat("_2nd", finalVals[1]);
					crossHairAltMaterialHeight.SetFloat("_3rd", finalVals[2]);
					crossHairAltMaterialHeight.SetFloat("_4th", finalVals[3]);
				}

				if(crossHairAltMaterialSpeed != null)
				{
					temp = (int) absSpeed;
					counter = 0;
					// The array is reused, so the first three slots are cleared before the speed
					// digits are written. Speed shows three digits; for example, 85 gives _1st=5,
					// _2nd=8, _3rd=0.
					finalVals[0] = finalVals[1] = finalVals[2] = 0;
					while (temp != 0)
					{
						finalVals[counter++] = temp%10;
						temp /= 10;
					}
					crossHairAltMaterialSpeed.SetFloat("_1st", finalVals[0]);
					crossHairAltMaterialSpeed.SetFloat("_2nd", finalVals[1]);
					crossHairAltMaterialSpeed.SetFloat("_3rd", finalVals[2]);
				}
			}
		}
	}

	private void InitImageRocketAlarm()
	{
		// Created transparent; ShowRocketAlarm makes it visible and starts the pulse.
		InitGuiElement(out imageButtonRocketAlarm,
					   new GuiElementInitParameters
					    	{
					    		TexturePath = "Textures/ggui alarm",
					    		TextuteColor = new Color(0.5f, 0.5f, 0.5f, 0),
					    		Position = imageRocketAlarmPos,
					    		Align = new Vector2(1, 1)
					    	});
	}

	private void InitImageParktronic()
	{
		// Also transparent at creation; ShowParktronic sets its base alpha, and
		// SetParktronicDistance starts the pulse.
		InitGuiElement(out imageParktronic,
					   new GuiElementInitParameters
					   	{
					   		TexturePath = "Textures/ggui parktronic",
					   		TextuteColor = new Color(0.5f, 0.5f, 0.5f, 0),
					   		Position = imageParktronicPos,
					   		Align = new Vector2(1, 1)
					   	});
	}

	private void InitButtonFireBullet()
	{
		if (Version.IsMobileOs)
		{
			InitGuiElement(out buttonFireBullet, new GuiElementInitParameters
			                                     	{
			                                     		TexturePath = "Textures/ggui gun",
			                                     		Position = new Vector2(-192.5f, 80.5f),
			                                     		Align = new Vector2(1, 0),
			                                     		FontPath = Font.Gost36,
			                                     		TextAnchor = TextAnchor.MiddleCenter,
			                                     		TextPosition = new Vector2(-192.5f, 52f),
			                                     		TextColor = new Color(0.2f, 0.2f, 0.2f, 0.8f)
			                                     	});
		}
		else
		{
			InitGuiElement(out buttonFireBullet, new GuiElementInitParameters
			                                     	{
			                                     		TexturePath = "Textures/ggui web gun",
			                                     		Position = new Vector2(-57.5f, 190f),
			                                     		Align = new Vector2(1, 0),
			                                     		FontPath = Font.Gost36,
			                                     		TextAnchor = TextAnchor.MiddleCenter,
			                                     		TextPosition = new Vector2(-57.5f, 160f),
			                                     		TextColor = new Color(1f, 1f, 1f, 0.7f)
			                                     	});
		}
	}

	private void InitButtonMenu()
	{
		InitGuiElement(out buttonMenu, new GuiElementInitParameters
		                              	{
		                              		TexturePath = "Textures/ggui menu",
		                              		Position = new Vector2(buttonPausePosition, -48.5f),
		                              		Align = new Vector2(1, 1)
		                              	});
	}

	private void InitButtonCamera()
	{
		InitGuiElement(out buttonCamera, new GuiElementInitParameters
		                                 	{
		                                 		TexturePath = "Textures/ggui camera",
		                                 		Position = new Vector2(-412f - buttonPausePosition, -48.5f),
		                                 		Align = new Vector2(1, 1)
		                                 	});
	}

	private void InitButtonCalibrate()
	{
		InitGuiElement(out buttonCalibrate, new GuiElementInitParameters
		                                    	{
		                                    		TexturePath = "Textures/ggui accelerometer",
		                                    		Position = new Vector2(-316f - buttonPausePosition, -48.5f),
		                                    		Align = new Vector2(1, 1)
		                                    	});
	}

	private void InitButtonFireRocket()
	{
		if (Version.IsMobileOs)
		{
			InitGuiElement(out buttonFireRocket, new GuiElementInitParameters
			                                     	{
			                                     		TexturePath = "Textures/ggui rocket v1 sel",
			                                     		Position = new Vector2(-82.5f, 210.5f),
			                                     		Align = new Vector2(1, 0),
			                                     		FontPath = Font.Gost36,
			                                     		TextAnchor = TextAnchor.MiddleCenter,
			                                     		TextPosition = new Vector2(-82.5f, 185f),
			                                     		TextColor = new Color(0.2f, 0.2f, 0.2f, 0.8f)
			                                     	});
		}
		else
		{
			InitGuiElement(out buttonFireRocket, new GuiElementInitParameters
			                                     	{
			                                     		TexturePath = "Textures/ggui web rocket",
			                                     		Position = new Vector2(-57.5f, 130f),
			                                     		Align = new Vector2(1, 0),
			                                     		FontPath = Font.Gost36,
			                                     		TextAnchor = TextAnchor.MiddleCenter,
			                                     		TextPosition = new Vector2(-57.5f, 100f),
			                                     		TextColor = new Color(1f, 1f, 1f, 0.7f)
			                                     	});
		}
	}

	private void InitHoles()
	{
		bulletHoles.Init();
	}

	/// <summary>
	/// Функция инициализации GUI-элементов
	/// </summary>
	/// <typeparam name="T">класс отображаемого GUI-элемента</typeparam>
	/// <param name="element">GUI-элемент (объект)</param>
	/// <param name="initParameters">параметры, используемые при инициализации объекта</param>
	public void InitGuiElement<T>(out T element, GuiElementInitParameters initParameters) where T : GuiElementBase
	{
		string path = null;
		// The prefab is chosen by exact type match; any other T, including a subclass of these,
		// leaves path null.
		if (typeof (T) == typeof (GuiButton))
		{
			path = "GUI/Prefabs/GuiButtonPrefab";
		}
		else if (typeof (T) == typeof (GuiLabel))
		{
			path = "GUI/Prefabs/GuiLabelPrefab";
		}
		else if (typeof (T) == typeof (GuiImage))
		{
			path = "GUI/Prefabs/GuiImagePrefab";
		}
		else if (typeof (T) == typeof (GuiButtonLabel))
		{
			path = "GUI/Prefabs/GuiButtonLabelPrefab";
		}
		else if (typeof (T) == typeof (GuiSlider))
		{
			path = "GUI/Prefabs/GuiSliderPrefab";
		}
		InitGuiElement(out element, initParameters, path);
	}

	/// <summary>
	/// Функция инициализации GUI-элементов
	/// </summary>
	/// <typeparam name="T">класс отображаемого GUI-элемента</typeparam>
	/// <param name="element">GUI-элемент (объект)</param>
	/// <param name="initParameters">параметры, используемые при инициализации объекта</param>
	/// <param name="prefabPath">путь к префабу элемента</param>
	public void InitGuiElement<T>(out T element, GuiElementInitParameters initParameters, string prefabPath)
		where T : GuiElementBase
	{
		// Stamps the current Scale on the parameters, so an element initialised before Start would
		// get Scale 0.
		initParameters.Scale = Scale;
		element = InstantiateComponent<T>(Resources.Load(prefabPath));
		element.Init(initParameters);
	}

	private void InitLabelHealth()
	{
		InitGuiElement(out labelHealth, new GuiElementInitParameters
		                                	{
		                                		TexturePath = "Textures/ggui health",
		                                		TextuteColor = new Color(0.5f, 0.5f, 0.5f, 0.8f),
		                                		Position = new Vector2(28, -28),
		                                		Align = new Vector2(0, 1),
		                                		FontPath = Font.Gost36,
		                                		TextAnchor = TextAnchor.MiddleCenter,
		                                		TextPosition = new Vector2(81, -28),
		                                		TextColor = new Color(1, 1, 1, 0.5f)
		                                	});
	}

	private void InitLabelTimer()
	{
		InitGuiElement(out labelTimer, new GuiElementInitParameters
		                               	{
		                               		TexturePath = "Textures/ggui timer",
		                               		TextuteColor = new Color(0.5f, 0.5f, 0.5f, 0),
		                               		Position = new Vector2(28, -72),
		                               		Align = new Vector2(0, 1),
		                               		FontPath = Font.Gost36,
		                               		TextAnchor = TextAnchor.MiddleLeft,
		                               		TextPosition = new Vector2(50, -74),
		                               		TextColor = new Color(1, 1, 1, 0)
		                               	});
	}

	public void SetTimer(int time)
	{
		// Formats seconds as mm:ss; for example, 125 gives "02:05". Values of 3600 or more are
		// ignored and the previous text stays.
		if (time < 3600)
		{
			labelTimer.Text = string.Format("{0:D2}:{1:D2}", time/60, time%60);
		}
	}

	public void ShowTimer(bool isShow)
	{
		// Visibility is done through alpha only, since the timer is created with transparent text
		// and icon.
		if (isShow)
		{
			labelTimer.SetLabelColor(new Color(1f, 1f, 1f, 0.5f));
			labelTimer.SetTextureColor(new Color(1f, 1f, 1f, 0.8f));
		}
		else
		{
			labelTimer.SetLabelColor(new Color(1f, 1f, 1f, 0));
			labelTimer.SetTextureColor(new Color(1f, 1f, 1f, 0));
		}
	}

	private void InitLabelRing()
	{
		// Ring and "shar" labels are placed at the same position, so they share one slot on
		// screen.
		InitGuiElement(out labelRing, new GuiElementInitParameters
		                              	{
		                              		TexturePath = "Textures/ggui ring",
		                              		TextuteColor = new Color(1, 1, 1, 0),
		                              		Position = new Vector2(28, -112),
		                              		Align = new Vector2(0, 1),
		                              		FontPath = Font.Gost24,
		                              		TextAnchor = TextAnchor.MiddleLeft,
		                              		TextPosition = new Vector2(50, -114),
		                              		TextColor = new Color(1, 1, 1, 0)
		                              	});
	}

	private void InitLabelShar()
	{
		InitGuiElement(out labelShar, new GuiElementInitParameters
		                              	{
		                              		TexturePath = "Textures/ggui shar",
		                              		TextuteColor = new Color(1, 1, 1, 0),
		                              		Position = new Vector2(28, -112),
		                              		Align = new Vector2(0, 1),
		                              		FontPath = Font.Gost24,
		                              		TextAnchor = TextAnchor.MiddleLeft,
		                              		TextPosition = new Vector2(50, -114),
		                              		TextColor = new Color(1, 1, 1, 0)
		                              	});
	}

	public void SetRingText(string ringText)
	{
		labelRing.Text = ringText;
	}

	public void SetSharText(string sharText)
	{
		labelShar.Text = sharText;
	}

	public void ShowRing(bool isShow)
	{
		if (isShow)
		{
			labelRing.SetLabelColor(new Color(1, 1, 1, 0.8f));
			labelRing.SetTextureColor(new Color(1, 1, 1, 0.8f));
		}
		else
		{
			labelRing.SetLabelColor(new Color(1, 1, 1, 0));
			labelRing.SetTextureColor(new Color(1, 1, 1, 0));
		}
	}

	public void ShowShar(bool isShow)
	{
		if (isShow)
		{
			labelShar.SetLabelColor(new Color(1, 1, 1, 0.8f));
			labelShar.SetTextureColor(new Color(1, 1, 1, 0.8f));
		}
		else
		{
			labelShar.SetLabelColor(new Color(1, 1, 1, 0));
			labelShar.SetTextureColor(new Color(1, 1, 1, 0));
		}
	}

	public void ShowRocketAlarm(bool isShow)
	{
		// Unlike the other Show* toggles, this also sets Visible. Showing restarts the pulse
		// strength at 0.5, and hiding zeroes it so Update stops overriding the alpha.
		imageButtonRocketAlarm.Visible = isShow;
		if (isShow)
		{
			imageButtonRocketAlarm.SetTextureColor(new Color(0.5f, 0.5f, 0.5f, 0.5f));
			rocketAlarmAnimation = 0.5f;
		}
		else
		{
			imageButtonRocketAlarm.SetTextureColor(new Color(0.5f, 0.5f, 0.5f, 0));
			rocketAlarmAnimation = 0;
		}
	}

	public void ShowParktronic(bool isShow)
	{
		// Showing only sets the base alpha; the pulse starts only once SetParktronicDistance gives
		// a positive value. Hiding resets it so Update leaves the icon transparent.
		if (isShow)
		{
			imageParktronic.SetTextureColor(new Color(0.5f, 0.5f, 0.5f, 0.5f));
		}
		else
		{
			imageParktronic.SetTextureColor(new Color(0.5f, 0.5f, 0.5f, 0));
			parktronicAnimation = 0;
		}
	}

	public void ShowMaxHeight(bool isShow)
	{
		if (isShow)
		{
			imageMaxHeight.SetTextureColor(new Color(0.5f, 0.5f, 0.5f, 0.5f));
		}
		else
		{
			imageMaxHeight.SetTextureColor(new Color(0.5f, 0.5f, 0.5f, 0));
			heightAnimation = 0;
		}
	}

	public void SetMaxHeightDistance(float distance)
	{
		// The value is used directly as the pulse strength in Update: 0 stops it, and larger
		// values widen the alpha swing.
		heightAnimation = distance;
	}

	public void SetParktronicDistance(float distance)
	{
		parktronicAnimation = distance;
	}

	private void InitLabelLives()
	{
		InitGuiElement(out labelLives, new GuiElementInitParameters
		                               	{
		                               		TexturePath = "Textures/ggui lives",
		                               		TextuteColor = new Color(1, 1, 1, 0),
		                               		Position = new Vector2(38, -72),
		                               		Align = new Vector2(0, 1),
		                               		FontPath = Font.Gost36,
		                               		TextAnchor = TextAnchor.MiddleLeft,
		                               		TextPosition = new Vector2(80, -72),
		                               		TextColor = new Color(1, 1, 1, 0)
		                               	});
	}

	public void SetLivesText(string livesText)
	{
		labelLives.Text = livesText;
	}

	public void ShowLives(bool isShow, bool secondLine = false)
	{
		// Moving to the second line at y = -122 is one-way: a later call with secondLine false
		// does not move the label back.
		if (secondLine)
		{
			labelLives.SetElementPosition(new Vector2(38, -122), new Vector2(0, 1), Scale);
			labelLives.SetLabelPosition(new Vector2(80, -122), new Vector2(0, 1), Scale);
		}
		if (isShow)
		{
			labelLives.SetLabelColor(new Color(1, 1, 1, 0.8f));
			labelLives.SetTextureColor(new Color(1, 1, 1, 0.8f));
		}
		else
		{
			labelLives.SetLabelColor(new Color(1, 1, 1, 0));
			labelLives.SetTextureColor(new Color(1, 1, 1, 0));
		}
	}

	private void ShowFps()
	{
		var frameFps = 0f;

		// Sums 1 / smoothDeltaTime each frame. Once more than 0.3 seconds have passed, it
		// averages, resets the window and writes, for example, "100 60" (health, then fps) into
		// the health label; other frames leave the text unchanged.
		fpsTimer += Time.deltaTime;
		if (fpsTimer > 0.3f)
		{
			fpsTimer = 0f;
			frameFps = (int) (fpses/fpsesCount);
			fpses = 0;
			fpsesCount = 0;
		}
		else
		{
			fpsesCount++;
			fpses += 1/Time.smoothDeltaTime;
		}

		if (frameFps > 0)
		{
			labelHealth.Text = Health + " " + frameFps;
		}
	}

	public void HideDeathmatchRatings()
	{
		deathmatchRating.DisableRatings();
	}

	public void SetDeathmatchRatings(int selfRating, int enemyRating, bool isFrags = false)
	{
		deathmatchRating.SetRatings(selfRating, enemyRating, isFrags);
	}

	public void HideSaveStatistics()
	{
		saveStatistics.DisableSaveStatistics();
	}

	public void SetSaveStatistics(int inFire, int inHelicopter, int saved)
	{
		saveStatistics.SetSaveStatistics(inFire, inHelicopter, saved);
	}

	public void ShowSaveSlider(bool isShow)
	{
		saveStatistics.ShowSaveSlider(isShow);
	}

	public void SetSaveSlider(float slider)
	{
		saveStatistics.SetSaveSlider(slider);
	}

	public void AddSlideEvent(SlideDirection slideDirection, EventHandler handler)
	{
		// Unknown directions are ignored, and any exception is logged rather than thrown.
		try
		{
			switch (slideDirection)
			{
				case SlideDirection.Down:
					slideAnalyser.SlideDown += handler;
					break;
				case SlideDirection.Up:
					slideAnalyser.SlideUp += handler;
					break;
				case SlideDirection.Left:
					slideAnalyser.SlideLeft += handler;
					break;
				case SlideDirection.Right:
					slideAnalyser.SlideRight += handler;
					break;
				default:
					break;
			}
		}
		catch (Exception e)
		{
			Debug.Log("cannot \"AddSlideEvent()\": " + e.Message);
		}
	}

	public void RemoveSlideEvent(SlideDirection slideDirection, EventHandler handler)
	{
		// The mirror of AddSlideEvent: it detaches the handler from the matching swipe event and
		// also logs rather than throws.
		try
		{
			switch (slideDirection)
			{
				case SlideDirection.Down:
					slideAnalyser.SlideDown -= handler;
					break;
					
				case SlideDirection.Up:
					slideAnalyser.SlideUp -= handler;
					break;
					
				case SlideDirection.Left:
					slideAnalyser.SlideLeft -= handler;
					break;
					
				case SlideDirection.Right:
					slideAnalyser.SlideRight -= handler;
					break;
					
				default:
					break;
			}
		}
		catch (Exception e)
		{
			Debug.Log("cannot \"RemoveSlideEvent()\": " + e.Message);
		}
	}

	/// <summary>
	/// Directions accepted by AddSlideEvent and RemoveSlideEvent, each mapped to one swipe event of
	/// the analyser.
	/// </summary>
	public enum SlideDirection
	{
		Up,
		Down,
		Left,
		Right
	}
}
