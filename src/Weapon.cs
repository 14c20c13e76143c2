/*
 * Runs one held weapon (gun, melee, bow or fishing rod) and keeps its ammo, sound and animation
 * state. Fire starts the FireAction coroutine, which picks a branch from weaponType and isBot,
 * clears canFire while the action runs, and sets it again after shootDelay or after the
 * WeaponRecharge coroutine. FireType does the hit itself: a raycast for guns, or for melee it
 * enables the controller's melee trigger and starts swingTimer. Update counts down the melee
 * swing, the bow and rod pull timers and the fishing wait, and calls ReleaseBow to run FireAction
 * again once the bow or rod is drawn. LateUpdate stores the player's position so the next Update
 * can tell whether the player moved.
 */
using System.Collections;
using UnityEngine;

public class Weapon : MonoBehaviour
{
    [Header("Объект оружия")]    public GameObject weaponObject;

    [Header("Анимация")]    public float swingTime = 1.0f;              // the total time for the swing
    private float swingTimer;                                           // the current value of the timer which is set to swingTime and dropped to zero with Update
    public bool swingDone = true;                                       // tells the system that the melee swing is over so the player can attack again
    public Animator animator;
    /// <summary>
    /// Cast to int and written to the "Pose" animator float; the bow and rod use this value plus
    /// one for their release pose.
    /// </summary>
    public AnimationType animationType;

    [Header("Другое")]    public bool isBot;
    /// <summary>
    /// Fire does nothing while this is false; each action clears it and sets it again after its
    /// delay or reload.
    /// </summary>
    public bool canFire = true;
    /// <summary>
    /// Written only by SetActive; it gates Fire and all of the per-type logic in Update.
    /// </summary>
    public bool isActive;
    public string weaponName;
    public ItemType itemType;

    /// <summary>
    /// Multiplied by DamageCoaf once in Start to give damage; WeaponTrigger also multiplies it by
    /// the resource coefficients when a tree is hit.
    /// </summary>
    [Header("Статы оружия")]    public int baseDamage;
    /// <summary>
    /// Lowered by WeaponsStrenght.Breaking; at zero or below the weapon is broken after a short
    /// delay and reset to DurabilityMax.
    /// </summary>
    public float Durability;
    public float DurabilityMax;
    public float DamageCoaf;
    public float ResourcesCoafW;
    public float ResourcesCoafS;
    /// <summary>
    /// Set once in Start, so baseDamage 20 with DamageCoaf 1.5 gives 30, and a gun hit then rolls
    /// between 24 and 30.
    /// </summary>
    [HideInInspector]    public float damage;
    public WeaponType weaponType;

    [Header("Настройки стрельбы")]
    public GameObject bulletPrefab;
    public bool isFlare;
    public float shootAccuracy;
    /// <summary>
    /// Rounds loaded now; each gun or bow shot takes one, and the weapon reloads when it reaches
    /// zero.
    /// </summary>
    public int bulletsInMag;
    /// <summary>
    /// Spare magazines, taken one per reload; reloading only goes ahead while this is above zero
    /// (WeaponRechargeNow, WeaponFix) or not negative (WeaponRecharge).
    /// </summary>
    public int bulletsMag;
    public int bulletsMagSize;
    public float shootDelay;
    public float rechargeDelay;
    /// <summary>
    /// Loose reserve rounds, which only WeaponRechargeNow uses.
    /// </summary>
    public int numberofbullets;
    /// <summary>
    /// Energy cost of one melee swing; a swing needs energy strictly above this, so energy 10 with
    /// weight 10 gives no swing.
    /// </summary>
    public int weight = 10;
    /// <summary>
    /// Length of the gun raycast in FireType.
    /// </summary>
    public float attackDistance = 100;

    [Header("Звуки")]    public bool hasSound;
    public AudioClip soundFire;
    public AudioClip soundRecharge;
    private AudioSource sound;

