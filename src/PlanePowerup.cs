/*
 * Runs a clickable plane powerup that flies across the screen and pays out money when clicked.
 * SetRandomPosition picks a start edge, a start point and an end point in the opposite half of the
 * screen, and tilts and flips the sprite to match. WaitToHide then moves the plane toward that end
 * point each frame, at the speed chosen by SetIsFastPlane. After a click, a plane that is one of
 * many is hidden, while a single plane calls PrepareNext instead. When a flight ends, the plane is
 * hidden, and a single plane also calls PrepareNext.
 */
using System.Collections;
using UnityEngine;

public class PlanePowerup : DefaultPowerup {
	public bool isOneOfManyPlanes;
	public const int minBonusMultiplier = 2;
	public const int maxBonusMultiplier = 15;
	
	[SerializeField]
	private int _bonusMultiplier;

	[SerializeField]
	private bool _isFastPlane;
	
	public const float chancesForNotSuperPlaneInManyPlanes = 0.75f;

	/// <summary>
	/// Written by SetRandomPosition and read by WaitToHide; until it is set it is the zero vector.
	/// </summary>
	private Vector3 pointEndPosition;
	
	private float SPEED;

	private const float SLOW_SPEED = 5f;

	private const float FAST_SPEED = 10f;

	private void Awake() {
		// Applies the serialized flag so SPEED and powerupName are set before any flight; without
		// it SPEED stays 0 and WaitToHide never reaches its end point.
		SetIsFastPlane(_isFastPlane);
	}
	
	protected override void OnActivateBonus() {
		long currentTotalPrice = Singleton<Production>.Instance.currentlyManufacturedCar.MaxPrice();
		// Payout is the car's max price times the bonus multiplier times the combo multiplier, and
		// Convert.ToInt64 rounds any fractional product. Example: price 100, multiplier 3, combo
		// 1.5 gives 450.
		long moneyAmount = System.Convert.ToInt64(currentTotalPrice * _bonusMultiplier * Singleton<Combo>.Instance.GetMultiplier());

		if (_isFastPlane) {
			// Only fast planes get the SuperPlaneMoney upgrade factor, applied on top of the
			// combo.
			moneyAmount = System.Convert.ToInt64(moneyAmount * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.SuperPlaneMoney, false, false));
		}
		
		Player.AddMoney(moneyAmount, 0f);
		Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(moneyAmount,
			PositionsConverter.GetMousePosition(), CurrencyAnimType.Money, CanvasType.BelowUI);

		if (isOneOfManyPlanes) {
			Hide();
		}
		else {
			PrepareNext();
		}

