/*
 * Drains an Image fill from full to empty in once-per-second steps of 1/fillRate, recolouring it
 * from colorGrad at each step; a coroutine schedules each decrement with Invoke, waits a second,
 * then copies FillAmount to the image.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class RegenerationBtn : MonoBehaviour
{
    public int fillRate;
    public float FillAmount { get; private set; }
    public bool isRegenrating { get; private set; } 

    private Image buttonImage;
    public Gradient colorGrad;

    void Start()
    {
        buttonImage = GetComponent<Image>();
    }
    public void StartRegenration()
    {
        isRegenrating = true;
        FillAmount = 1.0f;
        buttonImage.fillAmount = FillAmount;
        buttonImage.color = colorGrad.Evaluate(buttonImage.fillAmount); 
        StartCoroutine("PowerRegenerate");
    }

    public void StopRegeneration()
    {
        FillAmount = 1f;
        buttonImage.fillAmount = FillAmount;
        buttonImage.color = colorGrad.Evaluate(buttonImage.fillAmount); 
        StopCoroutine("PowerRegenerate");
        // Cancels a pending decrement so it cannot lower the fill after the reset to full.
        CancelInvoke("IncreaseFillAmount");
        isRegenrating = false;
    }

    public void IncreaseFillAmount()
    {
        // Lowers the fill: with fillRate 4 it steps 1, 0.75, 0.5, 0.25, 0, and only the next step
        // below zero ends the loop with a clamp to 0.
        FillAmount -= 1.0f / fillRate;
    }

    public IEnumerator PowerRegenerate()
    {
        while (isRegenrating)
        {
            Invoke("IncreaseFillAmount",1.0f);
            yield return new WaitForSeconds(1.0f);
            buttonImage.fillAmount = FillAmount;
            buttonImage.color = colorGrad.Evaluate(buttonImage.fillAmount); 
            if (FillAmount < 0.0f)
            {
                FillAmount = 0.0f;
                isRegenrating = false;
                StopCoroutine("PowerRegenerate");
            }

        }

    }
}