    [Header("Удочка")]    public Fishing fishing;
    public bool fishIsCaught;
    public float fishTimer;
    public float fishTime = 20f;
    /// <summary>
    /// A finished wait catches a fish when Random.value is above this, so 0.2 gives about an 80%
    /// chance.
    /// </summary>
    public float fishingChance = 0.2f;
    /// <summary>
    /// Written in LateUpdate and compared against in the next Update to spot player movement.
    /// </summary>
    private Vector3 playerLastPosition;

    [Header("Лук")]    public Transform arrowPlace;
    public Object arrowPrefab;
    public GameObject arrowObject;
    public Arrow arrow;
    /// <summary>
    /// Seconds from nocking or casting until bowIsPulled is set; the bow and the rod share it.
    /// </summary>
    public float bowPullTime = 1f;
    private float bowPullTimer;
    /// <summary>
    /// Shared by the bow and the rod: true once the draw or cast is complete, false after release
    /// or reel-in.
    /// </summary>
    public bool bowIsPulled;

    [Header("Граната")]    public float weaponGranade_force;
    public float weaponGranade_forceH;
    public float weaponGranade_rotation;

    private Rigidbody playerRbody;
    private WeaponController weaponController;
    private PlayerController playerController;

    //флаер
    private int flareLifeTime = 1;

    // Use this for initialization
    void Start()
    {
        // Worked out only here, so later changes to baseDamage or DamageCoaf do not change damage.
        damage = baseDamage * DamageCoaf;
        sound = GetComponent<AudioSource>();
        // Searched for up the hierarchy; its camera animator, melee trigger and flare object are
        // used throughout.
        weaponController = GetComponentInParent<WeaponController>();

        if (!isBot)
        {
            if (weaponController != null)
            {
                playerController = weaponController.GetComponent<PlayerController>();
            }

            if (weaponType == WeaponType.Bow)
            {
                if (arrowPrefab == null)
                {
                    // Loads a default arrow from Resources when the inspector left the field
                    // empty.
                    arrowPrefab = Resources.Load("Prefabs/ArrowPrefab");
                }
            }

            if (weaponType == WeaponType.FishingRod)
            {
                if (playerRbody == null)
                {
                    // The Rigidbody is kept for the velocity check that cancels fishing; this
                    // needs playerController from above.
                    playerRbody = playerController.GetComponent<Rigidbody>();
                }                
            }
        }            
    }

    /// <summary>
    /// Activation sets isActive and plays the ChangeWeapon trigger and the Pose value on both the
    /// weapon and camera animators; in both cases weaponObject is then shown or hidden to match.
    /// </summary>
    public void SetActive(bool on)
    {
        if (on)
        {
            isActive = true;
            if (animator != null)
            {
                animator.SetTrigger("ChangeWeapon");
                animator.SetFloat("Pose", (int)animationType);

                // Camera animator calls run only when the weapon has an animator, and they need
                // weaponController.
                weaponController.cameraAnimator.SetTrigger("ChangeWeapon");
                weaponController.cameraAnimator.SetFloat("Pose", (int)animationType);
            }
        }
        else
            isActive = false;

        if (weaponObject != null)
           weaponObject.SetActive(on);
    }

    //метод высшего уровня вызываемый контроллером вооружения
    public void Fire()
    {
        if (isActive && canFire)
        {
            // Run as a coroutine so the delays inside FireAction do not block the caller.
            StartCoroutine("FireAction");
        }
    }

