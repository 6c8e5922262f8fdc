/*
 * Finds the car tagged CAR that carries CYVIDOR_RacingCars_PlayerCar and keeps EffectDeath hidden
 * until that car's isdeath is seen. After that, actived stays set and EffectDeath is shown at the
 * car's position every frame.
 */
using UnityEngine;

public class ControlEffectDeath : MonoBehaviour
{
    public GameObject EffectDeath;
    public GameObject[] Cars;

    public bool actived;
    // Use this for initialization
    void Start()
    {

        Cars = GameObject.FindGameObjectsWithTag("CAR");
    }
    /// <summary>
    /// Clears the latch and rescans the tagged cars, so EffectDeath goes back to hidden.
    /// </summary>
    void SetonStart()
    {
        actived = false;
        Cars = GameObject.FindGameObjectsWithTag("CAR");
    }
    GameObject GetMainCar(GameObject[] _ListCar)
    {
        foreach (GameObject car in _ListCar)
        {
            if (car.GetComponent<CYVIDOR_RacingCars_PlayerCar>() != null)
                return car;
        }
        return null;
    }

    // Update is called once per frame
    void Update()
    {
        GameObject car = GetMainCar(Cars);
        if (!actived)
        {
            EffectDeath.SetActive(false);
            if (car != null && car.GetComponent<CYVIDOR_RacingCars_PlayerCar>().isdeath)
            {
                actived = true;
            }
        }
        else
        {
            EffectDeath.transform.position = car.transform.position;
            EffectDeath.SetActive(true);
        }
    }


}
