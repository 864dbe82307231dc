/*
 * Turns left-mouse input into button events for a UI element. Each frame Update tests the pointer
 * against a rectangle centred on the transform and sized at Start, then calls virtual hooks (down,
 * enter, hold, exit, up, clicked) and swaps the RawImage texture to match. Subclasses override the
 * hooks they need. A small per-instance state machine (selected, was-selected, press counter,
 * inside flag) plus one static flag shared by all buttons decides which hooks fire. Start must run
 * before Update because it caches the size, the textures and the RectTransform.
 */
using UnityEngine;
using UnityEngine.UI;

public class AkButtonListener : MonoBehaviour
{
	/// <summary>
	/// Shown while pressed: Start copies it into the enter, down and hold slots, and when it is
	/// null those states keep the current texture.
	/// </summary>
	public Texture heldTexture;
	Texture buttonEnter;
	Texture buttonDown;
	Texture buttonHold;
	Texture buttonClicked;
	Texture buttonUp;
	Texture buttonExit;

	/// <summary>
	/// World-space size cached once in Start as sizeDelta times localScale, so later scale tweens
	/// do not change the hit area; for example, sizeDelta 200×100 at scale 0.5 gives a 100×50
	/// rectangle.
	/// </summary>
	private float ActualHeight;
	private float ActualWidth;
	private float ActualX;
	private float ActualY;
	private int heldStatus;
	private static int globalHeldStatus;

	private int isRecting;
	private int isSelected;
	private int wasSelected;
	private int mouseStatus;
	/// <summary>
	/// Position saved when the button becomes selected; Update drops the press if the button has
	/// since moved more than 2 units from it.
	/// </summary>
	Vector3 PositionBackUp;

	/// <summary>
	/// Shared by every instance: it is set when a press lands inside any button and cleared on
	/// release, and it gates the enter check.
	/// </summary>
	private static int isSomeoneSelected;
	/// <summary>
	/// 0 = idle, 1 = pressed but not yet selected, 2 = selection taken; selection only starts from
	/// 1, so one press selects at most once.
	/// </summary>
	private int isButtonPressed;
	public ZoomType zoomType;
	protected Vector3 ActualScale;
	protected RectTransform rectTransform;

	public bool scaleOnHold = true;
	private float ConstantPercentage = 5.5f;
	private RawImage imageComponent;

	public enum ZoomType
	{
		zoomOut,
		zoomIn,
		none

	}

	void Awake()
	{
		OnAwake();
	}

	// Use this for initialization
	void Start()
	{

		// The image's starting texture becomes the up, clicked and exit look, but only if a
		// RawImage with a texture exists.
		imageComponent = transform.GetComponent(typeof(RawImage)) as RawImage;


		if (imageComponent != null && imageComponent.texture != null)
		{

			buttonUp = imageComponent.texture;
			buttonClicked = buttonUp;
			buttonExit = buttonUp;
		}

		if (heldTexture != null)
		{
			buttonEnter = heldTexture;
			buttonDown = heldTexture;
			buttonHold = heldTexture;
		}

		heldStatus = 0;
		globalHeldStatus = 0;

		isSelected = 0;
		isSomeoneSelected = 0;
		mouseStatus = 0;

		// ActualScale is captured here, before OnStart runs, so subclasses can restore it.
		rectTransform = transform as RectTransform;

		ActualScale = rectTransform.localScale;
		ActualWidth = rectTransform.sizeDelta.x*ActualScale.x;
		ActualHeight = rectTransform.sizeDelta.y* ActualScale.y;

		ActualX = rectTransform.position.x;

		ActualY = rectTransform.position.y;

		OnStart();
	}