    /// <summary>
    /// Each weapon kind has its own block. The bot block runs for any bot weapon, and the melee
    /// block is chained to it with else, so it is skipped for bots.
    /// </summary>
    private IEnumerator FireAction()
    {
        //если это огнестрельное
        if (!isBot && bulletsInMag > 0 && weaponType == WeaponType.Gun)
        {
            // Stays false for all of shootDelay, so Fire calls during that time are ignored.
            canFire = false;

            // An integer roll from 1 to 98, so about half of the shots wear the weapon by three
            // times shootDelay, for example 0.6 when shootDelay is 0.2.
            if (UnityEngine.Random.RandomRange(1, 99) > 49)
                WeaponsStrenght.Instance.Breaking(3f * shootDelay);

            if (hasSound)
            {
                sound.clip = soundFire;
                sound.Play();
            }
            FireType();
            bulletsInMag--;

            // Nudges the weapon 0.01 down or up by the parity of the remaining count, so the
            // offset alternates shot by shot as recoil jitter.
            if (bulletsInMag % 2 == 0)
                transform.localPosition = transform.localPosition + new Vector3(0f, -0.01f, 0f);
            else
                transform.localPosition = transform.localPosition + new Vector3(0f, 0.01f, 0f);

            yield return new WaitForSeconds(shootDelay);

            // An empty magazine hands over to WeaponRecharge, which keeps canFire false until
            // reloading ends.
            if (bulletsInMag == 0)
            {
                StartCoroutine("WeaponRecharge");
            }
            else
            {
                canFire = true;
            }
        }
        //если это оружие бота
        if (isBot)
        {
            canFire = false;
            if (hasSound)
            {
                sound.clip = soundFire;
                sound.Play();
            }
            FireType();
            yield return new WaitForSeconds(shootDelay);
            canFire = true;
        }
        //если это дубина
        else if (weaponType == WeaponType.Melee && playerController.playerData.energyCurrent > weight)
        {
            // The player melee branch: FireType enables the hit trigger, then the swing's energy
            // cost is paid.
            canFire = false;
            if (hasSound)
            {
                sound.clip = soundFire;
                sound.Play();
            }
            FireType();
            playerController.playerData.ChangeEnergy(-weight);
            yield return new WaitForSeconds(shootDelay);
            canFire = true;
        }
        //если это лук
        if (weaponType == WeaponType.Bow && bulletsInMag > 0)
        {
            // The first Fire nocks an arrow and starts the pull timer; once Update sets
            // bowIsPulled, ReleaseBow or another Fire shoots it.
            if (bowIsPulled)
            {
                // The arrow created when the bow was last nocked.
                arrow.Shoot();
                bowIsPulled = false;
                if (hasSound)
                {
                    sound.clip = soundFire;
                    sound.Play();
                }
                if (animator != null)
                {
                    weaponController.cameraAnimator.SetTrigger("Attack");
                    // Pose plus one selects the release animation.
                    weaponController.cameraAnimator.SetFloat("Pose", (int)animationType + 1);

                    animator.SetTrigger("Attack");
                    animator.SetFloat("Pose", (int)animationType+1);
                }
                bulletsInMag--;
                yield return new WaitForSeconds(shootDelay);

                if (bulletsInMag == 0)
                {
                    StartCoroutine("WeaponRecharge");
                }
                else
                {
                    canFire = true;
                }
            }
            else
            {
                // The new arrow is parented to arrowPlace with a zeroed local transform so that it
                // follows the bow while drawn.
                arrowObject = Instantiate(arrowPrefab, arrowPlace.position, arrowPlace.rotation) as GameObject;
                arrowObject.transform.parent = arrowPlace;
                arrowObject.transform.localPosition = Vector3.zero;
                arrowObject.transform.localRotation = Quaternion.identity;
                arrow = arrowObject.GetComponentInChildren<Arrow>();
                // Left false while drawn; the shot comes through ReleaseBow, which does not check
                // canFire.
                canFire = false;
                if (hasSound)
                {
                    sound.clip = soundFire;
                    sound.Play();
                }

                if (animator != null)
                {
                    weaponController.cameraAnimator.SetTrigger("Attack");
                    weaponController.cameraAnimator.SetFloat("Pose", (int)animationType);
                    animator.SetTrigger("Attack");
                    animator.SetFloat("Pose", (int)animationType);
                }
                // Starts the countdown that Update runs to mark the bow as drawn.
                bowPullTimer = bowPullTime;               
            }
        }
        //если ето удочка
        if (weaponType == WeaponType.FishingRod)
        {
            // When already cast, this call reels in, and a caught fish is added to the loot first.
            if (bowIsPulled)
            {
                if (fishIsCaught)
                {
                    GameController.Instance.LootTheItem(ItemType.Fish, 1, false);
                    fishIsCaught = false;
                }
                bowIsPulled = false;
                if (hasSound)
                {
                    sound.clip = soundFire;
                    sound.Play();
                }
                if (animator != null)
                {
                    weaponController.cameraAnimator.SetTrigger("Attack");
                    weaponController.cameraAnimator.SetFloat("Pose", (int)animationType + 1);
                    animator.SetTrigger("Attack");
                    animator.SetFloat("Pose", (int)animationType + 1);
                }
                // Set back at once so the next Fire casts again.
                canFire = true;
                // The tip collider is on only while the line is out.
                fishing.tipCollider.enabled = false;
            }
            else
            {
                canFire = false;
                if (hasSound)
                {
                    sound.clip = soundFire;
                    sound.Play();
                }
                if (animator != null)
                {
                    weaponController.cameraAnimator.SetTrigger("Attack");
                    weaponController.cameraAnimator.SetFloat("Pose", (int)animationType);
                    animator.SetTrigger("Attack");
                    animator.SetFloat("Pose", (int)animationType);
                }
                bowPullTimer = bowPullTime;
                // Turned on for the length of the cast and turned off again on reel-in.
                fishing.tipCollider.enabled = true;
            }
        }
    }

