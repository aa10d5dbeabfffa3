/*
 * Animates a gauge, a fill image plus a number, through a series of random readings and then a
 * final 85, and then reports to the hospital controller. getNextValue picks a target and starts
 * one of two coroutines. Each coroutine steps CurrentValue toward the target, updates the fill and
 * the text, pauses two seconds and calls getNextValue again. The chain runs on until the count
 * drops below zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class BPMachineScript : MonoBehaviour
{

    public Text BPValue;
    public Image BPFillImage;
    public int NumberOfTimetoDo;
    public float FillSpeedFloat;

    float FinalValue;

    float CurrentValue;

    float LastMaxValue;

    void Start()
    {

        CurrentValue = 0;
        LastMaxValue = 0;
        getNextValue();
    }


    void OnEnable()
    {
    }




    // Update is called once per frame
    void Update()
    {

    }











    /// <summary>
    /// Example with NumberOfTimetoDo = 2: two random targets (ints 55 to 119), then 85 with the
    /// count at -1, and the call after that reports done.
    /// </summary>
    void getNextValue()
    {
        if (NumberOfTimetoDo < 0)
        {
            HospitalSceneController._Inst.BPDoneFunc();
            Destroy(this);
        }

        if (NumberOfTimetoDo > 0)
        {
            FinalValue = Random.Range(55, 120);
            NumberOfTimetoDo--;
        }
        else
        {
            NumberOfTimetoDo--;
            FinalValue = 85;
        }


        // Direction is chosen against LastMaxValue, the previous target, not CurrentValue, which
        // can overshoot slightly.
        if (FinalValue > LastMaxValue)
            StartCoroutine(MoreFill());

        else
            StartCoroutine(LessFill());

    }


    IEnumerator MoreFill()
    {

        while (CurrentValue < FinalValue)
        {
            CurrentValue += FillSpeedFloat * Time.deltaTime;

            // 120 is the full-scale value, so a reading of 60 fills half the image.
            BPFillImage.fillAmount = CurrentValue / 120;
            BPValue.text = string.Empty + (int)CurrentValue;

            yield return new WaitForSeconds(.1f);

        }

        yield return new WaitForSeconds(2f);

        LastMaxValue = FinalValue;
        getNextValue();



    }


    IEnumerator LessFill()
    {

        while (CurrentValue > FinalValue)
        {
            CurrentValue -= FillSpeedFloat * Time.deltaTime;

            BPFillImage.fillAmount = CurrentValue / 120;
            BPValue.text = string.Empty + (int)CurrentValue;

            yield return new WaitForSeconds(.1f);

        }

        yield return new WaitForSeconds(2f);

        LastMaxValue = FinalValue;
        getNextValue();



    }
}
