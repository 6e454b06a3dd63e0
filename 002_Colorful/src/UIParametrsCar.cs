/*
 * Shows four stat bars for the car currently displayed in the garage (UIChangeCar.currentShowCar).
 * Every frame each bar eases toward the car's current spec. A second, yellow bar eases toward that
 * spec times its multiplier, showing the boosted value behind the base one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIParametrsCar : MonoBehaviour
{
    [System.Serializable]
    public class UICarParametr
    {
        public float minValue, maxValue;
        public Image imgFill;
        public Image imgFillYellow;

        public void Fill(float value)
        {
            // Normalizes the value into 0..1 over minValue..maxValue; for example, min 100, max
            // 300 and value 200 give 0.5. Image clamps fillAmount to 0..1, and the Lerp eases the
            // bar there over several frames.
            imgFill.fillAmount = Mathf.Lerp(imgFill.fillAmount, (value - minValue) / (maxValue - minValue), 10 * Time.deltaTime);
        }

        public void FillYellow(float value)
        {
            // While the yellow bar is hidden it copies the base bar, so when shown it starts from
            // the base level rather than from an old value.
            if(imgFillYellow.gameObject.active)
                imgFillYellow.fillAmount = Mathf.Lerp(imgFillYellow.fillAmount, (value - minValue) / (maxValue - minValue), 10 * Time.deltaTime);
            else
                imgFillYellow.fillAmount = imgFill.fillAmount;
        }
    }



    public UIChangeCar carScript;

    public UICarParametr speed;
    public UICarParametr accel;
    public UICarParametr controll;
    public UICarParametr brake;

    private void Update()
    {
        // The yellow value is the spec times its multiplier; for example, 200 × 1.2 = 240.
        speed.Fill(CarManager.Instance.cars[carScript.currentShowCar].maxSpeed.GetCurrentSpec());
        speed.FillYellow(CarManager.Instance.cars[carScript.currentShowCar].maxSpeed.GetCurrentSpec() * CarManager.Instance.cars[carScript.currentShowCar].maxSpeed.GetCurrentMultiplier());

        accel.Fill(CarManager.Instance.cars[carScript.currentShowCar].torque.GetCurrentSpec());
        accel.FillYellow(CarManager.Instance.cars[carScript.currentShowCar].torque.GetCurrentSpec() * CarManager.Instance.cars[carScript.currentShowCar].torque.GetCurrentMultiplier());

        controll.Fill(CarManager.Instance.cars[carScript.currentShowCar].steerAngle.GetCurrentSpec());
        controll.FillYellow(CarManager.Instance.cars[carScript.currentShowCar].steerAngle.GetCurrentSpec() * CarManager.Instance.cars[carScript.currentShowCar].steerAngle.GetCurrentMultiplier());


        brake.Fill(CarManager.Instance.cars[carScript.currentShowCar].brake.GetCurrentSpec());
        brake.FillYellow(CarManager.Instance.cars[carScript.currentShowCar].brake.GetCurrentSpec() * CarManager.Instance.cars[carScript.currentShowCar].brake.GetCurrentMultiplier());
    }
}