    /// <summary>
    /// Skips the isActive and canFire checks in Fire and acts only when bowIsPulled is true; Update
    /// uses it to end fishing.
    /// </summary>
    public void ReleaseBow()
    {
        if (bowIsPulled)
        {
            StartCoroutine("FireAction");
        }
    }

    /// <summary>
    /// Fills the magazine to capacity without taking reserve rounds or magazines, as long as any
    /// magazine remains.
    /// </summary>
    public void WeaponFix()
    {
        if (bulletsMag > 0)
        {
            bulletsInMag = bulletsMagSize;
        }
    }

    /// <summary>
    /// Takes a full magazine from the reserve when the reserve holds more than one: 25 rounds at
    /// size 10 leave 15 and load 10. Otherwise it loads what is left (8 leaves 0 and sets
    /// bulletsMag to 0); a reserve equal to the size also takes this path.
    /// </summary>
    public void WeaponRechargeNow()
    {
        if (bulletsMag > 0)
        {
            if (numberofbullets > bulletsMagSize)
            {
                bulletsMag--;
                numberofbullets -= bulletsMagSize;
                bulletsInMag = bulletsMagSize;
            }
            else
            {
                bulletsInMag = numberofbullets;
                numberofbullets = 0;
                bulletsMag = 0;
            }
            canFire = true;
        }
    }

    /// <summary>
    /// Plays the reload sound and a shake, then takes one ammo item from the backpack and a
    /// magazine.
    /// </summary>
    private IEnumerator WeaponRecharge()
    {
        canFire = false;

        if (hasSound)
        {
            sound.clip = soundRecharge;
            sound.Play();
        }
        //анимация сотряса оружия
        Vector3 pos = transform.localPosition;
        // Each loop makes about five steps of rechargeDelay/20 seconds; with rechargeDelay 2 the
        // weapon drops 0.05 per step, then rises back, over about one second in all.
        for (float i = 0f; i < rechargeDelay/2f; i+=rechargeDelay/10f)
        {
            transform.localPosition = transform.localPosition + new Vector3(0f, -0.05f*rechargeDelay/2f, 0f);
            yield return new WaitForSeconds(rechargeDelay / 20f);
        }
        for (float i = 0f; i < rechargeDelay / 2f; i += rechargeDelay / 10f)
        {
            transform.localPosition = transform.localPosition + new Vector3(0f, 0.05f * rechargeDelay / 2f, 0f);
            yield return new WaitForSeconds(rechargeDelay / 20f);
        }
        // Restores the saved position so that rounding in the steps leaves no drift.
        transform.localPosition = pos;

        // The backpack item is the bullet type listed for this weapon's itemType. When bulletsMag
        // is 0 the magazine stays as it is, but firing is still turned back on.
        if (bulletsMag >= 0)
        {
            InventoryBackpack.Instance.RemoveItem(ItemsSetup.Instance.itemsDictionary[itemType].bullettype);
            if (bulletsMag != 0)
            {
                bulletsMag--;
                bulletsInMag = bulletsMagSize;
            }
            canFire = true;
        }
    }

