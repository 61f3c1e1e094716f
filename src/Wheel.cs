/*
 * Spinnable prize wheel. Start picks a value table and sprite: a saved wheel stage for one player,
 * a fixed fifth table otherwise. Update lets the player turn the wheel by dragging while a press
 * that began on it is held. Releasing turns the horizontal drag into extra spin, and SpinWheel
 * draws a total angle, redrawing it until the predicted sector is worth more than 0. doSpin
 * animates the turn along MoveCurve with ticks and reports the sector value through OnWheelSpined.
 * EnableSpiningWheel must be called before each spin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Wheel : MonoBehaviour
{
    /// <summary>
    /// Starts true; EnableSpiningWheel clears it and SpinWheel sets it again, so each enable allows
    /// one spin.
    /// </summary>
    private bool wheelDisabled = true;
    private int spinDirection = 1;

    [SerializeField]
    private int num_players;

    private Vector3 mouseDownPosition;
    private Vector3 mouseUpPosition;

    private bool isDragging;

    private float distance;
    private float startz;

    [SerializeField] private AudioClip clipWheelTick;

    // Start is called before the first frame update
    void Start()
    {
        // The tables must be filled before CalculatePoints runs, which first happens at the end of
        // a spin.
        wheelValues[0] = wheelValues0;
        wheelValues[1] = wheelValues1;
        wheelValues[2] = wheelValues2;
        wheelValues[3] = wheelValues3;
        wheelValues[4] = wheelValues4;

        if (num_players == 1)
        {
            SetCurrentWheel();
        }
        else
        {
            SetMultiWheel();
        }
    }

    /// <summary>
    /// Index into wheelValues: 0 to 3 come from the saved stage, and 4 is used for multiplayer.
    /// </summary>
    private int CurrentWheel;

    private void SetCurrentWheel()
    {
        CurrentWheel = new Statistic(GameState.Instance.State).CurrentWheel;
        
        string dict = Localize.GetLocalizedString("Dict");
        string file = "Wheels/" + dict + "/" + HelperConstants.StagesFiles[CurrentWheel];

        this.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(file);
    }

    private void SetMultiWheel()
    {
        CurrentWheel = 4;

        string dict = Localize.GetLocalizedString("Dict");
        string file = "Wheels/" + dict + "/" + "wheel_multi";

        this.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(file);
    }

    private bool isFirstDrag = true;

    // Update is called once per frame
    void Update()
    {
        if (!wheelDisabled)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Only a press on the wheel's collider starts a drag.
                if (this.gameObject.GetComponent<Collider2D>().OverlapPoint(pos))
                {
                    mouseDownPosition = Input.mousePosition;
                    isDragging = true;
                    startz = this.transform.eulerAngles.z;
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // A release anywhere still ends a drag that has started.
                if (this.gameObject.GetComponent<Collider2D>().OverlapPoint(pos) || isDragging)
                {
                    mouseUpPosition = Input.mousePosition;
                    
                    isDragging = false;

                    // The sign is flipped, so a rightward drag gives a negative value and spins in
                    // the minus direction.
                    distanceSpin = mouseUpPosition.x - mouseDownPosition.x;
                    distanceSpin = -distanceSpin;
                    
                    if (!wheelDisabled)
                    {
                        SpinWheel();
                    }

                    isFirstDrag = true;
                }
            }

            if (isDragging)
            {
                Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                if (this.gameObject.GetComponent<Collider2D>().OverlapPoint(pos))
                {
                    // Ten pixels of drag equal one degree; dragging 200 px to the right gives -20
                    // degrees from startz.
                    distance = (mouseDownPosition.x - Input.mousePosition.x) / 10.0f;

                    if (isFirstDrag)
                    {
                        isFirstDrag = false;
                    }
                }
            }

            if (isDragging && !isFirstDrag)
            {
                this.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, startz + distance));
            }
        }
    }

    public void SpinWheel()
    {
        if (!this.gameObject.GetComponent<SpriteRenderer>().enabled)
        {
            return;
        }

        wheelDisabled = true;

        // Multiplication happens before integer division; a 540 px drag on a 1080 px-wide screen
        // adds 150 degrees.
        int totalDegree = Math.Abs((int)distanceSpin) * 300 / Screen.width;

        if (distanceSpin < 0)
        {
            spinDirection = -1;
        }
        else
        {
            spinDirection = 1;
        }


        currentDegree = this.transform.eulerAngles.z;

        bool isCurrentPointValid = false;

        // Random.Range excludes the upper bound for integers, so with 150 extra degrees the result
        // is 550 to 749.
        int maxAngle = UnityEngine.Random.Range(400 + totalDegree, 600 + totalDegree);

        int bankrupt_counter = PlayerPrefs.GetInt("bankrupt_counter", 0);
        // Once the saved counter has passed 10, the redraw loop is skipped, so a 0-value sector
        // can be hit.
        if(bankrupt_counter > 10)
        {
            isCurrentPointValid = true;
        }

        bankrupt_counter++;
        PlayerPrefs.SetInt("bankrupt_counter", bankrupt_counter);

        // calculation of current rotation angle
        while (!isCurrentPointValid)
        {
            if(spinDirection == 1)
            {
                currentDegree = (currentDegree + maxAngle) % 360;
            }
            else
            {
                currentDegree = (currentDegree - maxAngle) % 360;
            }

            // This prediction matches doSpin, because both start from eulerAngles.z; for example,
            // starting at 0 with 500 lands at 140, index 8, worth 0, so another angle is drawn.
            if (CalculatePoints(currentDegree) == 0)
            {
                isCurrentPointValid = false;
                currentDegree = this.transform.eulerAngles.z;
                maxAngle = UnityEngine.Random.Range(400 + totalDegree, 600 + totalDegree);
            }
            else
            {
                isCurrentPointValid = true;
            }
        }

        if (bankrupt_counter > 11) // counted up since the check above: the spin may land on bankrupt
        {
            if (spinDirection == 1)
            {
                currentDegree = (currentDegree + maxAngle) % 360;
            }
            else
            {
                currentDegree = (currentDegree - maxAngle) % 360;
            }

            if (CalculatePoints(currentDegree) == 0)
            {
                PlayerPrefs.SetInt("bankrupt_counter", 0);
            }
        }

        OnStartSpinning();

        StartCoroutine(doSpin(4f, maxAngle));
    }
    public event Action<int> OnWheelSpined;
    public event Action OnStartSpinning;

    private float currentDegree;

    public AnimationCurve MoveCurve;

    private int currentPoint;

    private float distanceSpin;
    /// <summary>
    /// Turns the wheel from its current angle by maxAngle over the given time, in the direction set
    /// by spinDirection.
    /// </summary>
    private IEnumerator doSpin(float time, float maxAngle)
    {
        float timer = 0.0f;

        float startAngle = transform.eulerAngles.z;

        int defaultTicking = 3;
        int tickingInterval = 1;
        int iter = 0;
        while (timer < time)
        {
            //angle to rotate
            float angle = MoveCurve.Evaluate(timer / time) * maxAngle;
            if (spinDirection == 1)
            {
                transform.localRotation = Quaternion.Euler(new Vector3(0, 0, startAngle + angle));
            }
            else
            {
                transform.localRotation = Quaternion.Euler(new Vector3(0, 0, startAngle - angle));
            }

            timer += Time.deltaTime;

            tickingInterval++;
            iter++;
            
            // Ticks thin out as the spin slows: one every third frame for the first 24 frames,
            // then every fourth, and so on.
            if(iter%25 == 0)
            {
                defaultTicking++;
            }

            if(tickingInterval % defaultTicking == 0 && HelperFunction.isSoundOn())
            {
                AudioSource.PlayClipAtPoint(clipWheelTick, Camera.main.transform.position, 0.5f);
            }

            // The tiny wait resumes on a following frame, so the loop runs about once per frame.
            yield return new WaitForSeconds(0.000001f);

        }

        // Snaps to the exact final angle, since the last frame usually stops short of the end of
        // the curve.
        if (spinDirection == 1)
        {
            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, maxAngle + startAngle));
            // The sector is read from the same final angle, so the reported value matches where
            // the wheel rests.
            currentPoint = CalculatePoints((maxAngle + startAngle)%360);
        }
        else
        {
            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, startAngle - maxAngle));
            currentPoint = CalculatePoints((startAngle - maxAngle) % 360);
        }

        isFirstDrag = true;

        OnWheelSpined(currentPoint);
    }

    public void EnableSpiningWheel()
    {
        wheelDisabled = false;
    }

    /// <summary>
    /// Each table has 20 entries, one per 18-degree sector, with index i centred at 18·i degrees;
    /// index 8 holds 0 in every table.
    /// </summary>
    private List<int> wheelValues0 = new List<int> { 50, 400, 150, 300, 200, 150, 100, 20, 0, 200,
        40, 300, 250, 500, 60, 100,20, 200, 70,250};

    private List<int> wheelValues1 = new List<int> { 500, 400, 250, 300, 200, 150, 100, 50, 0, 200,
        40, 300, 250, 500, 600, 1000,300, 200, 70,1};

    private List<int> wheelValues2 = new List<int> { 50, 400, 250, 300, 5, 1000, 100, 500, 0, 1500,
       50, 300, 750, 500, 600, 1000,300, 500, 100,1};

    private List<int> wheelValues3 = new List<int> { 200, 400, 2500, 300, 10, 2000, 100, 500, 0, 1500,
        100, 300, 750, 500, 600, 1000,300, 500, 100,1};

    private List<int> wheelValues4 = new List<int> { 50, 200, 150, 300, 2, 1500, 100, 20, 0, 200,
        50, 300, 250, 500, 600, 1000,20, 200, 700,2500};

    private List<int>[] wheelValues = new List<int>[5];

    /// <summary>
    /// Finds the 18-degree sector that contains the angle; 100 falls in (99,117], index 6, and -30
    /// becomes 330, index 18.
    /// </summary>
    private int CalculatePoints(float degree)
    {
        if (degree < 0)
        {
            // The % operator keeps the sign, so negative angles from a minus-direction spin are
            // shifted into range here.
            degree = 360f + degree;
        }

        float bottom = -9;
        float top = 9;

        for (int i = 0; i < wheelValues[CurrentWheel].Count; i++)
        {
            // Sector 0 spans 351 to 9 degrees across zero, so it is matched first.
            if (degree > 351 || degree <= 9)
            {
                return wheelValues[CurrentWheel][i];
            }

            // we clicked onto one of sectors
            if (degree > bottom && degree <= top)
            {
                return wheelValues[CurrentWheel][i];
            }
            // rotate our bottom and top border to another sector
            bottom += 18;
            top += 18;
        }

        // -1 is returned only when no sector matched.
        return -1;
    }
}
