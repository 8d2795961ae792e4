/*
 * Wraps a Unity IMGUI scroll view with touch dragging and inertia for menu lists. BeginSlider
 * sizes the visible and content rectangles and opens the scroll view, so it must be paired with
 * EndSlider inside the same OnGUI pass, with the content drawn between them. Update runs each
 * frame: a single finger inside the visible area drags the content, and after release the content
 * coasts while its speed decays. Every position change, from touch, setters or the Move methods,
 * is clamped by FixScrollPosition to the range from 0 to content size minus visible size.
 */
using UnityEngine;

public class GuiMenuSlider
{
	private const float InertiaDuration = 0.75f;

	private Rect containerRect;

	private bool isMoving;

	private bool isTouched;

	private float maxScrollSpeedX;

	private float maxScrollSpeedY;

	private ScaleType scaleTypeOfVisibleRect;

	private Vector2 scrollPosition;

	private GuiMenuSliderType sliderType;

	private Vector2 tempVector2ForCalculatingSqrt;

	private float timeTouchPhaseEnded;

	private Rect visibleRect;

	private Vector2 scrollPositionTouchStart;

	private Vector2 scrollPositionSliderStart;

	private Vector2 scrollSpeed;

	public Rect VisibleRect
	{
		get
		{
			return visibleRect;
		}
	}

	public bool IsMoving
	{
		get
		{
			return isMoving;
		}
	}

	public bool IsOnTheBottomEdge
	{
		get
		{
			// True once the vertical scroll reaches its largest allowed value.
			return scrollPosition.y >= containerRect.height - visibleRect.height;
		}
	}

	public bool IsOnTheLeftEdge
	{
		get
		{
			return scrollPosition.x == 0f;
		}
	}

	public bool IsOnTheRightEdge
	{
		get
		{
			return scrollPosition.x >= containerRect.width - visibleRect.width;
		}
	}

	public bool IsOnTheUpperEdge
	{
		get
		{
			return scrollPosition.y == 0f;
		}
	}

	public bool IsTouched
	{
		get
		{
			return isTouched;
		}
	}

	public int MaxScrollPositionY
	{
		get
		{
			// Truncated to int. For example, content 900 high in a 600-high view gives 300, and it
			// is negative when the content is shorter than the view.
			return (int)(containerRect.height - visibleRect.height);
		}
	}

	public Vector2 ScrollPosition
	{
		get
		{
			return scrollPosition;
		}
		set
		{
			scrollPosition = value;
			FixScrollPosition();
		}
	}

	public int ScrollPositionX
	{
		get
		{
			return (int)scrollPosition.x;
		}
		set
		{
			scrollPosition.x = value;
			FixScrollPosition();
		}
	}

	public int ScrollPositionXNotScaled
	{
		get
		{
			// Divides the scaled position back to layout units, using the horizontal multiplier
			// for ScalePositionAndWidth and the size multiplier otherwise. For example, 300 / 1.5
			// gives 200.
			return (int)(scrollPosition.x / ((scaleTypeOfVisibleRect == ScaleType.ScalePositionAndWidth || scaleTypeOfVisibleRect == ScaleType.ScalePositionAndWidth) ? DeviceMultipliers.HorizontalMultiplier : DeviceMultipliers.SizeMultiplier));
		}
		set
		{
			MoveToHorizontalPosition(value);
		}
	}

	public int ScrollPositionY
	{
		get
		{
			return (int)scrollPosition.y;
		}
		set
		{
			scrollPosition.y = value;
			FixScrollPosition();
		}
	}

	public int VisibleScrollPositionYMax
	{
		get
		{
			return (int)(scrollPosition.y + visibleRect.height);
		}
	}

	public int VisibleScrollPositionYMin
	{
		get
		{
			return (int)scrollPosition.y;
		}
	}

	public void BeginSlider(int left, int top, int visibleWidth, int visibleHeight, int visibleLeftFromNotScaleX, int visibleTopFromNotScaleY, int leftOffset, int topOffset, int width, int height, GuiMenuSliderType type = GuiMenuSliderType.Vertical, ScaleType scaleTypeOfVisibleRect = ScaleType.ScalePosition, ScaleType scaleTypeOfContentRect = ScaleType.ScalePosition)
	{
		sliderType = type;
		this.scaleTypeOfVisibleRect = scaleTypeOfVisibleRect;
		visibleRect = new Rect(RectHelper.CreateScaledRect(scaleTypeOfVisibleRect, left, top, visibleWidth, visibleHeight, visibleLeftFromNotScaleX, visibleTopFromNotScaleY));
		containerRect = new Rect(RectHelper.CreateScaledRect(scaleTypeOfContentRect, leftOffset, topOffset, width, height, 0, 0));
		// BeginScrollView returns the position after IMGUI's own scrolling, so the field is
		// refreshed every pass.
		scrollPosition = GUI.BeginScrollView(visibleRect, scrollPosition, containerRect);
	}

