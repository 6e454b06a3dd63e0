/*
 * Grants the rewards for store products. IAP calls these methods through SendMessage with the
 * product ID, so each public method name must equal an ID, and renaming one breaks delivery for
 * that product. Consumable packs add nitro or pass an amount to GamePurchaseManager.GetPrize.
 * Car-class products mark every car of that class as opened and bought, save the car data, and
 * then redraw the car selection screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPGetItems : MonoBehaviour {

    public void IAP_nitro_1()
    {
        GamePurchaseManager.Instance.AddNitro(5);
    }

    public void IAP_nitro_2()
    {
        GamePurchaseManager.Instance.AddNitro(10);
    }

    public void IAP_nitro_3()
    {
        GamePurchaseManager.Instance.AddNitro(50);
    }

    public void IAP_nitro_4()
    {
        GamePurchaseManager.Instance.AddNitro(40);
    }

    public void IAP_cash_1()
    {
        // The cash packs pass fixed amounts: 10000, 50000, 100000 and 500000 for packs 1 to 4.
        GamePurchaseManager.Instance.GetPrize(10000);
    }

    public void IAP_cash_2()
    {
        GamePurchaseManager.Instance.GetPrize(50000);
    }

    public void IAP_cash_3()
    {
        GamePurchaseManager.Instance.GetPrize(100000);
    }

    public void IAP_cash_4()
    {
        GamePurchaseManager.Instance.GetPrize(500000);
    }

    public void IAP_class_a()
    {
        // Matches on classCar, so every class A car is unlocked whatever its earlier flags were.
        // The other class methods differ only in the class they compare.
        foreach (CarManager.CarParametrs car in CarManager.Instance.cars)
        {
            if (car.classCar == CarManager.ClassCar.A)
            {
                car.isOpened = true;
                car.isBought = true;
            }
        }
        // Persists the changed isOpened and isBought flags through SaveLoadData before the UI
        // reads them.
        SaveLoadData.SaveCar();
        // Re-applies the currently shown class and car so the selection screen redraws with the
        // new unlock state. This needs a UIChangeCar in the scene, since FindObjectOfType returns
        // null when there is none.
        UIChangeCar ui = FindObjectOfType(typeof(UIChangeCar)) as UIChangeCar;
        ui.ChangeClassCars((int)ui.currentClass);
        ui.ChangeCar(ui.GetIntShowCar());
    }

    public void IAP_class_b()
    {
        foreach (CarManager.CarParametrs car in CarManager.Instance.cars)
        {
            if (car.classCar == CarManager.ClassCar.B)
            {
                car.isOpened = true;
                car.isBought = true;
            }
        }
        SaveLoadData.SaveCar();
        UIChangeCar ui = FindObjectOfType(typeof(UIChangeCar)) as UIChangeCar;
        ui.ChangeClassCars((int)ui.currentClass);
        ui.ChangeCar(ui.GetIntShowCar());
    }

    public void IAP_class_c()
    {
        foreach (CarManager.CarParametrs car in CarManager.Instance.cars)
        {
            if (car.classCar == CarManager.ClassCar.C)
            {
                car.isOpened = true;
                car.isBought = true;
            }
        }
        SaveLoadData.SaveCar();
        UIChangeCar ui = FindObjectOfType(typeof(UIChangeCar)) as UIChangeCar;
        ui.ChangeClassCars((int)ui.currentClass);
        ui.ChangeCar(ui.GetIntShowCar());
    }

    public void IAP_class_d()
    {
        foreach (CarManager.CarParametrs car in CarManager.Instance.cars)
        {
            if (car.classCar == CarManager.ClassCar.D)
            {
                car.isOpened = true;
                car.isBought = true;
            }
        }
        SaveLoadData.SaveCar();
        UIChangeCar ui = FindObjectOfType(typeof(UIChangeCar)) as UIChangeCar;
        ui.ChangeClassCars((int)ui.currentClass);
        ui.ChangeCar(ui.GetIntShowCar());
    }

    public void IAP_class_vip()
    {
        foreach (CarManager.CarParametrs car in CarManager.Instance.cars)
        {
            if (car.classCar == CarManager.ClassCar.VIP)
            {
                car.isOpened = true;
                car.isBought = true;
            }
        }
        SaveLoadData.SaveCar();
        UIChangeCar ui = FindObjectOfType(typeof(UIChangeCar)) as UIChangeCar;
        ui.ChangeClassCars((int)ui.currentClass);
        ui.ChangeCar(ui.GetIntShowCar());
    }

    public void IAP_all_cars()
    {
        // The same steps as the class methods without the class filter, so every car in CarManager
        // is unlocked.
        foreach (CarManager.CarParametrs car in CarManager.Instance.cars)
        {
            car.isOpened = true;
            car.isBought = true;
        }
        SaveLoadData.SaveCar();
        UIChangeCar ui = FindObjectOfType(typeof(UIChangeCar)) as UIChangeCar;
        ui.ChangeClassCars((int)ui.currentClass);
        ui.ChangeCar(ui.GetIntShowCar());
    }
}