    /// <summary>
    /// Waits two seconds, then starts the fishing countdown.
    /// </summary>
    private IEnumerator Fishing()
    {
        yield return new WaitForSeconds(2f);
        fishTimer = fishTime;
    }

    // Update is called once per frame
    void Update()
    {
        // All per-type timers pause while timeScale is zero.
        if (Time.timeScale > 0)
        {
            if (isActive)
            {
                //если дубина
                if (weaponType == WeaponType.Melee)
                {
                    // reduce swingTimer each frame
                    if (swingTimer > 0)
                    {
                        // While the swing timer runs, the controller is marked as attacking; after
                        // it ends, the attack flag is cleared, the swing is marked done and the
                        // melee trigger is turned off.
                        swingTimer -= Time.deltaTime;
                        if (!weaponController.isAttacking)
                        {
                            if (!swingDone)
                            {
                                weaponController.isAttacking = true;
                            }
                        }
                    }
                        // in case swingTimer is lower than 0, finish the melee swing and let the player fire again
                    else
                    {
                        if (weaponController.isAttacking)
                        {
                            weaponController.isAttacking = false;
                            swingDone = true;
                            weaponController.meleeTrigger.enabled = false;                            
                        }
                    }
                }
                //если лук
                if (weaponType == WeaponType.Bow)
                {
                    // With bowPullTime 1, the bow counts as drawn about one second after nocking.
                    if (bowPullTimer > 0f)
                    {
                        bowPullTimer -= Time.deltaTime;
                        if (bowPullTimer <= 0)
                        {
                            bowIsPulled = true;
                        }
                    }
                }
                //если это рыба
                if (weaponType == WeaponType.FishingRod)
                {
                    //раскрутка удочки
                    if (bowPullTimer > 0f)
                    {
                        bowPullTimer -= Time.deltaTime;
                        if (bowPullTimer <= 0)
                        {
                            bowIsPulled = true;
                        }
                    }
                    //если удочка активна нажатием кнопки запускаем рыбалку
                    Transform player = GameController.Instance.playerController.gameObject.transform;
                    // A completed cast that is not yet fishing probes the ground 3 units in front
                    // of the player. A hit on the Water layer starts the wait, a hit on anything
                    // else reels in, and no hit tries again next frame.
                    if (bowIsPulled && fishTimer <= 0f)
                    {
                        RaycastHit hit;
                        Debug.DrawRay(player.position + (player.forward * 3f), Vector3.down);
                        // The ray starts 3 units up and runs 5 units down, so it reaches 2 units
                        // below the player's height at that spot.
                        if (Physics.Raycast(player.position + (player.forward * 3f)+ (player.up*3f), Vector3.down, out hit, 5f))
                        {
                            if (hit.collider.gameObject.layer == LayerMask.NameToLayer("Water"))
                            {                                
                                fishTimer = fishTime;
                            }
                            else
                            {
                                fishIsCaught = false;
                                fishTimer = 0f;
                                ReleaseBow();
                            }
                        }
                    }
                    
                    // Movement since the last LateUpdate; a squared distance above 0.1 (about 0.32
                    // units in one frame) cancels the catch and reels in.
                    Vector3 playerMovement = playerLastPosition - player.position;
                    if (playerMovement.sqrMagnitude > 0.1f)
                    {
                        fishIsCaught = false;
                        fishTimer = 0f;
                        ReleaseBow();
                    }                    

                    //если рыбалка идет
                    if (bowIsPulled && fishTimer > 0f)
                    {
                        //если в это время мы куда-то начали двигаться прекращаем рыбалку
                        Debug.Log(playerRbody.velocity);
                        // Rigidbody speed above about 0.32 units a second also reels in, and the
                        // countdown still runs this frame.
                        if (playerRbody.velocity.sqrMagnitude > 0.1f)
                        {
                            fishIsCaught = false;
                            ReleaseBow();
                        }

                        //иначе идет отсчет и в конце отсчета проверяется удача
                        fishTimer -= Time.deltaTime;
                        // At the end of the wait one roll decides the catch, and ReleaseBow reels
                        // in through FireAction, which adds the fish.
                        if (fishTimer <= 0f)
                        {
                            if (fishIsCaught == false)
                            {
                                if (Random.value > fishingChance)
                                {
                                    fishIsCaught = true;
                                }
                            }

                            ReleaseBow();
                        }
                    }                    
                }
            }

        }
        // Runs even while timeScale is zero. A flare hit sets the counter to 10, so the flare
        // stays for about ten active frames and then is hidden.
        if (isFlare && isActive)
        {
            if (flareLifeTime > 0)
                flareLifeTime--;
            else if (weaponController.fireFlare.activeSelf)
                weaponController.fireFlare.SetActive(false);
        }
    }