	public void DrawVerticalScrollBar(int left, int top, int height, int leftNotScaleFrom, int topNotScaleFrom)
	{
		// Skipped when nothing can scroll, which also prevents dividing by zero below.
		if (MaxScrollPositionY > 0)
		{
			Texture texture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuUpgradeLineBack"];
			Rect position = RectHelper.CreateScaledRect(scaleTypeOfVisibleRect, left, top, 5, height, leftNotScaleFrom, topNotScaleFrom);
			GUI.DrawTexture(position, texture);
			texture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuScrollHint"];
			// The thumb moves in proportion to the scroll. For example, height 200 and a 40-high
			// hint give 160 of travel, and scroll 150 of 300 puts the thumb at 80. Multiplying
			// before dividing keeps integer math from truncating to 0.
			int thumbTravel = height - texture.height;
			int thumbOffset = thumbTravel * ScrollPositionY / MaxScrollPositionY;
			position = RectHelper.CreateScaledRect(scaleTypeOfVisibleRect, left, top + thumbOffset, texture.width, texture.height, leftNotScaleFrom, topNotScaleFrom);
			GUI.DrawTexture(position, texture);
		}
	}

	public void EndSlider()
	{
		GUI.EndScrollView();
	}

	public void Reset()
	{
		// Each setter clamps on its own.
		ScrollPositionX = 0;
		ScrollPositionY = 0;
	}

	public bool IsTouchInSlider(Touch touch)
	{
		return IsTouchInRect(touch, visibleRect);
	}

	public bool IsVisibleLocation(int unscaledTop, bool scaleLinearNotVertical = true)
	{
		// Scales the layout value, then tests it inclusively against the visible band. For
		// example, 400 * 1.5 = 600 lies within 500 to 1100.
		unscaledTop = (int)((float)unscaledTop * (scaleLinearNotVertical ? DeviceMultipliers.SizeMultiplier : DeviceMultipliers.VerticalMultiplier));
		return unscaledTop >= VisibleScrollPositionYMin && unscaledTop <= VisibleScrollPositionYMax;
	}

	public void MoveHorizontal(int delta)
	{
		scrollPosition.x += delta;
		FixScrollPosition();
	}

	public void MoveVertical(int delta)
	{
		scrollPosition.y += delta;
		FixScrollPosition();
	}

	private void MoveToHorizontalPosition(int newHorizontalPosition)
	{
		scrollPosition.x = newHorizontalPosition * ((scaleTypeOfVisibleRect == ScaleType.ScalePositionAndWidth || scaleTypeOfVisibleRect == ScaleType.ScalePositionAndWidth) ? DeviceMultipliers.HorizontalMultiplier : DeviceMultipliers.SizeMultiplier);
		FixScrollPosition();
	}

	public void Update()
	{
		isTouched = true;
		int touchCount = Input.touchCount;
		// Only a single finger drags. With two or more fingers there is no drag or coasting, but
		// the position is still clamped.
		if (touchCount == 1)
		{
			isMoving = false;
			Touch touch = Input.GetTouch(0);
			if (IsTouchInRect(touch, visibleRect))
			{
				if (touch.phase == TouchPhase.Began)
				{
					// Stores the anchors for the drag: the finger's start and the scroll position
					// at that moment.
					scrollPositionTouchStart = touch.position;
					scrollPositionSliderStart = scrollPosition;
					scrollSpeed = Vector2.zero;
				}
				if (touch.phase == TouchPhase.Moved)
				{
					isMoving = true;
					Vector2 vector = scrollPosition;
					// Horizontal scroll moves opposite to the finger. Vertical scroll adds the
					// finger's change because touch y grows upward while GUI y grows downward; a
					// finger moving 50 pixels up scrolls y by +50.
					scrollPosition.x = scrollPositionSliderStart.x - (touch.position.x - scrollPositionTouchStart.x);
					scrollPosition.y = scrollPositionSliderStart.y + (touch.position.y - scrollPositionTouchStart.y);
					// Averages the previous speed with this frame's velocity to smooth the fling
					// speed.
					scrollSpeed = (scrollSpeed + (scrollPosition - vector) / Time.deltaTime) * 0.5f;
					timeTouchPhaseEnded = Time.time;
				}
			}
		}
		if (touchCount == 0)
		{
			isTouched = false;
			isMoving = false;
			if (scrollSpeed != Vector2.zero)
			{
				// Coasting multiplies the speed by (1 - 3 * deltaTime) each frame, for example
				// 0.94 at 0.02 s, and stops once the speed falls below 0.01.
				scrollPosition += scrollSpeed * Time.deltaTime;
				scrollSpeed = scrollSpeed * (1f - 3f * Time.deltaTime);
				if (scrollSpeed.magnitude < 0.01)
				{
					scrollSpeed = Vector2.zero;
				}
			}
		}
		FixScrollPosition();
	}

	private static bool IsTouchInRect(Touch touch, Rect rect)
	{
		return RectHelper.IsTouchInRect(touch, rect);
	}

	private void FixScrollPosition()
	{
		// X is clamped at the lower bound first and then at the upper bound, and y the same way.
		// When the content is smaller than the view, the upper clamp wins and leaves a negative
		// position.
		if (scrollPosition.x < 0f)
		{
			scrollPosition.x = 0f;
		}
		if (scrollPosition.x > containerRect.width - visibleRect.width)
		{
			scrollPosition.x = containerRect.width - visibleRect.width;
		}
		if (scrollPosition.y < 0f)
		{
			scrollPosition.y = 0f;
		}
		if (scrollPosition.y > containerRect.height - visibleRect.height)
		{
			scrollPosition.y = containerRect.height - visibleRect.height;
		}
	}
}
