/*
 * Tracks the player's survival stats and mirrors them on UI bars. Awake fills each stat to its
 * maximum. UpdateStats applies per-call drift only in GameState.Game and turns an empty stat into
 * health loss through ChangeHealth. In any state it then clamps every stat and refreshes the bars
 * and the ammo and armor text. Drift rates are per-second values times Time.fixedDeltaTime, so
 * they keep that meaning only when UpdateStats runs once per fixed step. The Change methods apply
 * one-off amounts and clamp at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerData : MonoBehaviour
{
    const float LOW_HEALTH_INFO_TIME = 15;
    public int travelLevel;
    public float lastHealth;
    public UnderwaterCamera underwaterCamera;
    public Animator redEffectAnimator;
    public WeaponController wc;
    public ClothController cc;
    public int numberofweapon;
    public ItemType typeofitem;
    public int Score;
    public GameState gameState;
    public RecipeList recList;
    [Header("Stats")]
    public float healthMax;
    public float healthCurrent;
    public float energyMax;
    public float energyCurrent;
    public float maxEnergyMax;
    public float maxEnergyCurrent;
    public float fulnessMax;
    public float fulnessCurrent;
    public float oxygenMax;
    public float oxygenCurrent;
    public float waterMax;
    public float waterCurrent;
    [Header("References/bar")]
    public StatBar barHealth;
    public StatBar barEnergy;
    public StatBar barMaxEnergy;
    public StatBar barFulness;
    public StatBar barOxygen;
    public StatBar barWater;
    public StatBar barWarm;
    [Header("References/text")]
    public Text WeaponStats;
    public Text ArmorStats;

    [Header("Energy")]
    public bool useEnergy = true;
    public float energyRegenPerSecond = 2;
    private float energyRegenStore;
    /// <summary>
    /// Computed on first read and cached as rate times fixed step, e.g. 2 × 0.02 = 0.04 per call. A
    /// zero result is recomputed on every read, and later changes to the rate or the fixed step are
    /// not picked up. The other cached modifiers below work the same way.
    /// </summary>
    private float energyRegenModifier
    {
        get
        {
            if (energyRegenStore == 0) energyRegenStore = energyRegenPerSecond * Time.fixedDeltaTime;
            return energyRegenStore;
        }
    }
    [Header("MaxEnergy")]
    public bool useMaxEnergy = true;
    public float maxEnergyRegenPerSecond = 2;
    public string maxEnergyText;
    private float maxEnergyRegenStore;
    private float maxEnergyRegenModifier
    {
        get
        {
            if (maxEnergyRegenStore == 0) maxEnergyRegenStore = maxEnergyRegenPerSecond * Time.fixedDeltaTime;
            return maxEnergyRegenStore;
        }
    }
    private float maxEnergyTimer;
    [Header("Fulness")]
    public bool useFulness = true;
    public float fulnessRegenPerSecond = -0.2f;
    private float fulnessRegenStore;
    private float fulnessRegenModifier
    {
        get
        {
            if (fulnessRegenStore == 0) fulnessRegenStore = fulnessRegenPerSecond * Time.fixedDeltaTime;
            return fulnessRegenStore;
        }
    }
    public float hungryModifier = 0.3f;
    public string hungryText = "I am hungry";
    public float hungryTime = 20;
    public float hungryTimer;
    [Header("Oxygen")]
    public bool useOxygen = true;
    public float oxygenUnderRegenPerSecond = -3;
    private float oxygenUnderRegenStore;
    private float oxygenUnderRegenModifier
    {
        get
        {
            if (oxygenUnderRegenStore == 0) oxygenUnderRegenStore = oxygenUnderRegenPerSecond * Time.fixedDeltaTime;
            return oxygenUnderRegenStore;
        }
    }
    /// <summary>
    /// While underwaterCamera.isUnder is false, oxygen returns at 11 per second against the 3 per
    /// second lost underwater, so it refills almost four times faster.
    /// </summary>
    public float oxygenOverRegenPerSecond = 11;
    private float oxygenOverRegenStore;
    private float oxygenOverRegenModifier
    {
        get
        {
            if (oxygenOverRegenStore == 0) oxygenOverRegenStore = oxygenOverRegenPerSecond * Time.fixedDeltaTime;
            return oxygenOverRegenStore;
        }
    }
    [Header("Water")]
    public bool useWater = true;
    public float waterRegenPerSecond = -0.2f;
    private float waterRegenStore;
    private float waterRegenModifier
    {
        get
        {
            if (waterRegenStore == 0) waterRegenStore = waterRegenPerSecond * Time.fixedDeltaTime;
            return waterRegenStore;
        }
    }
    [Header("Counters")]
    public List<int> counterKilled;
    public List<int> counterGathered;
    [Header("Inventory")]
    public int InventorySize = 0;
    public int InventoryMaxSize = 80;
    [Header("Warm")]
    public bool useWarm = true;
    public bool nearFire;
    public float WarmResistance = 3;
    /// <summary>
    /// Recomputed on every read and written to _WarmRegenPerSecond. Away from fire, warmth changes
    /// by −0.5 / WarmResistance per second (about −0.167 with resistance 3); near fire it rises by
    /// a flat +10 whatever the resistance.
    /// </summary>
    public float WarmRegenPerSecond
    {
        get
        {
            _WarmRegenPerSecond = -0.5f/WarmResistance;
            if (nearFire) {
                _WarmRegenPerSecond = 10.0f;
            }
            return _WarmRegenPerSecond;
        }
    }
    public bool warmHypothermia;
    public float warmModifier = 0.2f;
    public string warmText = "I am ...";
    public float warmTime = 20;
    public float warmmax;
    public float warmcurrent;
    public float _WarmRegenPerSecond;

    /// <summary>
    /// Not cached, so a change to nearFire or WarmResistance takes effect on the next UpdateStats
    /// call.
    /// </summary>
    private float WarmRegenModifier
    {
        get
        {
            return WarmRegenPerSecond * Time.fixedDeltaTime;
        }
    }

    public float warmTimer;

    private PlayerController playerController;
    /// <summary>
    /// -1 means the low-health warning is off; a positive value counts down to the next journal
    /// message.
    /// </summary>
    private float healthInfoTimer = -1;
    public float lastHit;

    /// <summary>
    /// Passed to PlayerController.Death. Each ChangeHealth call overwrites it, so death reports the
    /// last change.
    /// </summary>
    string lasthitReason = "unknown";

    void Awake()
    {
        healthCurrent = healthMax;
        lastHealth = healthCurrent;
        energyCurrent = energyMax;
        maxEnergyCurrent = maxEnergyMax;
        fulnessCurrent = fulnessMax;
        oxygenCurrent = oxygenMax;
        waterCurrent = waterMax;
        
        warmcurrent = warmmax;

        barHealth.SetMax((int)healthMax);
        barHealth.SetCurrent((int)healthCurrent);

        barEnergy.SetMax((int)energyMax);
        barEnergy.SetCurrent((int)energyCurrent);

        barMaxEnergy.SetMax((int)maxEnergyMax);
        barMaxEnergy.SetCurrent((int)maxEnergyCurrent);

        barFulness.SetMax((int)fulnessMax);
        barFulness.SetCurrent((int)fulnessCurrent);

        barOxygen.SetMax((int)oxygenMax);
        barOxygen.SetCurrent((int)oxygenCurrent);

        // barWarm is used only when useWarm is set, and barWater is null-checked; the other bars
        // are used without a check.
        if (useWarm) {
            barWarm.SetMax((int) warmmax);
            barWarm.SetCurrent((int) warmcurrent);
        }

        if (barWater != null)
        {
            barWater.SetMax((int)waterMax);
            barWater.SetCurrent((int)waterCurrent);
        }

        playerController = FindObjectOfType<PlayerController>();
    }

    public void UpdateStats()
    {
        // Health is clamped and death checked on every call, even outside GameState.Game, where
        // the drift below is skipped.
        UpdateHealth();

        if (gameState == GameState.Game)
        {
            if (useEnergy)
            {
                energyCurrent += energyRegenModifier;
            }
            if (useMaxEnergy)
            {
                // Energy is held under the cap before the cap drifts this step, so the limit it
                // meets is the cap's previous value.
                energyCurrent = Mathf.Min(maxEnergyCurrent, energyCurrent);
                maxEnergyCurrent += maxEnergyRegenModifier;
                // Moving applies the cap's step a second time, e.g. +0.08 instead of +0.04 per
                // call at the default 2 per second.
                if (GameController.Instance.playerController.fps.isMoving)
                {
                    maxEnergyCurrent += maxEnergyRegenModifier;
                }
                if (maxEnergyCurrent <= 0)
                {
                    GameController.Instance.playerController.fps.isTired = true;
                }
                else
                {
                    GameController.Instance.playerController.fps.isTired = false;
                }
            }
            if (useFulness)
            {
                fulnessCurrent += fulnessRegenModifier;
                // Below zero costs 0.04 health per call before armor. UpdateFulness later clamps
                // fullness back to 0, so the penalty repeats every call while the drift stays
                // negative.
                if (fulnessCurrent < 0)
                {
                    ChangeHealth(-0.04f, false, true, "starvation");
                }
            }
            if (useWarm)
            {
                // Recovery is detected when warmth sits at its clamped zero and this call's change
                // would lift it. That clears hypothermia and m_IsWalking before the change is
                // added.
                if ( (warmcurrent == 0)&&(warmcurrent + WarmRegenModifier > 0) ) { 
                    warmHypothermia = false;
                    playerController.fps.m_IsWalking = false;                    
                }
                
                warmcurrent += WarmRegenModifier;
                
                // Below zero, the damage scales with frame time over GetDayTime: deltaTime 0.02
                // and a return of 600 give 0.02 / 600 × 100 ≈ 0.0033 health per call before armor.
                if ( warmcurrent < 0) {
                    warmHypothermia = true;
                    playerController.fps.m_IsWalking = true;
                    ChangeHealth(-Time.deltaTime / DayNightSurvival.Instance.GetDayTime()*100.0f, false, true, "temperature");
                }
                
            }
            if (useOxygen)
            {
                if (underwaterCamera.isUnder)
                {
                    oxygenCurrent += oxygenUnderRegenModifier;
                }
                else
                {
                    oxygenCurrent += oxygenOverRegenModifier;
                }
                // The negative oxygen value itself is the damage. UpdateOxygen clamps it back to
                // 0, so each further underwater call costs one step's drain, 0.06 at the defaults.
                if (oxygenCurrent < 0)
                {
                    ChangeHealth(oxygenCurrent, false, true, "drowned");
                }
            }
            if (useWater)
            {
                waterCurrent += waterRegenModifier;
                // Same pattern as oxygen: once water is empty, each call's drain (0.004 at the
                // defaults) becomes health damage.
                if (waterCurrent < 0)
                {
                    ChangeHealth(waterCurrent, false, true, "dehydration");
                }
            }
            // ChangeHealth starts this at 0.1 when health falls under 20, so the first message
            // comes almost at once. It then repeats every LOW_HEALTH_INFO_TIME seconds until a
            // heal to 20 or more sets the timer back to -1.
            if (healthInfoTimer > 0)
            {
                healthInfoTimer -= Time.deltaTime;
                if (healthInfoTimer <= 0)
                {
                    healthInfoTimer = LOW_HEALTH_INFO_TIME;
                    LootJournal.Instance.AddText("I should die soon");
                }
            }
        }
        UpdateEnergy();
        UpdateMaxEnergy();
        UpdateFulness();
        UpdateOxygen();
        UpdateWater();
        if (useWarm) {UpdateWarm();}
        UpdateWeaponBullet();
        UpdateArmor();
    }

    public void UpdateHealth()
    {
        // Death is only called while Time.timeScale is above zero and playerController.isActive is
        // set. With health at 0, it is called again on every call that meets both.
        healthCurrent = Mathf.Clamp(healthCurrent, 0, healthMax);
        barHealth.SetMax((int)healthMax);
        barHealth.SetCurrent((int)healthCurrent);
        if (healthCurrent <= 0 && Time.timeScale > 0 && playerController.isActive)
        {
            playerController.Death(lasthitReason);
        }
    }

    public void UpdateEnergy()
    {
        energyCurrent = Mathf.Clamp(energyCurrent, 0, energyMax);
        barEnergy.SetCurrent((int)energyCurrent);
    }

    public void UpdateMaxEnergy()
    {
        // The cap is clamped to energyMax, not maxEnergyMax, so raising energyMax in
        // ChangeMaxStats also lets the cap grow.
        maxEnergyCurrent = Mathf.Clamp(maxEnergyCurrent, 0, energyMax);
        barMaxEnergy.SetCurrent((int)maxEnergyCurrent);
        if (maxEnergyCurrent < 1)
        {
            maxEnergyTimer -= Time.fixedDeltaTime;
            if (maxEnergyTimer <= 0)
            {
                LootJournal.Instance.AddText(maxEnergyText);
                maxEnergyTimer = hungryTime;
            }
        }
    }

    public void UpdateFulness()
    {
        fulnessCurrent = Mathf.Clamp(fulnessCurrent, 0, fulnessMax);
        // The first hunger message comes at once when hungryTimer starts at 0. Later ones follow
        // every hungryTime seconds of fixed-step time spent below hungryModifier × fulnessMax (30%
        // by default).
        if (fulnessCurrent < hungryModifier * fulnessMax)
        {
            hungryTimer -= Time.fixedDeltaTime;
            if (hungryTimer <= 0)
            {
                LootJournal.Instance.AddText(hungryText);
                hungryTimer = hungryTime;
            }
        }
        barFulness.SetCurrent((int)fulnessCurrent);
    }

    public void UpdateWarm()
    {
        warmcurrent = Mathf.Clamp(warmcurrent, 0, warmmax);
        if (warmcurrent < warmModifier * warmmax)
        {
            warmTimer -= Time.fixedDeltaTime;
            if (warmTimer <= 0)
            {
                LootJournal.Instance.AddText(warmText);
                warmTimer = warmTime;
            }
        }
        barWarm.SetCurrent((int)warmcurrent);
    }

    public void UpdateOxygen()
    {
        oxygenCurrent = Mathf.Clamp(oxygenCurrent, 0, oxygenMax);
        barOxygen.SetCurrent((int)oxygenCurrent);
    }

    public void UpdateWater()
    {
        waterCurrent = Mathf.Clamp(waterCurrent, 0, waterMax);
        if (barWater != null)
        {
            barWater.SetCurrent((int)waterCurrent);
        }
    }

    public void TestChangeHealth(float amount)
    {
        ChangeHealth(amount, reason: "test");
    }

    public void TestChangeFulness(float amount)
    {
        ChangeFulness(amount);
    }

    public void ChangeHealth(float amount, bool withAnimation = true, bool withEffect = true, string reason = "unknown")
    {
        lastHit = Time.time;
        lasthitReason = reason;
        // Losses are scaled by 1 minus clothing resistance, floored at 0: resistance 0.25 turns
        // −10 into −7.5, and a resistance of 1 or more blocks all damage. Gains apply in full.
        healthCurrent += amount < 0 ? amount * Mathf.Max(0, 1 - cc.GetFullResistance()) : amount;
        if (amount < 0)
        {
            redEffectAnimator.SetFloat("Health", healthCurrent / healthMax);
            if (withEffect)
            {
                redEffectAnimator.SetTrigger("Attack");
            }
            if (withAnimation)
            {
                GameController.Instance.weaponController.cameraAnimator.SetTrigger("GetHit");
                cc.Hit();
            }
        }
        else if (amount > 0)
        {
            redEffectAnimator.SetFloat("Health", healthCurrent / healthMax);
            if (withEffect)
            {
                redEffectAnimator.SetTrigger("Heal");
            }
        }
        // Clamping and the death check run before the comparison with lastHealth. So a hit at 0
        // health, or a heal at full health, counts as no change and skips the warning and counter
        // below.
        UpdateHealth();
        if (lastHealth != healthCurrent)
        {
            // A heal that leaves 20 or more stops the low-health warning; a loss that leaves less
            // than 20 starts it only when it is off.
            if (amount > 0)
            {
                if (healthCurrent >= 20)
                {
                    healthInfoTimer = -1;
                }          
            }
            else
            {
                if (healthCurrent<20 && healthInfoTimer == -1)
                {
                    healthInfoTimer = 0.1f;
                }
            }
            lastHealth = healthCurrent;

            if(reason == "enemy")
            {
                AdsCounter.Instance.ADSCounter("hurt");
            }
        }
    }

    public void ChangeEnergy(float amount)
    {
        if (useEnergy)
        {
            energyCurrent += amount;
            if (useMaxEnergy)
            {
                // When the cap is in use, energy can never end above it; UpdateEnergy then clamps
                // to 0..energyMax.
                energyCurrent = Mathf.Min(energyCurrent, maxEnergyCurrent);
            }
            UpdateEnergy();
        }
    }

    public void ChangeMaxEnergy(float amount)
    {
        if (useMaxEnergy)
        {
            maxEnergyCurrent += amount;
            UpdateMaxEnergy();
        }
    }

    public void UpdateWeaponBullet()
    {
        // Shows the current magazine over bulletsMag × bulletsMagSize, e.g. 3 × 30 = 90.
        // numberofweapon must be a valid index into wc.weapons.
        int _weaponBulletInMag = wc.weapons[numberofweapon].bulletsInMag;

        int _weaponBulletMag = wc.weapons[numberofweapon].bulletsMag * wc.weapons[numberofweapon].bulletsMagSize;

        WeaponStats.text = _weaponBulletInMag.ToString() + " / " + _weaponBulletMag.ToString();
    }
    
    public void UpdateArmor()
    {
        ArmorStats.text = Mathf.FloorToInt(cc.GetFullResistance() * 100).ToString() + "%";
    }
    

    public void ChangeFulness(float amount)
    {
        if (useFulness)
        {
            fulnessCurrent += amount;
            // Damage needs both a negative amount and a negative result, and it equals the whole
            // amount, not the shortfall: fullness 2 and amount −5 cost 5 health before armor.
            // ChangeWarm, ChangeOxygen and ChangeWater follow the same rule.
            if (fulnessCurrent < 0 && amount < 0)
            {
                ChangeHealth(amount, false, true, "starvation");
            }
            UpdateFulness();
        }
    }

    public void ChangeWarm(float amount)
    {
        if (useWarm)
        {
            warmcurrent += amount;
            if (warmcurrent < 0 && amount < 0)
            {
                ChangeHealth(amount, false, true, "temperature");
            }
            UpdateWarm();
        }
    }

    public void ChangeOxygen(float amount)
    {
        if (useOxygen)
        {
            oxygenCurrent += amount;
            if (oxygenCurrent < 0 && amount < 0)
            {
                ChangeHealth(amount, false, true, "drowned");
            }
            UpdateOxygen();
        }
    }

    public void ChangeWater(float amount)
    {
        if (useWater)
        {
            waterCurrent += amount;
            if (waterCurrent < 0 && amount < 0)
            {
                ChangeHealth(amount, false, true, "dehydration");
            }
            UpdateWater();
        }
    }

    public void ChangeStats(float health, float energy, float fulness, float oxygen, float water)
    {
        // Each part goes through its own Change method, so the use flags and the starvation,
        // drowning and dehydration damage still apply. Warmth and the energy cap are not touched.
        ChangeHealth(health);
        ChangeEnergy(energy);
        ChangeFulness(fulness);
        ChangeOxygen(oxygen);
        ChangeWater(water);
    }

    public void ChangeMaxStats(float health, float energy, float warm, float warmCoaf, int AddSlot)
    {
        // Health and energy keep their fraction of the maximum: 50 of 100 with +20 becomes 60 of
        // 120. Warmth capacity, resistance and slots are simply added.
        float _healthPercent = healthCurrent / healthMax;
        healthMax += health;
        healthCurrent = Mathf.Lerp(0, healthMax, _healthPercent);

        float _energyPercent = energyCurrent / energyMax;
        energyMax += energy;
        energyCurrent = Mathf.Lerp(0, energyMax, _energyPercent);

        warmmax += warm;
        WarmResistance += warmCoaf;
        
        InventoryMaxSize += AddSlot;

        UpdateHealth();
        UpdateEnergy();
        UpdateMaxEnergy();
        UpdateFulness();
        UpdateOxygen();
        UpdateWater();
        if (useWarm) {UpdateWarm();}
        UpdateWeaponBullet();
        UpdateArmor();
    }
}