	// Update is called once per frame
	void Update()
	{
		// The half-size offsets centre the rectangle on the current position; for example,
		// position (400,300) and size 100×50 give x 350–450 and y 275–325.
		Rect r = new Rect(transform.position.x - (ActualWidth / 2), transform.position.y - (ActualHeight / 2), ActualWidth, ActualHeight);
		Vector2 p = new Vector2(0, 0);

		isRecting = 0;
		p = Input.mousePosition;

		// Keeps the inside flag on while selected, so the enter branch below cannot fire for a
		// button that is already held.
		if (isSelected == 1)
		{

			isRecting = 1;
		}

		if (Input.GetMouseButtonDown(0))
		{
		
			mouseStatus = 1;

			if (r.Contains(new Vector2(p.x, p.y)))
			{

				isRecting = 1;
				isSomeoneSelected = 1;

				// We are hovering this button, we are held, and we were not held before
				OnButtonDown();

				if (buttonDown != null)
				{

					imageComponent.texture = buttonDown;
			
				}

					if (isButtonPressed == 0)
					{
						isButtonPressed = 1;
					}
			}
			}

			// If mouse button is up, we can EXIT, MOUSEUP, and we cannot be held.
			if (Input.GetMouseButtonUp(0))
			{
				// Release is handled before the selection logic below, so the press ends in the
				// same frame.
				isButtonPressed = 0;
				mouseStatus = 0;

				// If we are selected, we must fire MOUSE UP
				if (wasSelected == 1)
				{
					OnButtonUp();
				wasSelected = 0;
				if ((buttonUp != null))
				{

					imageComponent.texture = buttonUp;

				}
				
				}

				// We are hovering this button and we are being clicked
				if (r.Contains(new Vector2(p.x, p.y)))
				{
				// Clearing isSelected here keeps the exit branch below from also firing in the
				// frame of a click.
				isSelected = 0;
				isRecting = 0;
				OnButtonClicked();
					if ((buttonClicked != null))
					{

						imageComponent.texture = buttonClicked;

					}

				

				}

				isSomeoneSelected = 0;
			}




		// Enter and leave tracking while the mouse is held: entering the rectangle fires enter
		// once, and leaving only clears the flag so a later re-entry can fire it again.
		if (mouseStatus == 1 && isSomeoneSelected == 1)
		{
			if (r.Contains(new Vector2(p.x, p.y)) && isRecting == 0)
			{
				isRecting = 1;
				OnButtonEnter();
				if ((buttonEnter != null))
				{
					imageComponent.texture = buttonEnter;
				}

			}

			if (!r.Contains(new Vector2(p.x, p.y)) && isRecting == 1)
			{

				isRecting = 0;
			}

		}

		// Moving more than 2 units away cancels the inside flag, which sends the code below into
		// the exit branch.
		if (wasSelected == 1)
		{
			if (Vector3.Distance(PositionBackUp, rectTransform.position) > 2f)
            {
				isRecting = 0;
			}
		}
			// Selection is taken only on a frame where the counter is 1, and the counter then
			// moves to 2; on any later frame where this test fails while the button is selected,
			// exit runs.
			if (isRecting == 1 && isButtonPressed == 1)
			{
				isButtonPressed = 2;
				if (isSelected == 0)
				{
					isSelected = 1;
					wasSelected = 1;
					PositionBackUp = rectTransform.position;

				}

			}
			else if (isSelected == 1)
			{
				isSelected = 0;
			if (scaleOnHold) {
				}
				
			
				OnButtonExit();
				if ((buttonExit != null))
				{
					imageComponent.texture = buttonExit;

				}
			}

		

			if (isSelected == 1)
			{
				OnButtonHold();
				if ((buttonHold != null))
				{
					imageComponent.texture = buttonHold;

				}

			}

		OnUpdate();



	}


	/// <summary>
	/// Empty hooks for subclasses; OnAwake runs from Awake and OnStart runs at the end of Start.
	/// </summary>
	public virtual void OnAwake()
	{


	}

	public virtual void OnStart()
	{


	}

	public virtual void OnUpdate()
	{


	}

	public virtual void OnButtonEnter()
	{


	}

	public virtual void OnButtonDown()
	{


	}


	public virtual void OnButtonHold()
	{


	}

	public virtual void OnButtonClicked()
	{


	}

	public virtual void OnButtonUp()
	{


	}

	public virtual void OnButtonExit()
	{


	}
}
