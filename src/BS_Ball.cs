/*
 * Drives a ball on a grid by turning one of eight direction flags into an input vector for the
 * attached GridtoMove each frame. Move sets a single flag or stop. Update maps the first set flag
 * to a vector, applies speed and a fall-out death check, and in a middle region sometimes adds a
 * straight sideways flag. The start position and base speed are static, so every instance and
 * every reset shares them.
 */
using UnityEngine;

public class BS_Ball : MonoBehaviour {
	public enum _MoveDirection{isright,isleft,isup,isdown,isleftUp,isrightUp,isLeftDown,isrightDown,isStop};
	GridtoMove _MoveBall;
	public bool isright,isleft,isup,isdown,isleftUp,isrightUp,isLeftDown,isrightDown,isStop,isdeath;
	/// <summary>
	/// Static, so every BS_Ball shares one start point, and the last Start to run sets it.
	/// </summary>
	public static Vector2 posStart;
	/// <summary>
	/// Base speed shared by all instances. SetOnStart(float) adds to it cumulatively: a base of 5
	/// and two calls with 1 give 7.
	/// </summary>
	public static float _RealSpeed;
	public bool speedUp;
	public float counttimeRandomMovex;
	public float timeRandomMovex = 10F;
	// Use this for initialization
	void Start () {
		isdeath = false;
		isrightUp = isrightDown = isup = isdown = isleftUp = isLeftDown = isleft = isStop = false;
		_MoveBall = GetComponent<GridtoMove> ();
		_MoveBall.input = Vector2.zero;
		posStart = transform.position;
		_RealSpeed = _MoveBall.moveSpeed;
	}

	public void SetOnStart()
	{
		isdeath = false;
		isrightUp = isrightDown = isup = isdown = isleftUp = isLeftDown = isleft = isStop = false;
		_MoveBall = GetComponent<GridtoMove> ();
		_MoveBall.input = Vector2.zero;
		_MoveBall.isMoving = false;
		transform.position = posStart;
	}
	public void SetOnStart(float sp)
	{
		isdeath = false;
		isrightUp = isrightDown = isup = isdown = isleftUp = isLeftDown = isleft = isStop = false;
		_MoveBall = GetComponent<GridtoMove> ();
		_RealSpeed += sp;
		_MoveBall.moveSpeed =_RealSpeed;
		_MoveBall.input = Vector2.zero;
		_MoveBall.isMoving = false;
		transform.position = posStart;
	}
	public void InputBall(Vector2 input)
	{
		_MoveBall.input = input;
	}
	// Update is called once per frame
	void Update () {
		// Flags are tested in a fixed order and the first set one wins. With several flags on,
		// isright beats isleft, and straight directions beat diagonals.
		if (!isStop) {
			_MoveBall.input = Vector2.zero;
			if (isright) {
				_MoveBall.input = new Vector2 (1, 0);
			} else if (isleft) {
				_MoveBall.input = new Vector2 (-1, 0);
			} else if (isup) {
				_MoveBall.input = new Vector2 (0, 1);
			} else if (isdown) {
				_MoveBall.input = new Vector2 (0, -1);
			} else if (isleftUp) {
				_MoveBall.input = new Vector2 (-1, 1);
			} else if (isrightUp) {
				_MoveBall.input = new Vector2 (1, 1);
			} else if (isLeftDown) {
				_MoveBall.input = new Vector2 (-1, -1);
			} else if (isrightDown) {
				_MoveBall.input = new Vector2 (1, -1);
			} 
			// Falling below y = -2 marks death, and input is zeroed from the next frame.
			if (transform.position.y < -2f) {
				isdeath = true;
				isStop = true;
			}
			// Speed is rewritten on every frame that is not stopped, so a value set through
			// SetSpeed lasts only while isStop is true.
			if (speedUp) {
				_MoveBall.moveSpeed = 30F;
			} else {
				_MoveBall.moveSpeed = _RealSpeed;
			}
		} else {
			_MoveBall.input = Vector2.zero;
		}
		if (transform.position.x > 2.0f) {
			if (transform.position.x < 8f){
				if(transform.position.y <19.00f)
				{
					if (transform.position.y > 1.0f) {
						// The timer runs only inside the box 2 < x < 8, 1 < y < 19, and keeps its
						// value outside it.
						if (counttimeRandomMovex > timeRandomMovex) {
							int a = Random.Range (0, 2);
							if (a == 0) {
								if (isleftUp) {
									isleftUp = false;
									// isleft is checked before isleftUp in the chain above, so
									// from the next frame the ball moves straight left while
									// isleftUp stays set.
									isleft = true;
									isleftUp = true;
								} else if (isLeftDown) {
									isLeftDown = false;
									isleft = true;
									isLeftDown = true;
								}
							} else {
								if (isrightUp) {
									isrightUp = false;
									isright = true;
									isrightUp = true;
								
								} else if (isrightDown) {
									isrightDown = false;
									isright = true;
									isrightDown = true;
								}
							} 

							counttimeRandomMovex = 0f;
						}
						counttimeRandomMovex += Time.deltaTime;
					}
				}
			}
		}

	}
	public void OnDisable()
	{
		transform.position = posStart;
	}
	public void Move(_MoveDirection _Direction)
	{
		// Clears all nine movement flags first so that only the chosen direction or stop is
		// active. isdeath is left untouched.
		isrightUp = isright = isup = isdown = isleftUp = isLeftDown = isleft = isrightDown = isStop = false;
		switch(_Direction)
		{
		case _MoveDirection.isup:
			isup = true;
			break;
		case _MoveDirection.isdown:
			isdown = true;
			break;
		case _MoveDirection.isleft:
			isleft = true;
			break;
		case _MoveDirection.isright:
			isright = true;
			break;
		case _MoveDirection.isleftUp:
			isleftUp = true;
			break;
		case _MoveDirection.isLeftDown:
			isLeftDown = true;
			break;
		case _MoveDirection.isrightUp:
			isrightUp = true;
			break;
		case _MoveDirection.isrightDown:
			isrightDown = true;
			break;
		case _MoveDirection.isStop:
			isStop = true;
			break;
		}
	}
	public void SetSpeed(float speed)
	{
		_MoveBall.moveSpeed += speed;
	}
}
