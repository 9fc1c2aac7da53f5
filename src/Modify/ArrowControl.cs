/*
 * Positions, scales and colour-pulses an arrow. ActivateArrow moves it to one of three x positions
 * and starts growing its x scale, and closeArrow stops the pulse and starts shrinking it.
 * FixedUpdate does the per-step work: it pulses the child sprite between red and white while
 * floating is set, and resizes while resizingArrow is set, with trueGrow choosing the direction.
 */
using UnityEngine;

public class ArrowControl : MonoBehaviour
{
    float ammount = 0.03f;
    bool floating = true;


    public SpriteRenderer childSR;
    float colorLerp;
    bool lerpDir;

    Vector3 arrowScale;
    bool resizingArrow = false;
    bool trueGrow = true;
    float arrowScaler;

    /// <summary>
    /// Assigned in Start, so it stays null until an instance has started.
    /// </summary>
    public static ArrowControl _arrowControl;

    void Start()
    {
        _arrowControl = GetComponent<ArrowControl>();
        arrowScaler = 0.01f;
        arrowScale = transform.localScale;

    }

    /// <summary>
    /// Once a grow has finished, trueGrow is false, so this shrinks the arrow.
    /// </summary>
    public void closeArrow()
    {
        floating = false;
        resizingArrow = true;
    }


    public void ActivateArrow(int type)
    {
        Vector3 move = transform.position;

        switch (type)
        {
            case 0:
                move.x = -3.1f;
                break;
            case 1:
                move.x = -0.58f;
                break;
            case 2:
                move.x = 1.94f;
                break;
        }

        transform.position = move;
        resizingArrow = true;
    }

    void resize(bool grow)
    {

        if (grow)
        {
            arrowScale.x += arrowScaler;
            // At 0.01 per fixed step, growing from 0 reaches 0.3 after 30 steps.
            if (arrowScale.x >= 0.3f)
            {
                resizingArrow = false;
                trueGrow = false;
                floating = true;
            }
        }
        else if (!grow)
        {
            arrowScale.x -= arrowScaler;
            if (arrowScale.x <= 0f)
            {
                resizingArrow = false;
                arrowScale.x = 0f;
            }
        }

        gameObject.transform.localScale = arrowScale;
    }


    void lerp()
    {
        childSR.color = Color.Lerp(Color.red, Color.white, colorLerp);



        if (!lerpDir)
        {
            colorLerp += ammount;
        }
        else if (lerpDir)
        {
            colorLerp -= ammount;
        }

        // Flipping direction at the ends bounces the factor between 0 and 1, taking about 34 steps
        // per sweep.
        if (colorLerp >= 1)
        {
            lerpDir = true;
        }
        else if (colorLerp <= 0)
        {
            lerpDir = false;
        }
    }

    void FixedUpdate()
    {
        if (floating)
        {
            lerp();
        }
        if (resizingArrow)
        {
            resize(trueGrow);
        }

    }
}