		Singleton<Sounds>.Instance.PlaySound(SoundName.PowerUp);
	}

	public void SetBonusMultiplier(int multiplier) {
		_bonusMultiplier = multiplier;
	}

    public void OnClick() {
        OnActivateBonus();
    }

    public void SetIsFastPlane(bool isFastPlane) {
		this._isFastPlane = isFastPlane;
		powerupName = _isFastPlane ? "Fast plane" : "Plane";
		SPEED = _isFastPlane ? FAST_SPEED : SLOW_SPEED;
	}

    protected override void SetRandomPosition()
    {
        // Integer Random.Range excludes its upper bound, so this draws 1, 2 or 3, and 1 is then
        // remapped to 0.
        int randomCornerNumber = UnityEngine.Random.Range(1, 4);
        randomCornerNumber = randomCornerNumber == 1 ? 0 : randomCornerNumber;

        const float planeEndX = -11f; 
        const float planeStartX = 11f;
        float x; float y;
        float pointEndX; float pointEndY;

        const float screenMaxYAxis = 7f; 
        const float screenMinAndMaxXAxis = -8f;
        
        // Left-edge start, ending in the other vertical half. Example: y = -2 gives (7 + 2) / 15 =
        // 0.6, so the end y is drawn in [0, 7).
        if (randomCornerNumber == 0)
        {
            x = planeEndX;
            y = UnityEngine.Random.Range(screenMinAndMaxXAxis, screenMaxYAxis);
            pointEndX = planeStartX;

            if ((screenMaxYAxis - y) / (screenMaxYAxis - screenMinAndMaxXAxis) >= 0.5)
            {
                pointEndY = UnityEngine.Random.Range(0, screenMaxYAxis);
            }
            else
            {
                pointEndY = UnityEngine.Random.Range(screenMinAndMaxXAxis, 0);
            }

            ResetFlip();
            RotateHorizontally(y, pointEndY);
        }
        else if (randomCornerNumber == 1)
        {
            x = UnityEngine.Random.Range(planeEndX, planeStartX);
            y = screenMaxYAxis;
            pointEndY = screenMinAndMaxXAxis;
            if ((planeStartX - x) / (planeStartX - planeEndX) >= 0.5)
            {
                pointEndX = UnityEngine.Random.Range(0, planeStartX);
            }
            else
            {
                pointEndX = UnityEngine.Random.Range(planeEndX, 0);
            }
        } 
        else if (randomCornerNumber == 2)
        {
            x = planeStartX;
            y = UnityEngine.Random.Range(screenMinAndMaxXAxis, screenMaxYAxis);
            pointEndX = planeEndX;
            if ((screenMaxYAxis - y) / (screenMaxYAxis - screenMinAndMaxXAxis) >= 0.5)
            {
                pointEndY = UnityEngine.Random.Range(0, screenMaxYAxis);
            }
            else
            {
                pointEndY = UnityEngine.Random.Range(screenMinAndMaxXAxis, 0);
            }

            // Mirrors the left-edge case, so the sprite is flipped and opposite reverses the tilt
            // signs.
            FlipHorizontally();
            RotateHorizontally(y, pointEndY, true);
        }
        else
        {
            x = UnityEngine.Random.Range(planeEndX, planeStartX);
            y = screenMinAndMaxXAxis;
            pointEndY = screenMaxYAxis;
            // An x at or left of 0 gives a ratio of at least 0.5, so the plane ends in the right
            // half unflipped; otherwise it ends in the left half flipped.
            if ((planeStartX - x) / (planeStartX - planeEndX) >= 0.5)
            {
                pointEndX = UnityEngine.Random.Range(0, planeStartX);
                ResetFlip();
            }
            else
            {
                pointEndX = UnityEngine.Random.Range(planeEndX, 0);
                FlipHorizontally();
            }

            RotateVertically(x, pointEndX);
        }

        transform.position = new Vector3(x, y);
        pointEndPosition = new Vector3(pointEndX, pointEndY);
    }

    void ResetFlip() {
        SpriteRenderer renderer = animation.GetComponent<SpriteRenderer>();
        renderer.flipX = false;
        renderer.flipY = false;
    }

    void FlipHorizontally() {
        SpriteRenderer renderer = animation.GetComponent<SpriteRenderer>();
        renderer.flipX = true;
        renderer.flipY = false;
    }

    /// <summary>
    /// Tilt is a base of -40 degrees (40 if opposite), plus or minus atan2(|end - start|, 22) in
    /// degrees. The sign is positive when the end is at or above the start, and inverted when
    /// opposite. Example: start -2, end 3 gives atan2(5, 22) ≈ 12.8, so z ≈ -27.2.
    /// </summary>
    void RotateHorizontally(float x, float pointEndX, bool opposite = false) {
        bool pointEndXIsMinor = pointEndX >= x;
        const float planeEndX = -11f; 
        const float planeStartX = 11f;

        float angleZ = opposite ? 40 : -40;
        int sign = opposite ? pointEndXIsMinor ? -1 : 1 : (pointEndXIsMinor ? 1 : -1);
        Vector3 angles = transform.eulerAngles;
        angles.z = (float)(angleZ + sign *
                   System.Math.Atan2(System.Math.Abs(pointEndX - x), System.Math.Abs(planeStartX - planeEndX)) * 180 /
                   System.Math.PI);
        transform.rotation = Quaternion.Euler(angles);
    }

    /// <summary>
    /// Base is -46 degrees with sign +1 when the end is at or above the start, else 46 with sign
    /// -1, plus atan2(15, |end - start|) in degrees. Example: start -3, end 5 gives atan2(15, 8) ≈
    /// 61.9, so z ≈ 15.9.
    /// </summary>
    void RotateVertically(float y, float pointEndY, bool opposite = false) {
        bool pointEndYIsMinor = pointEndY >= y;
        const float screenMinYAxis = -8f;
        const float screenMaxYAxis = 7f;
        
        float angleZ = pointEndYIsMinor ? -46 : 46;
        int sign = pointEndYIsMinor ? (opposite ? -1 : 1) : (opposite ? 1 : -1);
        Vector3 angles = transform.eulerAngles;
        angles.z = (float)(angleZ + sign *
                   System.Math.Atan2(System.Math.Abs(screenMaxYAxis - screenMinYAxis), System.Math.Abs(pointEndY - y)) *
                   180 / System.Math.PI);
        transform.rotation = Quaternion.Euler(angles);
    }

    protected override IEnumerator WaitToHide() {
        // MoveTowards never overshoots, so the position reaches pointEndPosition exactly and the
        // loop ends. Scaling by deltaTime makes SPEED units per second.
        while (transform.position != pointEndPosition) {
            transform.position = Vector3.MoveTowards(transform.position, pointEndPosition, SPEED * Time.deltaTime);
            yield return null;
        }

        Hide();
        if (!isOneOfManyPlanes) {
            PrepareNext();
        }
    }
}
