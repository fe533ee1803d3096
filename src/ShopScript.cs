/*
 * Runs the upgrade shop, keeping Score, each upgrade level "Svalue" plus index, and the anti-radar
 * cooldown "Radar" in PlayerPrefs. LoadUpgrades reads the levels into the sliders and prices, then
 * Save copies slider values into Global and ApplyUp turns them into player and car stats. Update
 * counts down the shop cooldown in unscaled time and the active anti-radar effect in Global.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopScript : MonoBehaviour
{
    public Slider[] upSliders;
    public Text[] upTextCost;
    public GameObject[] btnBuyUp;
    public float[] costStartValue;
    public Text scoreText;

    public float antiRadarTimer;
    public int antiRadarCost;
    public Text antiRadarCostText;
    public Text antiRadarTimerText;
    public GameObject antiRadarBuyBtn;
    Death_player player;

    Damage_car[] carsHealth;
    RCCCarControllerV2[] carsControl;
    public GameObject antiradar;
    public Text antiRadarText;
    public float startHealthCh;
    public float startHealthCar;
    public float healthChPerLvl;
    public float startHealthCarPerLvl;
    public float startMaxSpeed;
    public float maxSpeedPerLvl;
    public float startSteer;
    public float steerPerLvl;
    public float startAcceleration;
    public float accelerationPerLvl;

    private void Awake()
    {

        // Stored as whole seconds by OnDisable, so fractions are dropped between sessions.
        antiRadarTimer = PlayerPrefs.GetInt("Radar", 0);
        player = FindObjectOfType<Death_player>();
        carsHealth = FindObjectsOfType<Damage_car>();
        carsControl = FindObjectsOfType<RCCCarControllerV2>();
        scoreText.text = PlayerPrefs.GetInt("Score",0).ToString();

        LoadUpgrades();
    }

    // Update is called once per frame
    public void Update()
    {
        scoreText.text = PlayerPrefs.GetInt("Score").ToString();
        if (antiRadarTimer > 0)
        {
            antiRadarTimer -= Time.unscaledDeltaTime;
            if (antiRadarBuyBtn.activeSelf)
            {
                antiRadarBuyBtn.SetActive(false);
            }
            // Splits seconds into minutes and remaining seconds; 125.7 gives 2 and 5, shown as
            // "02:05".
            antiRadarTimerText.text = string.Format("Available through {0:00}:{1:00}", (int)(antiRadarTimer / 60), (int)(antiRadarTimer - 60 * (int)(antiRadarTimer / 60)));
        }
        else
        {
            if (!antiRadarBuyBtn.activeSelf)
            {
                antiRadarBuyBtn.SetActive(true);
            }

            antiRadarTimerText.text = "Available now";
        }

        if (Global.antiradar)
        {
            if(Global.antiradartimer > 0)
            {
                if (!antiradar.activeSelf) antiradar.SetActive(true);
                antiRadarText.text = string.Format("{0:00}", Global.antiradartimer);
                // Scaled deltaTime is used here, so the active effect stops counting while
                // Time.timeScale is 0, unlike the shop cooldown.
                Global.antiradartimer -= Time.deltaTime;
            }
            else
            {
                if (antiradar.activeSelf) antiradar.SetActive(false);
                Global.antiradar = false;
            }
        }
    }

    public void ApplyUp()
    {
        

        // Each stat is start plus per-level gain times the level, truncated to int; start 100,
        // gain 20 and level 3 give 160.
        player.healthMax = (int)(startHealthCh + healthChPerLvl * Global.healthChSlider);

        // Only the cars found in Awake are updated.
        for (int i = 0; i < carsHealth.Length; i++)
        {
            carsHealth[i].healthMax = (int)(startHealthCar + startHealthCarPerLvl * Global.healthCarSlider);
        }

        for (int i = 0; i < carsControl.Length; i++)
        {
            carsControl[i].maxspeed = (int)(startMaxSpeed + maxSpeedPerLvl * Global.maxSpeedSlider);
            carsControl[i].steeringWheelMaximumsteerAngle = (int)(startSteer + steerPerLvl * Global.controlSlider);
            carsControl[i].acceleration = (int)(startAcceleration + accelerationPerLvl * Global.accelerationSlider);
        }
    }

    public void Save()
    {
        // Sliders 0 to 4 map in order to character health, car health, top speed, steering and
        // acceleration.
        Global.healthChSlider = upSliders[0].value;
        Global.healthCarSlider = upSliders[1].value;
        Global.maxSpeedSlider = upSliders[2].value;
        Global.controlSlider = upSliders[3].value;
        Global.accelerationSlider = upSliders[4].value;
    }

    public void BuyUP(int i)
    {
        // The price comes from costStartValue, which LoadUpgrades fills.
        int cost = (int)costStartValue[i];
        int score = PlayerPrefs.GetInt("Score", 0);

        if (score >= cost)
        {
            PlayerPrefs.SetInt("Score", score - cost);
            // The new level is the current slider value plus one. LoadUpgrades then reloads sliders
            // and prices.
            PlayerPrefs.SetFloat("Svalue" + i, upSliders[i].value + 1);
            scoreText.text = score.ToString();
            LoadUpgrades();
			LANRIDORFlurry.Instance.pSetEventKeyVal("BuyUP",i.ToString());
        }
    }

    public void BuyAntiRadar()
    {
        int score = PlayerPrefs.GetInt("Score", 0);

        if (score >= antiRadarCost)
        {
            PlayerPrefs.SetInt("Score", score - antiRadarCost);
            scoreText.text = score.ToString();

            // Buying starts a 120-second shop cooldown and a 20-second active effect.
            antiRadarTimer = 120;
            antiRadarBuyBtn.SetActive(false);
            LANRIDORFlurry.Instance.pSetEventStr("BuyAntiRadar");

            Global.antiradartimer = 20;
            Global.antiradar = true;
        }
    }

    public void OnDisable()
    {
        PlayerPrefs.SetInt("Radar", (int)antiRadarTimer);
    }

    void LoadUpgrades()
    {
        for (int i = 0; i < upSliders.Length; i++)
        {
            upSliders[i].value = PlayerPrefs.GetFloat("Svalue"+ i,0);
        }

        for (int i = 0; i < upTextCost.Length; i++)
        {
            // The level comes from PlayerPrefs and not from the slider, and the same index is used
            // for upSliders, btnBuyUp and costStartValue, so each needs at least as many entries
            // as upTextCost.
            int value = (int)PlayerPrefs.GetFloat("Svalue" + i, 0) + 1;
            // With value v this reduces to v to the power v/6, times 100, rounded: level 0 gives
            // 100 and level 2 gives 3^0.5 × 100, about 173.
            float cost = Mathf.Round(Mathf.Pow(Mathf.Pow(value,0.25f), value/1.5f) * 100);

            costStartValue[i] = cost;

            if (upSliders[i].value < upSliders[i].maxValue)
            {
                btnBuyUp[i].SetActive(true);
                upTextCost[i].text = cost.ToString();
            }
            else
            {
                btnBuyUp[i].SetActive(false);
                upTextCost[i].text = string.Empty;
            }
        }

        Save();
        ApplyUp();
    }

    public void GiveMeMoney(int values)
    {
        // A negative amount lowers the score.
        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + values);
    }
}