    private void LateUpdate()
    {
        // Runs after every Update, so the next comparison spans a whole frame.
        playerLastPosition = GameController.Instance.playerController.gameObject.transform.position;
    }

    private void FireType()
    {
        //огнестрельное
        if (weaponType == WeaponType.Gun)
        {
            float xAxix = UnityEngine.Random.Range(-1f, 1f) * shootAccuracy;
            float yAxix = UnityEngine.Random.Range(-1f, 1f) * shootAccuracy;
            float zAxix = UnityEngine.Random.Range(-1f, 1f) * shootAccuracy;
            Vector3 worldSpaceOffset = Vector3.zero;
            // The ray starts 0.25 units in front of the weapon and points along its forward axis.
            Ray ray = new Ray(transform.position + (transform.forward * 0.25f) + worldSpaceOffset, transform.forward);

            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, attackDistance))
            {
                Debug.DrawLine(ray.origin, hit.point, Color.red, 0.1f);

                // Bot guns harm only objects tagged Player and player guns only objects tagged
                // Animal, with 80% to 100% of damage; on other hits a flare weapon moves the flare
                // marker to the hit point.
                if (isBot)
                {
                    if (hit.collider.tag == "Player")
                    {
                        PlayerController player = hit.transform.GetComponent<PlayerController>();
                        player.GetHit(UnityEngine.Random.Range(damage * 0.8f, damage));
                    }
                    else if (isFlare)
                    {
                        flareLifeTime = 10;
                        if (!weaponController.fireFlare.activeSelf)
                            weaponController.fireFlare.SetActive(true);
                        weaponController.fireFlare.transform.position = hit.point;
                    }
                }
                else
                {
                    if (hit.collider.tag == "Animal")
                    {
                        BotController bot = hit.transform.GetComponent<BotController>();
                        bot.GetHit(UnityEngine.Random.Range(damage * 0.8f, damage));
                    }
                    else if (isFlare)
                    {
                        flareLifeTime = 10;
                        if (!weaponController.fireFlare.activeSelf)
                            weaponController.fireFlare.SetActive(true);
                        weaponController.fireFlare.transform.position = hit.point;
                    }
                }
            }
        }
        //дубина
        else if (weaponType == WeaponType.Melee)
        {
            if (animator != null)
            {
                weaponController.cameraAnimator.SetTrigger("Attack");
                weaponController.cameraAnimator.SetFloat("Pose", (int)animationType);

                animator.SetTrigger("Attack");
                animator.SetFloat("Pose", (int)animationType);
            }

            // WeaponTrigger applies the hit while this is on; Update turns it off again once
            // swingTimer runs out.
            weaponController.meleeTrigger.enabled = true;
            swingTimer = swingTime;
            swingDone = false;
        }
        //граната
        else if (weaponType == WeaponType.Grenade)
        {

        }
    }
}
